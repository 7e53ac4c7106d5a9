namespace www.Admin
{
    public partial class ManagerUser
    {
        protected global::System.Web.UI.WebControls.GridView grid_ManagerUser;
    }
}
