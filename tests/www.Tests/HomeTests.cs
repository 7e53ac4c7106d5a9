/*
 * Opens the public home page in a fresh cookie session and checks that the culture in the URL
 * chooses both the listed stories and the page text. Stories are stored directly through
 * Site.Story, so no admin page is involved. Location is the URI of the last request, so after a
 * redirect the tests can check where the browser ended up.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace www.Tests
{
    // The public home page over HTTP; its content is added through the business layer.
    public class HomeTests
    {
        [Fact]
        public void Home_page_lists_the_items_of_its_own_language()
        {
            string vi = Site.Unique("HomeNewsVi"), en = Site.Unique("HomeNewsEn");
            // Both stories use category 9: language 1 (the default) shows under vi-VN, and
            // language 2 shows under en-US.
            Site.Story(vi, 9); Site.Story(en, 9, 2);
            var site = new Site();

            site.Get("/Home/Index/vi-VN");
            Assert.Contains(vi, site.Html);
            Assert.DoesNotContain(en, site.Html);

            site.Get("/Home/Index/en-US");
            Assert.Contains(en, site.Html);
            Assert.DoesNotContain(vi, site.Html);
        }

        [Fact]
        public void Seeded_menu_leads_to_its_page_in_the_session_language_in_menu_order()
        {
            var site = new Site();
            site.Get("/Home/Index/en-US");
            Assert.True(site.Html.IndexOf(">News</a>") < site.Html.IndexOf(">Rules</a>"));
            // Follows the menu's own href instead of a fixed path.
            site.Get(Regex.Match(site.Html, "<a href=\"([^\"]+)\" target=\"_self\">News</a>").Groups[1].Value);
            Assert.Equal("/Home/News/en-US", site.Location.AbsolutePath);
            Assert.Contains("<li class=\"active\"><a href=\"/Home/News/en-US\" target=\"_self\">News</a>", site.Html);
        }

        [Fact]
        public void Language_link_switches_the_session_and_the_page_text()
        {
            var site = new Site();
            site.Get("/Home/Index/vi-VN");
            // Decoded first because the Vietnamese heading may be sent as HTML entities.
            Assert.Contains("<h2>Ảnh hài</h2>", WebUtility.HtmlDecode(site.Html));

            // The language action takes the new culture and the current one, then redirects to the
            // home page in English.
            site.Get("/Home/en_US/vi-VN");
            Assert.EndsWith("/Home/Index/en-US", site.Location.AbsolutePath);
            Assert.Contains("<h2>Comic photos</h2>", site.Html);

            site.Get("/Home/zh_CN/en-US");
            // The root URL carries no culture, so the Chinese text can come only from the session.
            site.Get("/");
            Assert.Contains("<h2>搞笑图片</h2>", site.Html);
        }
    }
}
