namespace www.Admin
{
    public partial class LoginAdmin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUsername;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtPassword;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnlogin;
    }
}
