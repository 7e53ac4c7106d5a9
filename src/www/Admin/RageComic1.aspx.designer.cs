namespace www.Admin
{
    public partial class RageComic1
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlTypes;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnviews;
        protected global::System.Web.UI.WebControls.LinkButton lbtinsert1;
        protected global::System.Web.UI.WebControls.LinkButton lbtdel1;
        protected global::System.Web.UI.WebControls.LinkButton lbtrefresh1;
        protected global::System.Web.UI.WebControls.GridView grid_Ragecomic;
        protected global::System.Web.UI.WebControls.LinkButton lbtinsert2;
        protected global::System.Web.UI.WebControls.LinkButton lbtdel2;
        protected global::System.Web.UI.WebControls.LinkButton lbtrefress2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pncontrols;
        protected global::System.Web.UI.WebControls.LinkButton lbtsave1;
        protected global::System.Web.UI.WebControls.LinkButton lbtdonew1;
        protected global::System.Web.UI.WebControls.LinkButton lbtback1;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile fufile;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlType;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkactive;
        protected global::System.Web.UI.WebControls.LinkButton lbtsave2;
        protected global::System.Web.UI.WebControls.LinkButton lbtdonew2;
        protected global::System.Web.UI.WebControls.LinkButton lbtback2;
    }
}
