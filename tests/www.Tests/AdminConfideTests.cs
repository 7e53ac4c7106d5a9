using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // News, stories and advice (issue 9): PostConfide, BrowerConfide and BrowerConfideAdmin as an admin uses them.
    public class AdminConfideTests
    {
        const string P = "ctl00$ContentPlaceHolder1$";
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        // the row showing this text, paging through the grid as a user would
        static string Find(Site site, string text)
        {
            for (int page = 2; Row(site, text) == null && site.Html.Contains("&#39;Page$" + page + "&#39;"); page++)
                site.PostBack("__EVENTTARGET", P + "grid_PostConfide", "__EVENTARGUMENT", "Page$" + page);
            return Row(site, text);
        }

        static string Row(Site site, string text)
        {
            return Regex.Matches(site.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text));
        }

        static string Target(string row, string id)
        {
            return Regex.Match(row, "__doPostBack\\(&#39;([^&]+\\$" + id + ")&#39;").Groups[1].Value;
        }

        static void Pick(Site site, string list, string value)
        {
            site.PostBack("__EVENTTARGET", P + list, P + list, value);
        }

        [Fact]
        public void Story_posted_with_two_languages_reads_both_back_and_its_image_goes_only_with_its_last_language()
        {
            var site = Site.AdminLoggedIn();
            string name = "Story " + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Get("/Admin/PostConfide.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBack(P + "ddlLanguage", "2", P + "txtName_Value", name + " EN", P + "txtKeywordValue", "k", P + "txtDecription_Value", "d",
                P + "txtDetailValue", "<p>en</p>", P + "btnThemValue", "Thêm ngôn ngữ");
            site.PostBackWithFile(P + "fuUpload", "story.png", Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "15", P + "txtname", name + " VI",
                P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>vi</p>", P + "txtord", "1", P + "chkactive", "on");
            Assert.Contains("Thêm Thành Công !", site.Html);
            Assert.Contains("/Home/StoryDetail/en-US/15/", site.Html);

            site.PostBack("__EVENTTARGET", P + "lbtback1");
            Pick(site, "ddlCategory1", "15");
            string row = Row(site, name + " VI");
            string image = Regex.Match(row, "<img src='\\.\\./([^']+)'").Groups[1].Value;
            site.PostBack("__EVENTTARGET", Target(row, "lbtedit"));
            Assert.Contains("value=\"" + name + " VI\"", site.Html);
            string language = Row(site, name + " EN");
            Assert.Contains("<td>2</td>", language);

            site.PostBack("__EVENTTARGET", Target(language, "lbtdelete"));
            Assert.Null(Row(site, name + " EN"));
            var http = new HttpClient();
            Assert.True(http.GetAsync(Site.Url + "/" + image).Result.IsSuccessStatusCode);

            site.PostBack("__EVENTTARGET", P + "lbtback1");
            site.PostBack("__EVENTTARGET", Target(Row(site, name + " VI"), "lbtdelete"));
            Assert.Null(Row(site, name + " VI"));
            Assert.False(http.GetAsync(Site.Url + "/" + image).Result.IsSuccessStatusCode);
        }

        [Fact]
        public void Pending_English_story_is_approved_and_listed_under_its_approver()
        {
            // a visitor's story in English, waiting for approval
            string pending = "Pending story " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var visitor = Site.VisitorSignedIn("visitor" + Guid.NewGuid().ToString("N").Substring(0, 8), "en-US");
            visitor.Get("/Home/PostStory");
            visitor.PostBackWithFile("fufile", "s.png", Png, "__RequestVerificationToken", visitor.Token(),
                "StoryType", "12", "txtName", pending, "txtSummary", "d", "txtdetail", "<p>x</p>");
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/BrowerConfide.aspx");
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            site.PostBack("__EVENTTARGET", Target(Find(site, pending), "lbtdetail"));
            site.PostBackWithFile(P + "fuUpload", pending.Replace(' ', '-') + ".png", Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "12",
                P + "txtname", pending, P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1", P + "chkactive", "on");
            Assert.Contains("Sửa Thành Công !", site.Html);
            var story = new www.Controllerss.StoryController().GetStoryDataContract().Single(s => s.Name == pending);
            Assert.Equal(1, story.Active);
            Assert.Equal(1, story.UserBrower);

            site.Get("/Admin/BrowerConfideAdmin.aspx");
            Pick(site, "ddlStaff", "1");
            Pick(site, "ddlStaff", "0");
            Pick(site, "ddlStaff", "1");
            Assert.Single(Regex.Matches(site.Html, "value=\"12\">Truyện ngắn<"));
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            Assert.Contains("lblUserName\">admin<", Find(site, pending));
        }

        [Fact]
        public void Post_without_an_image_shows_its_message_and_adds_nothing()
        {
            var site = Site.AdminLoggedIn();
            string name = "No image " + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Get("/Admin/PostConfide.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBackWithFile(P + "fuUpload", "note.jpg", new byte[] { 1, 2, 3 }, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "16",
                P + "txtname", name, P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1");
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            Assert.DoesNotContain(new www.Controllerss.StoryController().GetStoryDataContract(), s => s.Name == name);
        }
    }
}
