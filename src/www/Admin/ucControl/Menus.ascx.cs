/*
 * Code-behind for the admin menu user control; its markup can call Logout to get the top
 * navigation list as an HTML string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace www.Admin.ucControl
{
    public partial class Menus : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected string Logout()
        {
            string ul = "<ul class=\"nav\">";
            ul += " <li><a href='../Admin/Default.aspx' > Trang chủ </a></li>";
            // A missing AdminUser session value concatenates as an empty string, leaving the
            // greeting without a name.
            ul += "<li><a href='#'> Xin chào, " + Session["AdminUser"] + "</a></li>";
            ul += " <li><a href='../Admin/ChangePass.aspx' > Đổi mật khẩu </a></li>";
            ul += " <li><a href='../Admin/Logout.aspx' > Đăng xuất </a></li>";
            ul += "</ul>";
            return ul;
        }      
    }
}
