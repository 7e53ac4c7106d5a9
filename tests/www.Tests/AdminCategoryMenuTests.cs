/*
 * Drives the admin Category.aspx and Menu.aspx pages through Site, a browser-like client whose
 * PostBack takes alternating field names and values. Each test checks both the HTML that comes
 * back and the rows read straight from CategoryController and MenuController. A category or menu
 * is one id with one row per language code (1 Vietnamese, 2 English here). Translations typed into
 * a form are held by the page and stored only by the save button, while deleting a translation row
 * from an edit form reaches the database at once. Tests that add rows name them with Site.Unique
 * and find them again by that name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Controllerss;
using Xunit;

namespace www.Tests
{
    // Admin Category and Menu pages over HTTP; the database is read back through the business controllers.
    public class AdminCategoryMenuTests
    {
        /// <summary>
        /// The prefix the master page (ctl00) and its ContentPlaceHolder1 give every posted field
        /// name; every key of the page's fields is built on it.
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$";

        /// <summary>
        /// Builds a flat name/value array: group 5, keyword "kw", order 9 and the active box
        /// checked. The pairs in more are appended, usually the __EVENTTARGET of the button to
        /// press.
        /// </summary>
        static string[] CategoryForm(string name, string desc, params string[] more)
        {
            return new[] { P + "ddlType", "5", P + "txtname", name, P + "txtKeyword", "kw", P + "txtdecription", desc,
                P + "txtord", "9", P + "chkactive", "on" }.Concat(more).ToArray();
        }

        // Adds a category under group 5 with a Vietnamese name and an English translation; returns its id.
        static long AddCategory(Site site, string vi, string en)
        {
            // The steps must run in this order: open the insert form, add the English translation
            // (language 2), which the page only holds, then save the form with the Vietnamese name
            // so both rows are stored together.
            site.Get("/Admin/Category.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBack("__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "2", P + "txtName_Value", en,
                P + "txtKeywordValue", "kw-en", P + "txtDecription_Value", "desc-en");
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "lbtsave1"));
            Assert.Contains("Thêm Thành Công", site.Html);
            // Single throws if no category or more than one has this name. The Vietnamese name
            // matches only the language-1 row, so a failed or doubled add fails here.
            return new CategoryController().GetCategoryDataContracts().Single(c => c.Name == vi).Id;
        }

        // Shows group 5 in the list (where a save leaves the page), paging to the category's row, and opens the category's row command (cmd_edit / cmd_delete).
        static void CategoryRow(Site site, long id, string button)
        {
            // Posts as if the group list ddlType1 had changed to 5, the group every category here
            // is added under.
            site.PostBack("__EVENTTARGET", P + "ddlType1", P + "ddlType1", "5");
            // The row is picked out by its rendered id label, such as _lblid">41<, and Target
            // names that row's button as the event target.
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_Category", "_lblid\">" + id + "<", P + "ddlType1", "5"), button));
        }

        static Dictionary<long, string> CategoryNames(long id)
        {
            // Maps language code to name for one id. ToDictionary throws if one language appears
            // twice, and an empty result means the category is gone.
            return new CategoryController().GetCategoryDataContracts().Where(c => c.Id == id).ToDictionary(c => c.Languagecode, c => c.Name);
        }

        [Fact]
        public void Category_with_two_languages_is_listed_and_stored_and_its_translation_is_edited()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Danh mục"), en = Site.Unique("Category");
            long id = AddCategory(site, vi, en);
            // The Vietnamese name became language 1 and the held translation language 2, both
            // under the same id.
            Assert.Equal(new Dictionary<long, string> { { 1, vi }, { 2, en } }, CategoryNames(id));

            CategoryRow(site, id, "lbtedit");
            Assert.Contains(vi, site.Html);
            Assert.Contains(en, site.Html);
            // grvNgonngu$ctl02 is the first data row of the translations grid, the English one
            // here, opened for editing.
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "grvNgonngu$ctl02$lbtedit"));
            // Resubmitting language 2 replaces the held English text. It reaches the database only
            // with the lbtsave1 post that follows.
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "2",
                P + "txtName_Value", en + "!", P + "txtKeywordValue", "kw-en", P + "txtDecription_Value", "desc-en"));
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "lbtsave1"));
            Assert.Contains("Sửa Thành Công", site.Html);
            Assert.Equal(en + "!", CategoryNames(id)[2]);
            // group 5 listed again, the row deleted with every language
            CategoryRow(site, id, "lbtdelete");
            Assert.Contains("Xóa Thành Công", site.Html);
            Assert.DoesNotContain(vi, site.Html);
            Assert.Empty(CategoryNames(id));
        }

        [Fact]
        public void Deleting_a_translation_reaches_the_database()
        {
            var site = Site.AdminLoggedIn();
            long id = AddCategory(site, Site.Unique("Danh mục"), Site.Unique("Category"));
            CategoryRow(site, id, "lbtedit");
            // No save follows this post, yet only the Vietnamese row remains afterwards.
            site.PostBack("__EVENTTARGET", P + "grvNgonngu$ctl02$lbtdelete");
            Assert.Equal(new[] { 1L }, CategoryNames(id).Keys);
        }

        [Fact]
        public void Category_add_with_an_empty_name_shows_its_message_and_adds_nothing()
        {
            var site = Site.AdminLoggedIn();
            string desc = Site.Unique("desc");
            site.Get("/Admin/Category.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // With an empty name the page shows its "fill in everything" message. The unique
            // description is the only way to look for a stray row.
            site.PostBack(CategoryForm("", desc, "__EVENTTARGET", P + "lbtsave1"));
            Assert.Contains("Bạn phải nhập đầy đủ thông tin gợi ý trên", site.Html);
            Assert.DoesNotContain(new CategoryController().GetCategoryDataContracts().ToList(), c => c.Decription == desc);
        }

        [Fact]
        public void Category_translation_changed_but_not_saved_stays_as_stored()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Danh mục"), en = Site.Unique("Category");
            long id = AddCategory(site, vi, en);
            CategoryRow(site, id, "lbtedit");
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "grvNgonngu$ctl02$lbtedit"));
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "2",
                P + "txtName_Value", en + "!", P + "txtKeywordValue", "kw-en", P + "txtDecription_Value", "desc-en"));
            // lbtback1 leaves the form without saving, so the held "!" edit must be dropped and
            // the stored English name shown again.
            site.PostBack("__EVENTTARGET", P + "lbtback1");
            CategoryRow(site, id, "lbtedit");
            Assert.Contains(en, site.Html);
            Assert.DoesNotContain(en + "!", site.Html);
            // Removes the test's category through the business layer, as no page delete was
            // posted.
            new CategoryController().Delete(new List<long> { id }, 0);
        }

        [Fact]
        public void Category_saved_twice_after_adding_is_added_once()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Danh mục");
            AddCategory(site, vi, Site.Unique("Category"));
            // A second save on the same form after the add must not insert again. Two rows with
            // the Vietnamese name would mean two categories.
            site.PostBack(CategoryForm(vi, "desc-vi", "__EVENTTARGET", P + "lbtsave1"));
            var ids = new CategoryController().GetCategoryDataContracts().Where(c => c.Name == vi).Select(c => c.Id).ToList();
            Assert.Single(ids);
            new CategoryController().Delete(ids, 0);
        }

        [Fact]
        public void Category_translation_without_a_chosen_language_shows_its_message()
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Category.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Language "0" is the list's unchosen value, which the page refuses with its
            // choose-a-language message.
            site.PostBack("__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "0", P + "txtName_Value", "Category",
                P + "txtKeywordValue", "kw-en", P + "txtDecription_Value", "desc-en");
            Assert.Contains("Bạn phải chọn ngôn ngữ.", site.Html);
        }

        [Fact]
        public void Two_admins_editing_two_categories_each_save_their_own()
        {
            // Two separate logged-in sessions with edit forms open at the same time. Each save
            // must change only the category its own session opened, as 832 and 833 check.
            Site a = Site.AdminLoggedIn(), b = Site.AdminLoggedIn();
            string viA = Site.Unique("Danh mục"), viB = Site.Unique("Danh mục");
            long idA = AddCategory(a, viA, Site.Unique("Category")), idB = AddCategory(b, viB, Site.Unique("Category"));
            CategoryRow(a, idA, "lbtedit");
            CategoryRow(b, idB, "lbtedit");
            a.PostBack(CategoryForm(viA + "!", "desc-vi", "__EVENTTARGET", P + "lbtsave1"));
            Assert.Contains("Sửa Thành Công", a.Html);
            Assert.Equal(viA + "!", CategoryNames(idA)[1]);
            Assert.Equal(viB, CategoryNames(idB)[1]);
            new CategoryController().Delete(new List<long> { idA, idB }, 0);
        }

        // From the list, opens the edit form of a seeded home-page menu (23 "Tin tức", under 22 "Trang chủ", with an English "News").
        static void MenuEdit(Site site)
        {
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_menu", "<td>23</td><td>Tin tức</td>"), "lbtedit"));
        }

        [Fact]
        public void Menu_edit_opens_with_its_parent_after_the_form_showed_the_other_type()
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Menu.aspx");
            // Switching the insert form to type 2 and backing out must not leave the edit form
            // showing type-2 parents. The type-1 menu's parent 22 has to come back selected.
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBack("__EVENTTARGET", P + "ddlType", P + "ddlType", "2");
            site.PostBack("__EVENTTARGET", P + "lbtback5");
            MenuEdit(site);
            Assert.Contains("value=\"Tin tức\"", site.Html);
            Assert.Matches("<option selected=\"selected\" value=\"22\">Trang chủ</option>", site.Html);
        }

        [Fact]
        public void Menu_translation_changed_but_not_saved_stays_as_stored()
        {
            var site = Site.AdminLoggedIn();
            string en = Site.Unique("News");
            site.Get("/Admin/Menu.aspx");
            MenuEdit(site);
            // Same held-translation pattern as for categories, but with the menu page's field
            // names (btnThem, txtNameValue). The grid shows the new text before any save, and
            // backing out drops it.
            site.PostBack("__EVENTTARGET", P + "grvNgonngu$ctl02$lbtedit");
            site.PostBack("__EVENTTARGET", P + "btnThem", P + "ddlLanguage", "2", P + "txtNameValue", en, P + "txtKeywordValue", "", P + "txtDecriptionValue", "");
            Assert.Contains("<td>" + en + "</td>", site.Html);
            site.PostBack("__EVENTTARGET", P + "lbtback5");
            MenuEdit(site);
            Assert.Contains("<td>News</td>", site.Html);
            Assert.DoesNotContain(en, site.Html);
        }

        [Fact]
        public void Menu_save_that_the_database_refuses_shows_why()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Menu");
            site.Get("/Admin/Menu.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // The link is longer than its column (300 letters after Home/Story/). MariaDB refuses
            // the insert, and the page must show the database's "Data too long" message instead of
            // its success text.
            site.PostBack(P + "ddlType", "1", P + "ddlCategory", "11", P + "ddlParent", "22", P + "txtName", vi, P + "txtLink", "Home/Story/" + new string('a', 300),
                P + "ddlTarget", "_self", P + "txtKeyword", "kw", P + "txtDecription", "d", P + "txtOrd", "3", "__EVENTTARGET", P + "lbtSave5");
            Assert.Contains("Data too long", site.Html);
            Assert.DoesNotContain("Thêm thành công", site.Html);
        }

        [Fact]
        public void Menu_with_two_languages_is_stored_and_listed_and_a_translation_delete_removes_the_menu_row()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Menu"), en = Site.Unique("Menu-en");
            site.Get("/Admin/Menu.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Reads the id of the unselected "Trang chủ" option from the insert form instead of
            // assuming 22.
            string parent = Regex.Match(site.Html, @"<option value=""(\d+)"">Trang chủ</option>").Groups[1].Value;
            // The same main fields go with both posts, so the translation post does not blank the
            // form before the save.
            var form = new[] { P + "ddlType", "1", P + "ddlCategory", "11", P + "ddlParent", parent, P + "txtName", vi,
                P + "txtLink", "Home/Story", P + "ddlTarget", "_blank", P + "txtKeyword", "kw", P + "txtDecription", "d", P + "txtOrd", "3", P + "chkActive", "on" };
            site.PostBack(form.Concat(new[] { "__EVENTTARGET", P + "btnThem", P + "ddlLanguage", "2", P + "txtNameValue", en,
                P + "txtKeywordValue", "kw-en", P + "txtDecriptionValue", "d-en" }).ToArray());
            site.PostBack(form.Concat(new[] { "__EVENTTARGET", P + "lbtSave5" }).ToArray());
            Assert.Contains("Thêm thành công", site.Html);

            var menus = new MenuController();
            var rows = menus.GetMenuDataContracts().Where(m => m.Name == vi || m.Name == en).ToList();
            // One row per language, ordered by code: Vietnamese (1) first, then English (2).
            Assert.Equal(new[] { vi, en }, rows.OrderBy(m => m.Languagecode).Select(m => m.Name));
            long id = rows[0].Id;
            // Both language rows carry the same id, parent, category 11 and target, since they
            // come from one form. Parent is compared as a string.
            Assert.All(rows, m => Assert.True(m.Id == id && m.Parent == parent && m.CategoryId == 11 && m.Target == "_blank"));

            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_menu", "<td>" + id + "</td><td>" + vi + "</td>"), "lbtedit"));
            Assert.Contains(en, site.Html);
            site.PostBack("__EVENTTARGET", P + "grvNgonngu$ctl02$lbtdelete");
            // Deleting the English row from the edit form leaves only language 1 for this id, with
            // no save posted.
            Assert.Equal(new[] { 1L }, menus.GetMenuDataContracts().Where(m => m.Id == id).Select(m => m.Languagecode).ToArray());
            menus.Delete(new List<long> { id }, 0);
        }
    }
}
