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
        static readonly string PendingName = "Pending story " + Guid.NewGuid().ToString("N").Substring(0, 8);
        static long _pendingId;

        // A visitor's story waits for approval (Active 2) in English. The public site adds it to the database and
        // to the site's cached story list; here it goes in through the business layer before any test asks the
        // site for stories, so the site's list, loaded once, holds it.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void AddPendingEnglishStory()
        {
            _pendingId = new www.Controllerss.StoryController().Add(new List<RelaxStoryDataContract> { new RelaxStoryDataContract
            {
                Name = PendingName, Tag = "pending", Keyword = "k", Decription = "d", Detail = "&lt;p&gt;x&lt;/p&gt;", Languagecode = 2,
                CategoryId = 12, Priority = 1, Image = "Images/News/pending.png", Date = DateTime.Now, Active = 2, Userid = 1
            } });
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
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/BrowerConfide.aspx");
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            site.PostBack("__EVENTTARGET", Target(Row(site, PendingName), "lbtdetail"));
            site.PostBackWithFile(P + "fuUpload", PendingName.Replace(' ', '-') + ".png", Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "12",
                P + "txtname", PendingName, P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1", P + "chkactive", "on");
            Assert.Contains("Sửa Thành Công !", site.Html);
            var story = new www.Controllerss.StoryController().GetStoryDataContract().Single(s => s.Id == _pendingId);
            Assert.Equal(1, story.Active);
            Assert.Equal(1, story.UserBrower);

            site.Get("/Admin/BrowerConfideAdmin.aspx");
            Pick(site, "ddlStaff", "1");
            Pick(site, "ddlStaff", "0");
            Pick(site, "ddlStaff", "1");
            Assert.Single(Regex.Matches(site.Html, "value=\"12\">Truyện ngắn<"));
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            Assert.Contains("lblUserName\">admin<", Row(site, PendingName));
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
