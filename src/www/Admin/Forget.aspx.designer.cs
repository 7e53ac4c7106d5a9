namespace www.Admin
{
    public partial class Forget
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUsername;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnlogin;
    }
}
