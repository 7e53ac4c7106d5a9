namespace www.Admin
{
    public partial class PostVideo
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnviews;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory1;
        protected global::System.Web.UI.WebControls.GridView grid_PostConfide;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pncontrols;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlCategory;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUrl;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtord;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkactive;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlLanguage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName_Value;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUrlValue;
        protected global::System.Web.UI.WebControls.GridView grvNgonngu;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnDetail;
        protected global::System.Web.UI.WebControls.FormView frmDetail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblMessageLink;
    }
}
