/*
 * Drives the admin video pages through WebForms postbacks as a signed-in administrator, then reads
 * the stored rows back through VideoController to check them. PostVideo is the shared setup. It
 * opens the posting page, presses insert, fills the main fields, optionally posts extra language
 * fields, then saves, and returns the Site so a test can carry on from the page the save left.
 * Every test names its videos with Site.Unique and filters the read-back list by that name, so
 * rows left by other tests cannot affect the assertions.
 */
using System.Linq;
using System.Net.Http;
using www.Controllerss;
using Xunit;

namespace www.Tests
{
    // The video pages (PostVideo, PostVideoAdmin, BrowerVideo, BrowerVideoAdmin) over HTTP, as an administrator.
    public class AdminVideoTests
    {
        /// <summary>
        /// Prefix of the server control names inside the content placeholder. Every posted field
        /// name and event target below is built from it, so the names only match while the controls
        /// sit in that placeholder.
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$";

        /// <summary>
        /// The optional extra name/value pairs go out in a postback of their own, together with the
        /// main fields, before the save; when there are none, that postback is skipped.
        /// </summary>
        internal static Site PostVideo(string name, string url, bool active, params string[] more)
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/PostVideo.aspx");
            // Raising lbtinsert1 first switches the page to its insert form, and the fields posted
            // afterwards belong to that form.
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Flat name, value pairs in the order PostBack takes them; category 8 and order 1 are
            // fixed for every test.
            var main = new[] { P + "ddlCategory", "8", P + "txtname", name, P + "txtUrl", url, P + "txtord", "1" };
            // An unchecked box posts nothing, so leaving the pair out is how an inactive video is
            // posted.
            if (active) main = main.Concat(new[] { P + "chkactive", "on" }).ToArray();
            if (more.Length > 0) site.PostBack(main.Concat(more).ToArray());
            // The save event is sent together with the main fields, so the saved row takes these
            // values even after a language postback.
            site.PostBack(main.Concat(new[] { "__EVENTTARGET", P + "lbtsave1" }).ToArray());
            return site;
        }

        [Fact]
        public void Posting_a_video_link_with_two_languages_stores_both_and_their_thumbnails()
        {
            var name = Site.Unique("Video");
            // The extra pairs add a language 2 row through btnThemValue before the save.
            var site = PostVideo(name, "https://www.youtube.com/watch?v=ViCode1&t=3", true,
                P + "ddlLanguage", "2", P + "txtName_Value", name + " en", P + "txtUrlValue", "https://www.youtube.com/watch?v=EnCode2", P + "btnThemValue", "Thêm ngôn ngữ");
            Assert.Contains("Thêm Thành Công", site.Html);

            // Ordering by Languagecode puts the main row, language 1, before the added language 2
            // row, in the order of the expected arrays.
            var rows = new VideoController().GetVideoDataContracts().ToList().Where(v => v.Name.StartsWith(name)).OrderBy(v => v.Languagecode).ToList();
            // Only the v value of each watch link is stored: ViCode1, with the &t=3 part dropped.
            Assert.Equal(new[] { "ViCode1", "EnCode2" }, rows.Select(v => v.Code));
            Assert.Equal(new[] { name, name + " en" }, rows.Select(v => v.Name));
            // Fetches the main row's stored Image path from the site. FF D8 is the JPEG start
            // marker, so an image file was written there.
            var thumb = new HttpClient().GetByteArrayAsync(Site.Url + "/" + rows[0].Image).Result;
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, thumb.Take(2));
        }

        [Fact]
        public void Approving_a_waiting_video_shows_it_under_its_approver()
        {
            var name = Site.Unique("Waiting");
            // Posted inactive, so it waits in the approval list of BrowerVideo.
            var site = PostVideo(name, "https://www.youtube.com/watch?v=Wait1", false);
            site.Get("/Admin/BrowerVideo.aspx");
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "8", P + "ddlLanguage", "1");
            // FindRow finds the grid row that holds the name, and Site.Target turns it into that
            // row's lbtDetail event target, which opens the video.
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", name), "lbtDetail"));
            site.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Contains("Duyệt Thành Công", site.Html);
            var video = new VideoController().GetVideoDataContracts().ToList().Single(v => v.Name == name);
            // Approval sets Active to 1 and records the approving user, 1, in UserBrower.
            Assert.Equal(1, video.Active);
            Assert.Equal(1, video.UserBrower);

            site.Get("/Admin/BrowerVideoAdmin.aspx");
            // Staff 1 is chosen first; the later postback sends the same staff with category and
            // language, so the grid lists what that user approved.
            site.PostBack("__EVENTTARGET", P + "ddlStaff", P + "ddlStaff", "1");
            var filter = new[] { P + "ddlStaff", "1", P + "ddlCategory1", "8", P + "ddlLanguage", "1" };
            site.PostBack(filter.Concat(new[] { "__EVENTTARGET", P + "ddlCategory1" }).ToArray());
            site.FindRow("grid_PostConfide", name, filter);
            Assert.Contains(name, site.Html);
        }

        [Fact]
        public void A_post_with_an_empty_link_shows_its_message_and_adds_nothing()
        {
            var name = Site.Unique("NoLink");
            // An empty link must be refused before anything is stored.
            var site = PostVideo(name, "", true);
            Assert.Contains("Bạn phải nhập đầy đủ thông tin gợi ý trên", site.Html);
            Assert.DoesNotContain(new VideoController().GetVideoDataContracts().ToList(), v => v.Name == name);
        }

        [Fact]
        public void Deleting_checked_videos_of_a_language_takes_them_off_the_moderator_list()
        {
            var name = Site.Unique("Moderated");
            var site = PostVideo(name, "https://www.youtube.com/watch?v=Mod1", true,
                P + "ddlLanguage", "2", P + "txtName_Value", name + " en", P + "txtUrlValue", "https://www.youtube.com/watch?v=Mod2", P + "btnThemValue", "Thêm ngôn ngữ");
            site.Get("/Admin/PostVideoAdmin.aspx");
            site.PostBack("__EVENTTARGET", P + "ddlStaff", P + "ddlStaff", "1");
            // Language 2, so the grid lists only the added row of this video.
            var filter = new[] { P + "ddlStaff", "1", P + "ddlCategory1", "8", P + "ddlLanguage", "2" };
            site.PostBack(filter.Concat(new[] { "__EVENTTARGET", P + "ddlCategory1" }).ToArray());
            string row = site.FindRow("grid_PostConfide", name + " en", filter);
            // The row's chkselect box is ticked in the same postback that raises lbtdel1.
            site.PostBack(filter.Concat(new[] { "__EVENTTARGET", P + "lbtdel1", Site.Target(row, "chkselect"), "on" }).ToArray());
            Assert.Contains("Xóa Thành Công", site.Html);
            Assert.DoesNotContain(name + " en", site.Html);
            // Only the language 1 row is left, so deleting the checked language row must not
            // remove the main video.
            Assert.Equal(new long[] { 1 }, new VideoController().GetVideoDataContracts().ToList().Where(v => v.Name.StartsWith(name)).Select(v => v.Languagecode).ToArray());
        }

        [Fact]
        public void Two_moderators_approve_each_the_video_they_opened()
        {
            string mine = Site.Unique("Mine"), theirs = Site.Unique("Theirs");
            PostVideo(mine, "https://www.youtube.com/watch?v=Mine1", false);
            PostVideo(theirs, "https://www.youtube.com/watch?v=Theirs1", false);
            var filter = new[] { P + "ddlCategory1", "8", P + "ddlLanguage", "1" };
            // Two separate admin sessions; each opens a different waiting video before either one
            // saves.
            Site a = Site.AdminLoggedIn(), b = Site.AdminLoggedIn();
            foreach (var s in new[] { a, b })
            {
                s.Get("/Admin/BrowerVideo.aspx");
                s.PostBack(filter.Concat(new[] { "__EVENTTARGET", P + "ddlCategory1" }).ToArray());
            }
            a.PostBack("__EVENTTARGET", Site.Target(a.FindRow("grid_PostConfide", mine, filter), "lbtDetail"));
            b.PostBack("__EVENTTARGET", Site.Target(b.FindRow("grid_PostConfide", theirs, filter), "lbtDetail"));
            // Only a saves, so approval must act on the video a opened, not the one b opened last.
            a.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Contains("Duyệt Thành Công", a.Html);
            var videos = new VideoController().GetVideoDataContracts().ToList();
            Assert.Equal(1, videos.Single(v => v.Name == mine).Active);
            // The video b opened stays waiting with Active 0.
            Assert.Equal(0, videos.Single(v => v.Name == theirs).Active);
        }

        [Fact]
        public void An_edit_is_saved_to_its_video_while_another_admin_starts_a_new_one()
        {
            var name = Site.Unique("Edited");
            var a = PostVideo(name, "https://www.youtube.com/watch?v=Edit1", true);
            a.PostBack("__EVENTTARGET", P + "lbtback1");
            a.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "8");
            // Opens the video's edit form from the list, filtered by category 8.
            a.PostBack("__EVENTTARGET", Site.Target(a.FindRow("grid_PostConfide", name, P + "ddlCategory1", "8"), "lbtEdit"));
            // b starts a new insert between a's edit and a's save.
            var b = Site.AdminLoggedIn();
            b.Get("/Admin/PostVideo.aspx");
            b.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // a's save posts the edited name; it must update the opened video rather than add a
            // new one.
            a.PostBack("__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "8", P + "txtname", name + " new", P + "txtUrl", "https://www.youtube.com/watch?v=Edit1", P + "txtord", "1");
            Assert.Contains("Sửa Thành Công", a.Html);
            // Exactly one row is left, under the new name.
            Assert.Equal(new[] { name + " new" }, new VideoController().GetVideoDataContracts().ToList().Where(v => v.Name.StartsWith(name)).Select(v => v.Name));
        }

        [Fact]
        public void A_language_added_after_posting_joins_the_posted_video()
        {
            var name = Site.Unique("Added");
            string url = "https://www.youtube.com/watch?v=Add1", en = "https://www.youtube.com/watch?v=Add2";
            var site = PostVideo(name, url, true,
                P + "ddlLanguage", "2", P + "txtName_Value", name + " en", P + "txtUrlValue", en, P + "btnThemValue", "Thêm ngôn ngữ");
            // The main fields are repeated on the page the first save left, so the third language
            // and second save go to the same form.
            var main = new[] { P + "ddlCategory", "8", P + "txtname", name, P + "txtUrl", url, P + "txtord", "1", P + "chkactive", "on" };
            site.PostBack(main.Concat(new[] { P + "ddlLanguage", "3", P + "txtName_Value", name + " zh", P + "txtUrlValue", "https://www.youtube.com/watch?v=Add3", P + "btnThemValue", "Thêm ngôn ngữ" }).ToArray());
            site.PostBack(main.Concat(new[] { "__EVENTTARGET", P + "lbtsave1" }).ToArray());

            var rows = new VideoController().GetVideoDataContracts().ToList().Where(v => v.Name.StartsWith(name)).OrderBy(v => v.Languagecode).ToList();
            Assert.Equal(new long[] { 1, 2, 3 }, rows.Select(v => v.Languagecode));
            // All three language rows share one Id, so the later language joined the posted video
            // instead of starting another.
            Assert.Single(rows.Select(v => v.Id).Distinct());
        }
    }
}
