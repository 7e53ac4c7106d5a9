/*
 * Drives the admin story pages through browser-like Site sessions and checks the results in the
 * returned HTML and by reading stories straight from StoryController. Several tests use the same
 * three helpers in order. Pending seeds stories. Edit logs in and opens one of them by walking the
 * page's drop-down lists before it looks up the grid row. Save then submits that open form. The
 * other tests post the forms field by field. Every story name comes from Site.Unique, and each
 * test finds its own rows by that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // News, stories and advice: PostConfide, PostConfideAdmin, BrowerConfide and BrowerConfideAdmin as an admin uses them.
    public class AdminConfideTests
    {
        /// <summary>
        /// WebForms gives this prefix to controls inside the master page's ContentPlaceHolder1, so
        /// field names and event targets are the prefix plus the control ID, for example P +
        /// "lbtsave1".
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$";

        /// <summary>
        /// Selects a value in a drop-down by posting it with __EVENTTARGET set to that same list,
        /// as an auto-postback list would. Each postback re-renders the page, so later lists can
        /// change with earlier picks, as the staff-0 check in the approval test shows.
        /// </summary>
        static void Pick(Site site, string list, string value)
        {
            site.PostBack("__EVENTTARGET", P + list, P + list, value);
        }

        // Stories in category 12 in this language, waiting for approval (Active 2), posted and approved by login 1;
        // the home page then reloads the shared list the admin pages read.
        static void Pending(int language, params string[] names)
        {
            // Each name is added through the controller in its own one-element list, straight to
            // the store without going through any admin page.
            foreach (var name in names)
                new www.Controllerss.StoryController().Add(new List<RelaxStoryDataContract>
                {
                    new RelaxStoryDataContract { Name = name, Tag = "t", Detail = "d", Image = "Images/News/none.png", Languagecode = language, CategoryId = 12, Date = DateTime.Now, Active = 2, Userid = 1, UserBrower = 1 }
                });
            new Site().Get("/Home/Index/vi-VN");
        }

        // A newly logged-in admin (by default the first) opens the story's edit form on this page, through its lists
        // (staff 1, category 12, the language).
        static Site Edit(string page, string name, int language = 1, string user = "admin", string password = "admin123")
        {
            // Each call logs in a fresh session, so two Edit calls give two admins whose open
            // forms are independent.
            var site = Site.AdminLoggedIn(user, password);
            site.Get("/Admin/" + page);
            // Only the *Admin.aspx pages have a staff list, and it is picked before the category
            // list.
            if (page.EndsWith("Admin.aspx")) Pick(site, "ddlStaff", "1");
            Pick(site, "ddlCategory1", "12");
            // PostConfide.aspx is filtered without a language list, while the other three pages
            // need one before the row appears.
            if (page != "PostConfide.aspx") Pick(site, "ddlLanguage", language.ToString());
            // PostConfide.aspx opens a row with its lbtedit link and the other pages with
            // lbtdetail. Site.Target takes that link's postback target from the row's HTML.
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", name), page == "PostConfide.aspx" ? "lbtedit" : "lbtdetail"));
            return site;
        }

        // Saves the open edit form under this name, with this file (by default none).
        static string Save(Site site, string name, string file = "\"\"", byte[] content = null)
        {
            // With no file chosen, the upload posts the literal two-quote name with zero bytes.
            // chkactive is left out, so the checkbox arrives unticked. Only txtname and the file
            // vary between callers.
            return site.PostBackWithFile(P + "fuUpload", file, content ?? new byte[0], "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "12", P + "txtname", name,
                P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1");
        }

        /// <summary>
        /// Saves a story with an English language row and a Vietnamese main text, then deletes them
        /// one at a time, checking the image after each step.
        /// </summary>
        [Fact]
        public void Story_posted_with_two_languages_reads_both_back_and_its_image_goes_only_with_its_last_language()
        {
            var site = Site.AdminLoggedIn();
            string name = Site.Unique("Story");
            site.Get("/Admin/PostConfide.aspx");
            // lbtinsert1 switches the page to its empty add form before any language row is added.
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Language 0 is the list's unselected entry, so this add is refused with the
            // choose-a-language message.
            Assert.Contains("Bạn phải chọn ngôn ngữ.", site.PostBack(P + "ddlLanguage", "0", P + "txtName_Value", name + " none", P + "btnThemValue", "Thêm ngôn ngữ"));
            // Language 2 is the one linked as en-US after the save below.
            site.PostBack(P + "ddlLanguage", "2", P + "txtName_Value", name + " EN", P + "txtKeywordValue", "k", P + "txtDecription_Value", "d",
                P + "txtDetailValue", "<p>en</p>", P + "btnThemValue", "Thêm ngôn ngữ");
            // The main fields and the image go in one multipart postback. Category 15 and
            // chkactive "on" place the story where the list step below looks for it.
            site.PostBackWithFile(P + "fuUpload", "story.png", Site.Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "15", P + "txtname", name + " VI",
                P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>vi</p>", P + "txtord", "1", P + "chkactive", "on");
            Assert.Contains("Thêm Thành Công !", site.Html);
            // The success page links the English version under category 15, which shows the extra
            // language was stored with the story.
            Assert.Contains("/Home/StoryDetail/en-US/15/", site.Html);

            site.PostBack("__EVENTTARGET", P + "lbtback1");
            Pick(site, "ddlCategory1", "15");
            string row = site.FindRow("grid_PostConfide", name + " VI");
            // The image path is read from the grid's img src, with its leading ../ dropped, so it
            // can later be fetched from Site.Url.
            string image = Regex.Match(row, "<img src='\\.\\./([^']+)'").Groups[1].Value;
            site.PostBack("__EVENTTARGET", Site.Target(row, "lbtedit"));
            Assert.Contains("value=\"" + name + " VI\"", site.Html);
            // On the edit form, the English row shows its language code 2 in a cell.
            string language = site.Row(name + " EN");
            Assert.Contains("<td>2</td>", language);

            // Deleting only the English row must leave the image file reachable.
            site.PostBack("__EVENTTARGET", Site.Target(language, "lbtdelete"));
            Assert.Null(site.Row(name + " EN"));
            var http = new HttpClient();
            Assert.True(http.GetAsync(Site.Url + "/" + image).Result.IsSuccessStatusCode);

            site.PostBack("__EVENTTARGET", P + "lbtback1");
            // Deleting the main story removes its last language, and after that the image URL no
            // longer succeeds.
            site.PostBack("__EVENTTARGET", Site.Target(site.Row(name + " VI"), "lbtdelete"));
            Assert.Null(site.Row(name + " VI"));
            Assert.False(http.GetAsync(Site.Url + "/" + image).Result.IsSuccessStatusCode);
        }

        [Fact]
        public void Pending_English_story_is_approved_and_listed_under_its_approver()
        {
            // a visitor's story in English, waiting for approval
            string pending = Site.Unique("Pending story");
            var visitor = Site.VisitorSignedIn(Site.Unique("visitor"), "en-US");
            visitor.Get("/Home/PostStory");
            // The public MVC form posts with its antiforgery token, and StoryType 12 is the
            // category the admin list is filtered on below.
            visitor.PostBackWithFile("fufile", "s.png", Site.Png, "__RequestVerificationToken", visitor.Token(),
                "StoryType", "12", "txtName", pending, "txtSummary", "d", "txtdetail", "<p>x</p>");
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/BrowerConfide.aspx");
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", pending), "lbtdetail"));
            // Saving with chkactive "on" from BrowerConfide.aspx is the approval step.
            site.PostBackWithFile(P + "fuUpload", pending.Replace(' ', '-') + ".png", Site.Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "12",
                P + "txtname", pending, P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1", P + "chkactive", "on");
            Assert.Contains("Sửa Thành Công !", site.Html);
            // Read back from the controller. Active 1 with UserBrower 1 records approval by login
            // 1, the account Site.AdminLoggedIn uses by default.
            var story = new www.Controllerss.StoryController().GetStoryDataContract().Single(s => s.Name == pending);
            Assert.Equal(1, story.Active);
            Assert.Equal(1, story.UserBrower);

            site.Get("/Admin/BrowerConfideAdmin.aspx");
            Pick(site, "ddlStaff", "1");
            // no staff chosen, no categories
            Pick(site, "ddlStaff", "0");
            // With staff 0 the category list has no option 12.
            Assert.DoesNotContain("value=\"12\">Truyện ngắn<", site.Html);
            Pick(site, "ddlStaff", "1");
            // Picking staff 1 again brings option 12 back exactly once, without duplicates after
            // the repeated picks.
            Assert.Single(Regex.Matches(site.Html, "value=\"12\">Truyện ngắn<"));
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "2");
            // The row names the approving login, admin.
            Assert.Contains("lblUserName\">admin<", site.FindRow("grid_PostConfide", pending));
        }

        [Fact]
        public void A_story_hidden_in_PostConfideAdmin_leaves_the_public_list()
        {
            string name = Site.Unique("Hidden story");
            // Site.Story adds a category-12 story, which the next line confirms is listed on the
            // public StoryShort page.
            Site.Story(name, 12);
            Assert.Contains(name, Site.Visit("/Home/StoryShort/vi-VN").Html);

            var site = Site.AdminLoggedIn();
            site.Get("/Admin/PostConfideAdmin.aspx");
            Pick(site, "ddlStaff", "1");
            Pick(site, "ddlCategory1", "12");
            Pick(site, "ddlLanguage", "1");
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", name), "lbtdetail"));
            // saved with "Kích hoạt" unticked and no new image
            site.PostBackWithFile(P + "fuUpload", "\"\"", new byte[0], "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "12", P + "txtname", name,
                P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1");
            Assert.Contains("Sửa Thành Công !", site.Html);
            // Saving with the box unticked takes the story off the public list.
            Assert.DoesNotContain(name, Site.Visit("/Home/StoryShort/vi-VN").Html);
        }

        [Fact]
        public void Post_without_an_image_shows_its_message_and_adds_nothing()
        {
            var site = Site.AdminLoggedIn();
            string name = Site.Unique("No image");
            site.Get("/Admin/PostConfide.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // The upload is named .jpg but holds three bytes that are not an image, so the refusal
            // depends on the content, not the name.
            site.PostBackWithFile(P + "fuUpload", "note.jpg", new byte[] { 1, 2, 3 }, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "16",
                P + "txtname", name, P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>x</p>", P + "txtord", "1");
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            // The refused save leaves nothing in the store under this name.
            Assert.DoesNotContain(new www.Controllerss.StoryController().GetStoryDataContract(), s => s.Name == name);
        }

        [Fact]
        public void A_second_story_posted_from_the_same_form_takes_none_of_the_first_ones_languages()
        {
            var site = Site.AdminLoggedIn();
            string name = Site.Unique("Story");
            site.Get("/Admin/PostConfide.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBack(P + "ddlLanguage", "2", P + "txtName_Value", name + " EN", P + "txtKeywordValue", "k", P + "txtDecription_Value", "d",
                P + "txtDetailValue", "<p>en</p>", P + "btnThemValue", "Thêm ngôn ngữ");
            // Two saves run back to back on the same form. The English row was added only before
            // the first.
            foreach (var title in new[] { name + " VI", name + " second" })
                site.PostBackWithFile(P + "fuUpload", "story.png", Site.Png, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "14", P + "txtname", title,
                    P + "txtKeyword", "k", P + "txtdecription", "d", P + "txtDetail", "<p>vi</p>", P + "txtord", "1");
            Assert.Contains("Thêm Thành Công !", site.Html);
            var stories = new www.Controllerss.StoryController().GetStoryDataContract().ToList();
            long second = stories.Single(s => s.Name == name + " second").Id;
            // Rows sharing the second story's Id list its languages. Only 1 is expected, so the
            // first story's English row must not carry over.
            Assert.Equal(new[] { 1L }, stories.Where(s => s.Id == second).Select(s => s.Languagecode));
        }

        [Theory]
        [InlineData("PostConfide.aspx")]
        [InlineData("PostConfideAdmin.aspx")]
        [InlineData("BrowerConfide.aspx")]
        [InlineData("BrowerConfideAdmin.aspx")]
        public void Two_admins_each_save_the_story_they_opened(string page)
        {
            string first = Site.Unique("First story"), second = Site.Unique("Second story");
            // Both stories are seeded before either admin opens anything.
            Pending(1, first, second);
            var admin = Edit(page, first);
            // A second session opens the other story after the first session has opened its own.
            Edit(page, second);
            // The first session's save must still apply to the story it opened, not the one opened
            // last.
            Assert.Contains("Sửa Thành Công !", Save(admin, first + " edited"));
            var names = new www.Controllerss.StoryController().GetStoryDataContract().Select(s => s.Name).ToList();
            Assert.Contains(first + " edited", names);
            // The second story keeps its name because only the first session saved.
            Assert.Contains(second, names);
        }

        [Theory]
        [InlineData("PostConfideAdmin.aspx")]
        [InlineData("BrowerConfide.aspx")]
        [InlineData("BrowerConfideAdmin.aspx")]
        public void An_edit_with_a_file_that_is_no_image_shows_its_message_and_keeps_the_image(string page)
        {
            string name = Site.Unique("Story with a note");
            Pending(1, name);
            // Three bytes named .txt are refused with the must-choose-an-image message.
            Assert.Contains("Bạn phải chọn ảnh !", Save(Edit(page, name), name, name + ".txt", new byte[] { 1, 2, 3 }));
            // The image stays the none.png path that Pending seeded.
            Assert.Equal("Images/News/none.png", new www.Controllerss.StoryController().GetStoryDataContract().Single(s => s.Name == name).Image);
        }

        [Theory]
        [InlineData("PostConfideAdmin.aspx")]
        [InlineData("BrowerConfideAdmin.aspx")]
        public void A_story_deleted_from_its_detail_leaves_the_list(string page)
        {
            string name = Site.Unique("Deleted story");
            Pending(1, name);
            var site = Edit(page, name);
            // lbtdel3 is the delete button on the open detail form.
            site.PostBack("__EVENTTARGET", P + "lbtdel3");
            Assert.Contains("Xóa Thành Công", site.Html);
            // The row leaves the page's grid as well as the store.
            Assert.Null(site.FindRow("grid_PostConfide", name));
            Assert.DoesNotContain(new www.Controllerss.StoryController().GetStoryDataContract(), s => s.Name == name);
        }

        [Fact]
        public void A_story_only_in_English_is_saved_in_PostConfideAdmin()
        {
            string name = Site.Unique("English story");
            Pending(2, name);
            // Language 2 is passed so Edit filters the list to English, where the story's only row
            // is.
            Assert.Contains("Sửa Thành Công !", Save(Edit("PostConfideAdmin.aspx", name, 2), name + " edited"));
            Assert.Contains(new www.Controllerss.StoryController().GetStoryDataContract(), s => s.Name == name + " edited" && s.Languagecode == 2);
        }

        [Fact]
        public void A_story_edited_by_an_editor_in_PostConfideAdmin_keeps_its_poster()
        {
            string user = Site.Unique("ed"), name = Site.Unique("Story by admin");
            var admin = Site.AdminLoggedIn();
            admin.Get("/Admin/Staff.aspx");
            admin.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Creates a login with role 2 through Staff.aspx, which is the user the edit below
            // logs in as.
            admin.PostBackWithFile(P + "fustaff", user + ".png", Site.Png, "__EVENTTARGET", P + "lbtsave1", P + "txtname", "Staff " + user, P + "txtbirthday", "1990-05-06",
                P + "ddlgender", "1", P + "txtidentification", "1", P + "txttel", "0900000000", P + "txtemail", user + "@mail.com", P + "chkactive", "on",
                P + "txtusername", user, P + "txtpassword", "secret1", P + "txtrepassword", "secret1", P + "ddlRole", "2");
            Pending(1, name);
            Assert.Contains("Sửa Thành Công !", Save(Edit("PostConfideAdmin.aspx", name, 1, user, "secret1"), name + " edited"));
            // After another user's edit, Userid stays 1, the poster Pending set.
            Assert.Equal(1, new www.Controllerss.StoryController().GetStoryDataContract().Single(s => s.Name == name + " edited").Userid);
        }
    }
}
