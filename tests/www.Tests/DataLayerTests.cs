/*
 * Runs sign-ins, visitor posts and admin comic adds at the same time, each in its own browser
 * session, then checks that every session got its own result. Each name comes from Site.Unique, so
 * rows left in the shared database by other runs cannot satisfy an assertion. Task.Run wraps the
 * blocking Site calls, and Task.WaitAll returns only after every task has finished; an exception
 * inside any task is rethrown from WaitAll as an AggregateException.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace www.Tests
{
    // Jobs that several users run at the same time through the pages: each insert goes through under its own id.
    public class DataLayerTests
    {
        [Fact]
        public void New_visitors_signing_in_at_the_same_time_each_get_their_own_member_record()
        {
            var users = Enumerable.Range(0, 6).Select(i => Site.Unique("together")).ToArray();
            // Each task builds its own Site, so the six sign-ins never share cookies.
            Task.WaitAll(users.Select(u => Task.Run(() => Site.VisitorSignedIn(u))).ToArray());
            // Single throws when a user name matches no login or more than one, so a lost insert
            // and a doubled insert both fail here.
            var logins = new global::Controllerss.LoginController().GetAllClientUser().ToList();
            foreach (var user in users)
                Assert.Equal(user, logins.Single(l => l.UserName == user).MemberName);
        }

        [Fact]
        public void Videos_and_stories_posted_by_visitors_at_the_same_time_are_each_added()
        {
            var names = Enumerable.Range(0, 4).Select(i => Site.Unique("Together")).ToArray();
            var visitors = names.Select(n => Site.VisitorSignedIn(n)).ToArray();
            // The index i pairs each visitor with its own name, which is sent as both the video's
            // name and its code.
            Task.WaitAll(visitors.Select((v, i) => Task.Run(() => { v.Get("/Home/PostVideo"); v.PostBack("name", names[i], "code", names[i]); })).ToArray());
            // Html holds the reply to each visitor's last postback.
            Assert.All(visitors, v => Assert.Contains("Posted; it is waiting for approval.", v.Html));
            Task.WaitAll(visitors.Select((v, i) => Task.Run(() =>
            {
                v.Get("/Home/PostStory");
                // The story form is multipart and needs the anti-forgery token from the page just
                // loaded; the file bytes are the visitor's name, with category 12.
                v.PostBackWithFile("fufile", "s.jpg", Encoding.ASCII.GetBytes(names[i]), "__RequestVerificationToken", v.Token(),
                    "StoryType", "12", "txtName", names[i], "txtSummary", "summary", "txtdetail", "<p>text</p>");
            })).ToArray());
            Assert.All(visitors, v => Assert.Contains("Posted; it is waiting for approval.", v.Html));
        }

        [Fact]
        public void Memes_added_at_the_same_time_are_each_added()
        {
            // The admins log in one after another; only the adds below run in parallel.
            var admins = Enumerable.Range(0, 6).Select(i => Site.AdminLoggedIn()).ToArray();
            Task.WaitAll(admins.Select(a => Task.Run(() => AdminPhotoTests.AddComic(a, "1", Site.Unique("GIF89a")))).ToArray());
            // This is the admin page's message for one record added.
            Assert.All(admins, a => Assert.Contains("1 bản ghi đã được thêm thành công.", a.Html));
        }
    }
}
