/*
 * Signs the admin out by resetting the four session values written at login, then sends the
 * browser back to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace www.Admin
{
    public partial class Logout : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["AdminSuccess"] = false;
            Session["AdminUser"] = null;
            Session["StaffId"] = null;
            Session["role"] = null;
            Response.Redirect("LoginAdmin.aspx");
        }
    }
}
