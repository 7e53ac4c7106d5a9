/*
 * Covers the visitor side: signing in through an external provider flow driven by Site, posting
 * items that wait for approval, saving account settings, and being sent to sign in when posting
 * while signed out. Visitors get Site.Unique names and are found again by name through
 * LoginController; their Id is compared with the Userid on posted rows. Stored rows are read back
 * through the business controllers, and uploaded files are fetched again over HTTP so their bytes
 * can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;

namespace www.Tests
{
    // Signing in through the provider stand-in and posting from the public site, over HTTP.
    public class PublicPostTests
    {
        static Site SignedIn(string user)
        {
            return Site.VisitorSignedIn(user);
        }

        static long VisitorId(string user)
        {
            // Single throws when the visitor is missing or stored twice, so calling this also
            // checks that the visitor was stored once.
            return new global::Controllerss.LoginController().GetAllClientUser().ToList().Single(u => u.UserName == user).Id;
        }

        [Fact]
        public void A_new_visitor_signs_in_signs_out_and_back_in_and_is_stored_once()
        {
            var user = Site.Unique("visitor");
            var site = SignedIn(user);
            // A new sign-in lands on the image posting page.
            Assert.EndsWith("/Home/PostImage", site.Location.AbsolutePath);
            Assert.Contains("name=\"Typeimage\"", site.Html);

            site.Post("/Account/LogOff", new Dictionary<string, string>());   // the layout's Log off form
            Assert.Contains("href=\"/Account/Login\"", site.Html);
            site.Get("/Home/PostImage");
            // Once signed out, the posting page redirects to the login page.
            Assert.EndsWith("/Account/Login", site.Location.AbsolutePath);

            // Signing in again with the same name must reuse the stored visitor.
            site.SignIn(user);
            Assert.EndsWith("/Home/PostImage", site.Location.AbsolutePath);
            Assert.Contains(">" + user + "</a>", site.Html);
            VisitorId(user);
        }

        [Fact]
        public void Refusing_at_the_provider_shows_the_login_failure()
        {
            var site = new Site();
            site.Get("/Account/Login");
            // Sends the login form's antiforgery token and the chosen provider.
            site.PostBack("__RequestVerificationToken", site.Token(), "provider", "google");
            site.PostBack("refuse", "Refuse");
            Assert.EndsWith("/Account/ExternalLoginFailure", site.Location.AbsolutePath);
        }

        [Fact]
        public void Posted_items_of_each_kind_wait_for_approval_with_their_uploads()
        {
            string user = Site.Unique("poster"), photo = Site.Unique("Photo "), video = Site.Unique("Video ");
            var site = SignedIn(user);
            // The file content is a marker string, so the stored file can be compared byte for
            // byte later.
            site.PostBackWithFile("files", "a.png", Encoding.ASCII.GetBytes("image " + photo), "txtName", photo, "Typeimage", "7");
            Assert.Contains("Posted; it is waiting for approval.", site.Html);
            site.Get("/Home/PostVideo");
            // Only the part of code before "&" is stored, so Code1 is kept and t=5 is dropped.
            site.PostBack("name", video, "code", "Code1&t=5");
            Assert.Contains("Posted; it is waiting for approval.", site.Html);
            // a story, an advice and a news item: page, category list, category, title
            var posts = new[] { new[] { "PostStory", "StoryType", "12", Site.Unique("Story ") }, new[] { "PostAngleSaid", "AngleSaidType", "17", Site.Unique("Advice ") },
                new[] { "PostNews", "NewsType", "10", Site.Unique("News ") } };
            foreach (var post in posts)
            {
                site.Get("/Home/" + post[0]);
                // Each page's antiforgery token is read from the page just loaded, so it is
                // fetched once per form.
                site.PostBackWithFile("fufile", "s.jpg", Encoding.ASCII.GetBytes("image " + post[3]), "__RequestVerificationToken", site.Token(),
                    post[1], post[2], "txtName", post[3], "txtSummary", "summary", "txtdetail", "<p>text</p>");
                Assert.Contains("Posted; it is waiting for approval.", site.Html);
            }

            long id = VisitorId(user);
            var p = new www.Controllerss.PhotoController().GetPhotoDataContracts().ToList().Single(x => x.Name == photo);
            var v = new www.Controllerss.VideoController().GetVideoDataContracts().ToList().Single(x => x.Name == video);
            // Posted items are stored with Active 2, not 1, and the video goes to category 8. Both
            // sides are object arrays, so Active is cast to long to match the boxed long values.
            Assert.Equal(new object[] { 2L, 7L, id, 2L, 8L, id, "Code1" }, new object[] { (long)p.Active, p.CategoryId, p.Userid, (long)v.Active, v.CategoryId, v.Userid, v.Code });
            // Photos go under Images/ImgComic/ even for category 7.
            Assert.StartsWith("Images/ImgComic/", p.Image);
            Assert.Equal("image " + photo, site.Get("/" + p.Image));
            var stories = new www.Controllerss.StoryController().GetStoryDataContracts().ToList();
            foreach (var post in posts)
            {
                var s = stories.Single(x => x.Name == post[3]);
                // Each story keeps the category its form sent and the visitor's Id.
                Assert.Equal(new long[] { 2, long.Parse(post[2]), id }, new long[] { s.Active, s.CategoryId, s.Userid });
                Assert.StartsWith("Images/News/", s.Image);
                Assert.Equal("image " + post[3], site.Get("/" + s.Image));
            }
        }

        [Fact]
        public void An_image_without_a_title_shows_its_message_and_stores_nothing()
        {
            var user = Site.Unique("untitled");
            var site = SignedIn(user);
            // An empty title with a file attached must be refused before anything is stored.
            site.PostBackWithFile("files", "a.png", Encoding.ASCII.GetBytes("image"), "txtName", "", "Typeimage", "6");
            Assert.Contains("Please enter a title.", site.Html);
            long id = VisitorId(user);
            Assert.DoesNotContain(new www.Controllerss.PhotoController().GetPhotoDataContracts().ToList(), x => x.Userid == id);
        }

        [Fact]
        public void An_image_the_site_cannot_store_shows_that_nothing_was_posted()
        {
            var site = SignedIn(Site.Unique("longtitle"));
            // A 300-character title cannot be stored, so saving fails and the page reports that
            // nothing was posted.
            site.PostBackWithFile("files", "a.png", Encoding.ASCII.GetBytes("image"), "txtName", new string('a', 300), "Typeimage", "6");
            Assert.Contains("Something went wrong; nothing was posted.", site.Html);
        }

        [Fact]
        public void A_post_after_midnight_is_not_held_back_by_one_made_late_the_evening_before()
        {
            var site = SignedIn(Site.Unique("nightposter"));
            // the posting page's cookie as a browser keeps it from a post made at a later time of day yesterday
            var now = DateTime.Now;
            // hour holds minutes since midnight, 30 past now, wrapped at 1440. At 14:10 it is 880,
            // later in the day than now, so it must be taken as yesterday's post and not hold this
            // one back.
            site.Cookies.Add(new Uri(Site.Url), new Cookie("timepostNews", "times=1&hour=" + (now.Hour * 60 + now.Minute + 30) % 1440));
            site.Get("/Home/PostNews");
            site.PostBackWithFile("fufile", "s.jpg", Encoding.ASCII.GetBytes("image"), "__RequestVerificationToken", site.Token(),
                "NewsType", "9", "txtName", Site.Unique("Night "), "txtSummary", "summary", "txtdetail", "<p>text</p>");
            Assert.Contains("Posted; it is waiting for approval.", site.Html);
        }

        [Fact]
        public void Saved_account_settings_are_stored_and_shown_again()
        {
            var user = Site.Unique("settings");
            var site = SignedIn(user);
            site.Get("/Home/SetingAccount");
            // Both password fields are posted empty.
            site.PostBack("Name", "Reader " + user, "Phonenumber", "0901234567", "Email", user + "@reader.vn", "password", "", "RePassNew", "");
            Assert.Contains("value=\"0901234567\"", site.Html);
            // The saved email also shows on the personal information page.
            Assert.Contains("<p id=\"email\">" + user + "@reader.vn</p>", site.Get("/Home/PersonInfomation"));
            var stored = new global::Controllerss.LoginController().GetAllClientUser().ToList().Single(u => u.UserName == user);
            Assert.Equal(new[] { "Reader " + user, "0901234567", user + "@reader.vn" }, new[] { stored.MemberName, stored.Tel, stored.Email });
        }

        [Fact]
        public void A_post_while_signed_out_leads_to_sign_in_and_back()
        {
            var site = new Site();
            // A post while signed out redirects to the login page; signing in afterwards returns
            // to PostNews with its form.
            site.Post("/Home/PostNews", new Dictionary<string, string> { { "txtName", "x" } });
            Assert.EndsWith("/Account/Login", site.Location.AbsolutePath);
            site.SignIn(Site.Unique("newsposter"));
            Assert.EndsWith("/Home/PostNews", site.Location.AbsolutePath);
            Assert.Contains("name=\"NewsType\"", site.Html);
        }
    }
}
