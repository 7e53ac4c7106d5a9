namespace www.Admin
{
    public partial class GrandRole
    {
        protected global::System.Web.UI.WebControls.GridView grvnotmap;
        protected global::System.Web.UI.WebControls.GridView grvExists;
    }
}
