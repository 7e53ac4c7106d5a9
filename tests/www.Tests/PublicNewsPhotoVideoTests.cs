/*
 * Checks what the public MVC pages render for content seeded directly through the business
 * controllers. Each test seeds rows with unique names and visits a page with Site.Visit. It then
 * asserts on Content, the decoded part of the page between the content div and the video list, so
 * names shown by the layout's own lists cannot give false matches. The language segment in each
 * path picks the session language, and rows seeded in language 2 must stay off the vi-VN pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using www.Controllerss;
using www.Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // The public news, photo and video pages over HTTP; content is added through the business layer
    // (a body HTML-encoded, as the posting pages store it),
    // then the home page (which reloads the shared lists on each visit) is requested before the page.
    public class PublicNewsPhotoVideoTests
    {
        /// <summary>
        /// Adds one active video in category 8 by user 1 and returns the id that Add reports; the
        /// language defaults to 1.
        /// </summary>
        static long Video(string name, int language = 1)
        {
            return new VideoController().Add(new List<RelaxVideoDataContract>
            {
                new RelaxVideoDataContract { Name = name, Tag = "t", Code = "c", Image = "v.jpg", Languagecode = language, CategoryId = 8, Date = DateTime.Now, Active = 1, Userid = 1 }
            });
        }

        // the page's own part, without the layout's menu and video list
        static string Content(Site site)
        {
            // Decoded first so accented names compare equal to the plain strings the tests hold.
            var html = WebUtility.HtmlDecode(site.Html);
            int start = html.IndexOf("<div id=\"content\">"), end = html.IndexOf("<ul id=\"videos\">");
            // When the video list is absent, end is -1 and the slice runs to the end of the page.
            return html.Substring(start, (end < 0 ? html.Length : end) - start);
        }

        [Fact]
        public void News_lists_show_their_category_in_the_session_language()
        {
            string hot = Site.Unique("Hot"), tech = Site.Unique("Tech"), english = Site.Unique("HotEn");
            // The third argument, 2, seeds english in a language other than the one vi-VN shows.
            Site.Story(hot, 9); Site.Story(tech, 10); Site.Story(english, 9, 2);

            var html = Content(Site.Visit("/Home/News/vi-VN"));
            Assert.Contains(hot, html); Assert.Contains(tech, html); Assert.DoesNotContain(english, html);
            // The hot list shows only category 9, so the category 10 story is left out.
            html = Content(Site.Visit("/Home/HotNews/vi-VN"));
            Assert.Contains(hot, html); Assert.DoesNotContain(tech, html); Assert.DoesNotContain(english, html);
            html = Content(Site.Visit("/Home/TechnologyNews/vi-VN"));
            Assert.Contains(tech, html); Assert.DoesNotContain(hot, html);
        }

        [Fact]
        public void News_detail_shows_the_item_and_its_category_and_counts_the_view()
        {
            string name = Site.Unique("Detail"), other = Site.Unique("Related");
            long id = Site.Story(name, 10);
            Site.Story(other, 10);

            // The path carries language, category 10, the story id and a trailing slug segment.
            var site = Site.Visit("/Home/NewsDetail/vi-VN/10/" + id + "/t");
            var html = Content(site);
            Assert.Contains("<h1>" + name + "</h1>", html);
            // Checked on the raw page rather than Content: the stored body is encoded, so this
            // proves it is rendered as markup.
            Assert.Contains("<div><b>body</b></div>", site.Html);
            // The other story of the same category appears on the detail page as well.
            Assert.Contains(other, html);
            // The single visit raises View from 0 to 1.
            Assert.Equal(1, new StoryController().GetStoryDataContracts().First(p => p.Id == id).View);
        }

        [Fact]
        public void Photo_lists_show_their_category_in_the_session_language()
        {
            string comic = Site.Unique("Comic"), sexy = Site.Unique("Sexy"), english = Site.Unique("SexyEn");
            Site.Photo(comic, 6); Site.Photo(sexy, 7); Site.Photo(english, 7, 2);

            var html = Content(Site.Visit("/Home/PhotoComic/vi-VN"));
            Assert.Contains(comic, html); Assert.DoesNotContain(sexy, html);
            html = Content(Site.Visit("/Home/PhotoSexy/vi-VN"));
            Assert.Contains(sexy, html); Assert.DoesNotContain(comic, html); Assert.DoesNotContain(english, html);
            html = Content(Site.Visit("/Home/Photo/vi-VN"));
            Assert.Contains(sexy, html); Assert.DoesNotContain(english, html);
        }

        [Fact]
        public void Photo_detail_links_to_the_previous_and_next_photo()
        {
            string first = Site.Unique("First"), second = Site.Unique("Second"), third = Site.Unique("Third");
            // the photos are walked in the order of their priority
            int priority = new Random().Next(1000000, 2000000000);
            // The last argument gives second and third the names the en-US page shows.
            Site.Photo(first, 6, 1, priority); long id = Site.Photo(second, 6, 1, priority + 1, second + "-en"); Site.Photo(third, 6, 1, priority + 2, third + "-en");

            var html = Content(Site.Visit("/Home/PhotoDetail/vi-VN/" + id + "/t"));
            Assert.Contains("<h1>" + second + "</h1>", html);
            // The link to the previous photo starts with "< " and the link to the next one ends
            // with " >".
            Assert.Contains("< " + first + "</a>", html);
            Assert.Contains(third + " ></a>", html);

            // The same id under en-US shows the other names, and the next link uses them too.
            html = Content(Site.Visit("/Home/PhotoDetail/en-US/" + id + "/t"));
            Assert.Contains("<h1>" + second + "-en</h1>", html);
            Assert.Contains(third + "-en ></a>", html);
        }

        [Fact]
        public void Photo_detail_shows_a_photo_outside_the_comic_and_sexy_categories()
        {
            string name = Site.Unique("Grouped");
            // Category 1, neither of the two the photo lists above use.
            long id = Site.Photo(name, 1);

            Assert.Contains("<h1>" + name + "</h1>", Content(Site.Visit("/Home/PhotoDetail/vi-VN/" + id + "/t")));
        }

        [Fact]
        public void Video_list_and_detail_show_the_session_language_and_count_the_view()
        {
            string name = Site.Unique("Video"), english = Site.Unique("VideoEn");
            long id = Video(name); Video(english, 2);

            var html = Content(Site.Visit("/Home/Video/vi-VN"));
            Assert.Contains(name, html); Assert.DoesNotContain(english, html);
            html = Content(Site.Visit("/Home/VideoDetail/vi-VN/" + id + "/t"));
            Assert.Contains("<h1>" + name + "</h1>", html);
            Assert.Equal(1, new VideoController().GetVideoDataContracts().First(p => p.Id == id).View);
        }

        [Fact]
        public void Search_finds_a_video_and_a_photo_by_words_without_accents()
        {
            // Eight hex characters of a new Guid keep the search words unique to this test.
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            Video("Đường phố " + key); Site.Photo("Ảnh đẹp " + key, 6);
            var site = Site.Visit("/Home/Search/vi-VN");

            // The words are typed without accents and must still match the accented name.
            site.Post("/Home/Search/vi-VN", new Dictionary<string, string> { { "rad", "video" }, { "txtSearch", "duong pho " + key } });
            // The search redirects to ListVideo with the words in the path, each space encoded as
            // %20.
            Assert.EndsWith("/Home/ListVideo/vi-VN/duong%20pho%20" + key, site.Location.AbsoluteUri);
            Assert.Contains("Đường phố " + key, Content(site));

            site.Post("/Home/Search/vi-VN", new Dictionary<string, string> { { "rad", "image" }, { "txtSearch", "anh dep " + key } });
            // Splitting on <li> leaves the text before the first item at index 0, so items[1] is
            // the first result.
            var items = Content(site).Split(new[] { "<li>" }, StringSplitOptions.None);
            Assert.Contains("Ảnh đẹp " + key, items[1]);
        }

        [Fact]
        public void Empty_search_shows_its_message()
        {
            var site = Site.Visit("/Home/Search/vi-VN");
            site.Post("/Home/Search/vi-VN", new Dictionary<string, string> { { "rad", "video" }, { "txtSearch", "" } });
            Assert.Contains("Vui lòng nhập từ khóa tìm kiếm.", WebUtility.HtmlDecode(site.Html));
            // The search form is shown again along with the message.
            Assert.Contains("name=\"txtSearch\"", site.Html);
        }
    }
}
