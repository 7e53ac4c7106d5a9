/*
 * Checks the public story, advice, comic, contact, feedback and plain pages over HTTP, while
 * adding and checking data directly through controllers such as StoryController,
 * RageComic_MemeController and ContactController. Most tests open /Home/Index first so that the
 * shared News cache holds the stories just added; without that step, a story page could list data
 * from before the test. Names come from Site.Unique, and most assertions add a trailing "<", so a
 * match ends where the name ends in the markup. Contact and feedback checks read the stored rows
 * back to confirm the type, active flag and text that were saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Controllerss;
using Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // Stories, advice, rage comics and memes, contact, feedback and the plain pages, over HTTP.
    // Story pages read the shared "News" cache, which the home page refills on every visit.
    public class PublicStoryTests
    {
        [Fact]
        public void Each_list_shows_its_category_in_the_session_language()
        {
            // Maps each list action to the category ids it must show: Story covers 11–15,
            // AngleSaid covers 16–19, and each sub-list covers one category.
            var pages = new Dictionary<string, int[]>
            {
                { "Story", new[] { 11, 12, 13, 14, 15 } }, { "StoryLove", new[] { 11 } }, { "StoryShort", new[] { 12 } },
                { "StoryComic", new[] { 13 } }, { "StoryVova", new[] { 14 } }, { "StoryGhost", new[] { 15 } },
                { "AngleSaid", new[] { 16, 17, 18, 19 } }, { "AngleSaidLove", new[] { 16 } }, { "AngleSaidFamily", new[] { 17 } },
                { "AngleSaidWorkplace", new[] { 18 } }, { "AngleSaidPregnancy", new[] { 19 } }
            };
            string prefix = Site.Unique("List");
            // For each category this adds one English story (language 2) and one Vietnamese story
            // (language 1), for example "List-ab12cd34-en-11".
            for (int c = 11; c <= 19; c++) { Site.Story(prefix + "-en-" + c, c, 2); Site.Story(prefix + "-vi-" + c, c, 1); }
            var site = new Site();
            site.Get("/Home/Index/en-US");

            foreach (var page in pages)
            {
                site.Get("/Home/" + page.Key + "/en-US");
                foreach (var c in page.Value)
                {
                    // With the trailing "<", a longer name that merely starts with this one does
                    // not count as a match.
                    Assert.Contains(prefix + "-en-" + c + "<", site.Html);
                    Assert.DoesNotContain(prefix + "-vi-" + c + "<", site.Html);
                }
            }
        }

        [Fact]
        public void More_of_a_story_list_continues_after_its_first_page()
        {
            string prefix = Site.Unique("Comic");
            // The test expects newest first: the 21st story added appears on the first page, and
            // the first story added appears only on page 2.
            var names = Enumerable.Range(1, 21).Select(i => prefix + "-" + i).ToList();
            foreach (var name in names) Site.Story(name, 13, 2);
            var site = new Site();
            site.Get("/Home/Index/en-US");

            site.Get("/Home/StoryComic/en-US");
            Assert.Contains(names[20] + "<", site.Html);
            Assert.DoesNotContain(names[0] + "<", site.Html);

            // The partial action returns the next page by itself, so it must not repeat the
            // entries from page 1.
            site.Get("/Home/StoryComicPartial?page=2");
            Assert.Contains(names[0] + "<", site.Html);
            Assert.DoesNotContain(names[20] + "<", site.Html);
        }

        [Fact]
        public void Reading_a_story_or_advice_counts_the_view_in_the_database()
        {
            // A controller instance reads the database directly to see the stored view count.
            var stories = new www.Controllerss.StoryController();
            foreach (var detail in new[] { "StoryDetail", "AngleSaidDetail" })
            {
                int category = detail == "StoryDetail" ? 11 : 16;
                string name = Site.Unique(detail);
                long id = Site.Story(name, category, 2);
                var site = new Site();
                site.Get("/Home/Index/en-US");

                // The detail URL has the form /Home/{action}/{culture}/{category}/{id}/{name}.
                site.Get("/Home/" + detail + "/en-US/" + category + "/" + id + "/" + name);
                Assert.Contains("<h1>" + name + "</h1>", site.Html);
                // The story is new, so one visit must leave its view count at exactly 1.
                Assert.Equal(1, stories.GetStoryDataContracts().ToList().First(s => s.Id == id).View);
            }
        }

        [Fact]
        public void Story_search_finds_a_story_by_its_name()
        {
            string name = Site.Unique("Searched");
            Site.Story(name, 12, 2);
            var site = new Site();
            site.Get("/Home/Index/en-US");

            // The name is upper-cased, so the search has to ignore case to find it.
            site.Get("/Home/List/en-US/" + name.ToUpper());
            Assert.Contains(name + "<", site.Html);
        }

        [Fact]
        public void Rage_comics_and_memes_ask_for_a_sign_in_and_list_their_own_type()
        {
            var memes = new RageComic_MemeController();
            string comic = Site.Unique("Images/RagComic/comic") + ".gif", meme = Site.Unique("Images/RagComic/meme") + ".gif";
            // In this test, Type 0 marks a rage comic and Type 1 a meme.
            memes.Add(new RelaxRagcomicMemeDataContract { Image = comic, Type = 0, Active = 1 });
            memes.Add(new RelaxRagcomicMemeDataContract { Image = meme, Type = 1, Active = 1 });
            var site = new Site();
            site.Get("/Home/Ragecomic/en-US");
            // An anonymous visitor is redirected to the login page.
            Assert.Equal("/Account/Login", site.Location.AbsolutePath);

            // Signs in through the external-login callback using a provider name and a unique user
            // given in the query string.
            site.Get("/Account/ExternalLoginCallback?__provider__=google&__user__=" + Site.Unique("reader"));
            site.Get("/Home/Index/en-US");
            site.Get("/Home/Ragecomic/en-US");
            Assert.Contains(comic, site.Html);
            Assert.DoesNotContain(meme, site.Html);
            site.Get("/Home/Meme/en-US");
            Assert.Contains(meme, site.Html);
            Assert.DoesNotContain(comic, site.Html);
            // The load-more action for page 1 is expected to include the meme.
            site.Get("/Home/Loadcomic?page=1");
            Assert.Contains(meme, site.Html);
        }

        [Fact]
        public void Downloading_a_comic_sends_its_file()
        {
            string content = Site.Unique("comic");
            AdminPhotoTests.AddComic(Site.AdminLoggedIn(), "0", content);
            // The highest type-0 id is taken as the comic just added; tests do not run in
            // parallel, so no other add can come between.
            var id = new RageComic_MemeController().GetRagcomicMemeDataContracts().ToList().Where(m => m.Type == 0).Max(m => m.Id);

            // A bare HttpClient with no session cookies posts the id.
            var response = new HttpClient().PostAsync(Site.Url + "/Home/DownLoadFile",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "id", id.ToString() } })).Result;
            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            // The body must equal the file that AdminPhotoTests.Comic builds from the same
            // content.
            Assert.Equal(AdminPhotoTests.Comic(content), response.Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void Contact_stores_an_enquiry_the_admin_lists_and_refuses_an_empty_one()
        {
            string name = Site.Unique("Visitor");
            var site = new Site();
            site.Get("/Home/Contact/en-US");
            site.Post("/Home/Contact/en-US", new Dictionary<string, string> { { "txtName", name }, { "txtCompany", "C" },
                { "txtAddress", "A" }, { "txtTel", "901234567" }, { "txtEmail", "v@visitor.vn" }, { "txtDetail", "Hello" } });
            var stored = new ContactController().GetContactDataContracts().ToList().Single(c => c.Name == name);
            // Comparing the arrays element by element checks type 2, active 0 and the unchanged
            // detail in a single assertion.
            Assert.Equal(new object[] { 2, 0, "Hello" }, new object[] { stored.Type, stored.Active, stored.Detail });
            Assert.Contains(name, Site.AdminLoggedIn().Get("/Admin/Contact.aspx"));

            string empty = Site.Unique("Empty");
            // The name is empty and the detail is unique, so any stored row with this detail would
            // mean the empty form was saved.
            site.Post("/Home/Contact/en-US", new Dictionary<string, string> { { "txtName", "" }, { "txtDetail", empty } });
            Assert.Contains("Please fill in every contact field", site.Html);
            Assert.DoesNotContain(new ContactController().GetContactDataContracts().ToList(), c => c.Detail == empty);
        }

        [Fact]
        public void Contact_takes_a_phone_number_with_a_country_code_and_spaces()
        {
            string name = Site.Unique("Caller");
            var site = new Site();
            site.Get("/Home/Contact/en-US");
            site.Post("/Home/Contact/en-US", new Dictionary<string, string> { { "txtName", name }, { "txtCompany", "C" },
                { "txtAddress", "A" }, { "txtTel", "+84 90 123 4567" }, { "txtEmail", "v@visitor.vn" }, { "txtDetail", "Hello" } });
            // The phone number must be stored exactly as typed, including the plus sign and the
            // spaces.
            Assert.Equal("+84 90 123 4567", new ContactController().GetContactDataContracts().ToList().Single(c => c.Name == name).Tel);
        }

        [Fact]
        public void Feedback_is_stored_as_an_enquiry_and_mailed()
        {
            string content = Site.Unique("Feedback");
            var site = new Site();
            // Feedback is sent as a GET query string, with the "@" encoded as %40.
            site.Get("/Home/FeedbackForm?CategoryId=0&TypeFeedback=1&FullName=Reader&Email=r%40reader.vn&Content=" + content);
            Assert.Contains("\"success\":\"1\"", site.Html);
            Assert.Equal(2, new ContactController().GetContactDataContracts().ToList().Single(c => c.Detail == content).Type);

            // From each saved mail addressed to the site that uses base64, this takes the part
            // after the first blank line, which separates headers from body, and decodes it as
            // UTF-8.
            var bodies = Directory.GetFiles("/tmp/relax-mail", "*.eml").Select(File.ReadAllText).Where(m => m.Contains("To: hello@mail.example") && m.Contains("base64"))
                .Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(m, "\r?\n\r?\n")[1])));
            Assert.Contains(bodies, b => b.Contains(content));
        }

        [Fact]
        public void About_us_shows_the_sites_own_entry()
        {
            Assert.Contains("<p>Relax.VN<br />hello@mail.example<br />0123456789<br />", new Site().Get("/Home/AboutUs/en-US"));
        }

        [Fact]
        public void Plain_pages_show_their_title()
        {
            var site = new Site();
            // Maps each action to the title its page must show in an h1.
            var pages = new Dictionary<string, string> { { "Introduce", "Introduction" }, { "AboutUs", "About us" }, { "Policy", "Policy" },
                { "FAQ", "FAQ" }, { "Rules", "Rules" }, { "Post", "Post" } };
            foreach (var page in pages)
                Assert.Contains("<h1>" + page.Value + "</h1>", site.Get("/Home/" + page.Key + "/en-US"));
        }
    }
}
