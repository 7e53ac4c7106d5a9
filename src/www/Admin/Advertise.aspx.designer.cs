namespace www.Admin
{
    public partial class Advertise
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnviews;
        protected global::System.Web.UI.WebControls.DropDownList ddlgroups;
        protected global::System.Web.UI.WebControls.DropDownList ddlLanguage1;
        protected global::System.Web.UI.WebControls.LinkButton lbtinsert1;
        protected global::System.Web.UI.WebControls.LinkButton lbtdel1;
        protected global::System.Web.UI.WebControls.LinkButton lbtrefresh1;
        protected global::System.Web.UI.WebControls.GridView grid_advertise;
        protected global::System.Web.UI.WebControls.LinkButton lbtinsert2;
        protected global::System.Web.UI.WebControls.LinkButton lbtdel2;
        protected global::System.Web.UI.WebControls.LinkButton lbtrefress2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pncontrols;
        protected global::System.Web.UI.WebControls.LinkButton lbtsave1;
        protected global::System.Web.UI.WebControls.LinkButton lbtdonew1;
        protected global::System.Web.UI.WebControls.LinkButton lbtback1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlLanguage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtname;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddltype_advertise;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile fuadvertise;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtlink;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddltype_link;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtprice;
        protected global::System.Web.UI.WebControls.TextBox txtDateBegin;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender4;
        protected global::System.Web.UI.WebControls.TextBox txtDateEnd;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender3;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtdecription;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtord;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkactive;
        protected global::System.Web.UI.WebControls.LinkButton lbtsave2;
        protected global::System.Web.UI.WebControls.LinkButton lbtdonew2;
        protected global::System.Web.UI.WebControls.LinkButton lbtback2;
    }
}
