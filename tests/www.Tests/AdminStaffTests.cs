/*
 * Exercises staff management through the admin pages with Site sessions and checks the results
 * through LoginController and StaffController. AddStaff is the shared setup. It opens Staff.aspx's
 * add form and posts every field with a photo in one multipart postback, with role 3, a
 * Site.Unique login name and an email built from that name. Tests then log in as that user, edit
 * it, grant it a menu, reset its password through the mail pickup folder, or check that bad input
 * adds nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Controllerss;
using Xunit;

namespace www.Tests
{
    // Staff, rights and passwords, as a browser uses the admin pages.
    public class AdminStaffTests
    {
        const string P = "ctl00$ContentPlaceHolder1$";

        // Adds a staff member with a login through Staff.aspx, as the logged-in admin, with a PNG photo or this file.
        static string AddStaff(Site admin, string user, string password, string repassword, string photoName = null, byte[] photo = null)
        {
            admin.Get("/Admin/Staff.aspx");
            // lbtinsert1 opens the add form, and __EVENTARGUMENT is sent empty as a link-button
            // postback carries it.
            admin.PostBack("__EVENTTARGET", P + "lbtinsert1", "__EVENTARGUMENT", "");
            // The photo defaults to Site.Png named after the user. Callers pass photoName and
            // photo to test same-named files and files that are not images.
            return admin.PostBackWithFile(P + "fustaff", photoName ?? user + ".png", photo ?? Site.Png,
                P + "txtname", "Staff " + user, P + "txtbirthday", "1990-05-06", P + "ddlgender", "1",
                P + "txtidentification", "123456", P + "txttel", "0900000000", P + "txtemail", user + "@mail.com",
                P + "chkactive", "on", P + "txtusername", user, P + "txtpassword", password, P + "txtrepassword", repassword,
                P + "ddlRole", "3", "__EVENTTARGET", P + "lbtsave1", "__EVENTARGUMENT", "");
        }

        [Fact]
        public void Added_staff_member_logs_in_with_its_login()
        {
            var admin = Site.AdminLoggedIn();
            string user = Site.Unique("st");
            Assert.Contains("Thêm Thành Công !", AddStaff(admin, user, "secret1", "secret1"));
            // The login is found by user name and must carry the posted role and email.
            var login = new LoginController().GetAllUser().Single(l => l.UserName == user);
            Assert.Equal(3, login.Role);
            Assert.Equal(user + "@mail.com", login.Email);
            // The staff record is linked to the login by StaffId.
            Assert.Contains(new StaffController().GetStaffDataContracts(), s => s.Id == login.StaffId && s.Name == "Staff " + user);

            var staff = Site.AdminLoggedIn(user, "secret1");
            Assert.EndsWith("/Admin/Default.aspx", staff.Location.AbsolutePath);
            Assert.Contains("Xin chào, " + user, staff.Html);
        }

        [Fact]
        public void Edited_staff_member_keeps_its_login_and_role()
        {
            var admin = Site.AdminLoggedIn();
            string user = Site.Unique("st");
            AddStaff(admin, user, "secret1", "secret1");
            admin.Get("/Admin/Staff.aspx");
            // The row is matched on the user name wrapped in its td cell.
            admin.PostBack("__EVENTTARGET", Site.Target(admin.FindRow("grid_staff", "<td>" + user + "</td>"), "lbtedit"));
            Assert.Contains("value=\"" + user + "\"", admin.Html);
            // The role is read from the ddlRole option marked selected and posted back unchanged,
            // as a browser would send it.
            string role = Regex.Match(admin.Html.Substring(admin.Html.IndexOf("ddlRole")), "selected\" value=\"(\\d)\"").Groups[1].Value;
            // saved as the browser sends the form back, with a new photo and password
            admin.PostBackWithFile(P + "fustaff", user + "-2.png", Site.Png, P + "txtname", "Staff " + user, P + "txtbirthday", "1990-05-06", P + "ddlgender", "1", P + "txtidentification", "123456",
                P + "txttel", "0900000000", P + "txtusername", user, P + "txtpassword", "secret2", P + "txtrepassword", "secret2",
                P + "ddlRole", role, "__EVENTTARGET", P + "lbtsave1");
            // Role 3 survives the edit, and the new password works.
            Assert.Equal(3, new LoginController().GetAllUser().Single(l => l.UserName == user).Role);
            Assert.EndsWith("/Admin/Default.aspx", Site.AdminLoggedIn(user, "secret2").Location.AbsolutePath);
        }

        [Fact]
        public void Add_with_differing_passwords_shows_its_message_and_adds_nothing()
        {
            string user = Site.Unique("st");
            Assert.Contains("Mật khẩu không trùng nhau.", AddStaff(Site.AdminLoggedIn(), user, "secret1", "secret2"));
            Assert.DoesNotContain(new LoginController().GetAllUser(), l => l.UserName == user);
            Assert.DoesNotContain(new StaffController().GetStaffDataContracts(), s => s.Name == "Staff " + user);
        }

        [Fact]
        public void Changed_password_logs_in_and_the_old_one_no_longer_does()
        {
            string user = Site.Unique("st");
            AddStaff(Site.AdminLoggedIn(), user, "secret1", "secret1");
            var staff = Site.AdminLoggedIn(user, "secret1");
            staff.Get("/Admin/ChangePass.aspx");
            // Changing the password needs the old one plus the new one typed twice.
            staff.PostBack(P + "txtPassOld", "secret1", P + "txtPassword", "newpass1", P + "txtRePassword", "newpass1", P + "btnlogin", "Đổi mật khẩu");
            Assert.EndsWith("/Admin/Default.aspx", staff.Location.AbsolutePath);

            Assert.EndsWith("/Admin/Default.aspx", Site.AdminLoggedIn(user, "newpass1").Location.AbsolutePath);
            // The old password now lands back on the login page.
            Assert.EndsWith("/Admin/LoginAdmin.aspx", Site.AdminLoggedIn(user, "secret1").Location.AbsolutePath);
        }

        [Fact]
        public void Granted_menu_shows_in_that_staff_members_sidebar()
        {
            var admin = Site.AdminLoggedIn();
            string user = Site.Unique("st");
            AddStaff(admin, user, "secret1", "secret1");
            // Before the grant, the new user's sidebar has no Menu.aspx link.
            Assert.DoesNotContain("href='../Admin/Menu.aspx'", Site.AdminLoggedIn(user, "secret1").Html);

            // the page ManagerUser's "Phân quyền" opens for this staff member
            admin.Get("/Admin/GrandRole.aspx?id=" + new LoginController().GetAllUser().Single(l => l.UserName == user).StaffId);
            // lbtinsert on the Admin/Menu.aspx row grants that page to the staff member.
            admin.PostBack("__EVENTTARGET", Site.Target(admin.Row(">Admin/Menu.aspx<"), "lbtinsert"), "__EVENTARGUMENT", "");

            Assert.Contains("href='../Admin/Menu.aspx'", Site.AdminLoggedIn(user, "secret1").Html);
        }

        [Fact]
        public void Reset_mail_link_carries_no_stored_password_and_sets_a_new_password_once()
        {
            string user = Site.Unique("st");
            AddStaff(Site.AdminLoggedIn(), user, "secret1", "secret1");
            var site = new Site();
            site.Get("/Admin/Forget.aspx");
            // The reset request needs the user name together with its stored email.
            site.PostBack("txtUsername", user, "txtEmail", user + "@mail.com", "btnlogin", "Lấy lại mật khẩu");

            // the pickup folder of src/www/Web.config's mailSettings
            var mail = Directory.GetFiles("/tmp/relax-mail", "*.eml").Select(File.ReadAllText).Single(m => m.Contains("To: " + user + "@mail.com"));
            // The link is the first href in the mail sent to this user's address.
            var link = new Uri(Regex.Match(mail, "href='([^']+)'").Groups[1].Value);
            string code = Uri.UnescapeDataString(Regex.Match(link.Query, "code=([^&]*)").Groups[1].Value);
            // The code query parameter, URL-decoded, must differ from the password value stored
            // for the login.
            Assert.NotEqual(new LoginController().GetAllUser().Single(l => l.UserName == user).Password, code);

            site.Get(link.PathAndQuery);
            // Setting the new password sends the session back to the login page.
            site.PostBack("txtpassword", "reset12", "txtRePassword", "reset12", "btnlogin", "Đổi mật khẩu");
            Assert.EndsWith("/Admin/LoginAdmin.aspx", site.Location.AbsolutePath);
            Assert.EndsWith("/Admin/Default.aspx", Site.AdminLoggedIn(user, "reset12").Location.AbsolutePath);

            // the same link a second time changes nothing
            site.Get(link.PathAndQuery);
            // Posting again with the used link must leave reset12 as the password.
            site.PostBack("txtpassword", "reset13", "txtRePassword", "reset13", "btnlogin", "Đổi mật khẩu");
            Assert.EndsWith("/Admin/Default.aspx", Site.AdminLoggedIn(user, "reset12").Location.AbsolutePath);
        }

        [Fact]
        public void Add_with_a_photo_that_is_no_image_shows_its_message_and_adds_nothing()
        {
            string user = Site.Unique("st");
            // Text bytes named .txt are refused before any login or staff record is stored.
            Assert.Contains("Bạn phải chọn ảnh !", AddStaff(Site.AdminLoggedIn(), user, "secret1", "secret1", user + ".txt", Encoding.UTF8.GetBytes("notes")));
            Assert.DoesNotContain(new LoginController().GetAllUser(), l => l.UserName == user);
            Assert.DoesNotContain(new StaffController().GetStaffDataContracts(), s => s.Name == "Staff " + user);
        }

        [Fact]
        public void Photos_of_the_same_file_name_stay_each_staff_members_own()
        {
            var admin = Site.AdminLoggedIn();
            string first = Site.Unique("st"), second = Site.Unique("st");
            AddStaff(admin, first, "secret1", "secret1", "photo.png");
            AddStaff(admin, second, "secret1", "secret1", "photo.png");
            var images = new StaffController().GetStaffDataContracts().ToList().Where(s => s.Name == "Staff " + first || s.Name == "Staff " + second).Select(s => s.Image);
            // Both uploads were named photo.png, yet the two stored image paths must differ, so
            // the second does not replace the first.
            Assert.Equal(2, images.Distinct().Count());
        }

        [Fact]
        public void Two_admins_editing_at_once_each_save_the_staff_member_they_opened()
        {
            string first = Site.Unique("st"), second = Site.Unique("st");
            // Two separate sessions act as two admins at once.
            Site one = Site.AdminLoggedIn(), two = Site.AdminLoggedIn();
            AddStaff(one, first, "secret1", "secret1");
            AddStaff(one, second, "secret1", "secret1");
            one.Get("/Admin/Staff.aspx");
            one.PostBack("__EVENTTARGET", Site.Target(one.FindRow("grid_staff", "<td>" + first + "</td>"), "lbtedit"));
            two.Get("/Admin/Staff.aspx");
            // The second admin opens a different staff member after the first has opened theirs.
            two.PostBack("__EVENTTARGET", Site.Target(two.FindRow("grid_staff", "<td>" + second + "</td>"), "lbtedit"));

            // Only session one saves, and its form must still target the first staff member.
            one.PostBackWithFile(P + "fustaff", first + "-2.png", Site.Png, P + "txtname", "Renamed " + first, P + "txtbirthday", "1990-05-06", P + "ddlgender", "1",
                P + "txtidentification", "123456", P + "txttel", "0900000000", "__EVENTTARGET", P + "lbtsave1");
            var staff = new StaffController().GetStaffDataContracts().ToList();
            Assert.Contains(staff, s => s.Name == "Renamed " + first);
            // The second staff member keeps its name because session two never saved.
            Assert.Contains(staff, s => s.Name == "Staff " + second);
        }
    }
}
