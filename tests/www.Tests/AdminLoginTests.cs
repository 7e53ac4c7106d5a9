/*
 * Checks the admin login through Site sessions. Good credentials reach Default.aspx, while a wrong
 * password or an empty user name stays on LoginAdmin.aspx with its message. After Logout, both
 * Default.aspx and Staff.aspx send the session back to the login page.
 */
using Xunit;

namespace www.Tests
{
    public class AdminLoginTests
    {
        [Fact]
        public void Seeded_admin_reaches_the_admin_shell_with_its_sidebar()
        {
            var site = Site.AdminLoggedIn();
            Assert.EndsWith("/Admin/Default.aspx", site.Location.AbsolutePath);
            Assert.Contains("Xin chào, admin", site.Html);
            Assert.Contains("href='../Admin/Staff.aspx'", site.Html);
        }

        [Fact]
        public void Wrong_password_and_empty_user_stay_on_the_login_page_with_their_message()
        {
            var site = Site.AdminLoggedIn("admin", "wrong");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
            Assert.Contains("Tên đăng nhập hoặc mật khẩu không chính xác.", site.Html);

            // An empty user name gets its own message, separate from the wrong-password one.
            site = Site.AdminLoggedIn("", "x");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
            Assert.Contains("Bạn phải nhập vào tên đăng nhập.", site.Html);
        }

        [Fact]
        public void Logout_ends_the_admin_session()
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Logout.aspx");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
            // Once logged out, both a plain page and a staff page redirect to the login page.
            site.Get("/Admin/Default.aspx");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
            site.Get("/Admin/Staff.aspx");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
        }
    }
}
