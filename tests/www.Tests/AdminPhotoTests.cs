/*
 * Exercises the admin photo pages and the rage comic page over HTTP as the seeded admin. Records
 * are added either through the pages or directly through PhotoController, and are then checked
 * through the controllers, the grids and the served image bytes. Photos are identified by unique
 * names, and comic files by unique bytes appended to a PNG. Many tests open two admin sessions and
 * interleave their postbacks, to show that approving, hiding, deleting or saving in one session
 * acts only on the photo that session opened. Pending photos use Active 2, shown ones 1 and hidden
 * ones 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Controllerss;
using www.Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // PostPhoto, PostPhotoAdmin, BrowerPhoto, BrowerPhotoAdmin and RageComic1 as the seeded admin (login 1, staff 1) uses them.
    public class AdminPhotoTests
    {
        /// <summary>
        /// Naming prefix of the server controls inside the content placeholder, as they appear in
        /// posted field names.
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$";
        // both radio groups of PostPhoto's form, as a browser posts them
        static readonly string[] Radios = { P + "select", "radSingleSelect", P + "selectValue", "radSingleSelectValue" };

        /// <summary>
        /// Appends extra field pairs to a base set such as Radios.
        /// </summary>
        static string[] With(string[] a, params string[] b) { return a.Concat(b).ToArray(); }

        [Fact]
        public void PostPhoto_adds_a_photo_in_two_languages_and_reads_both_back()
        {
            var site = Site.AdminLoggedIn();
            string vi = Site.Unique("Anh"), en = Site.Unique("Photo");
            site.Get("/Admin/PostPhoto.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Adds an English name (language 2) to the translations of the photo being built,
            // before it is saved.
            site.PostBack(With(Radios, "__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "2", P + "txtName_Value", en));
            // Saves the photo itself in Vietnamese, category 7, with its image file.
            site.PostBackWithFile(P + "fuUpload", "pic.png", Site.Png, With(Radios, "__EVENTTARGET",
                P + "lbtsave1", P + "ddlCategory", "7", P + "txtname", vi, P + "txtord", "1", P + "chkactive", "on"));
            Assert.Contains("Thêm Thành Công !", site.Html);
            // a second photo posted from the same form takes none of the first one's languages
            string second = Site.Unique("Anh");
            // A second save from the same page session, this time without adding any translation
            // first.
            site.PostBackWithFile(P + "fuUpload", "pic.png", Site.Png, With(Radios, "__EVENTTARGET",
                P + "lbtsave1", P + "ddlCategory", "7", P + "txtname", second, P + "txtord", "1", P + "chkactive", "on"));
            var photos = new www.Controllerss.PhotoController().GetPhotoDataContracts().ToList();
            long id = photos.Single(p => p.Name == second).Id;
            // GetPhotoDataContracts returns one entry per language of a photo, so a single
            // language code 1 shows that the English translation added for the first photo did not
            // carry over to the second.
            Assert.Equal(new[] { 1L }, photos.Where(p => p.Id == id).Select(p => p.Languagecode));

            site.PostBack(With(Radios, "__EVENTTARGET", P + "lbtback1"));
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "7");
            // The row's image path is cut at the next single quote, and the served file must be
            // the uploaded PNG.
            var image = Regex.Match(site.FindRow("grid_PostConfide", vi), "Images/ImgComic/[^']+").Value;
            Assert.Equal(Site.Png, Bytes("/" + image));
            site.PostBack("__EVENTTARGET", Site.Target(site.Row(vi), "lbtedit"));
            Assert.Contains("value=\"" + vi + "\"", site.Html);
            // The edit form lists the translation as a table row holding its language code and
            // name.
            Assert.Contains("<td>2</td><td>" + en + "</td>", site.Html);
        }

        [Fact]
        public void A_pending_photo_approved_in_BrowerPhoto_is_listed_under_its_approver_in_BrowerPhotoAdmin()
        {
            // a visitor's photo, waiting for approval
            string pending = Site.Unique("Pending");
            // A signed-in visitor uploads a photo in category 7, which waits for approval. Its
            // bytes are plain text, not a PNG.
            Site.VisitorSignedIn(Site.Unique("visitor"), "vi-VN").PostBackWithFile("files", "p.png", Encoding.ASCII.GetBytes("image"), "txtName", pending, "Typeimage", "7");
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/BrowerPhoto.aspx");
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "7", P + "ddlLanguage", "1");
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", pending), "lbtDetail"));
            // Saving from the detail approves the photo, and the check below shows it leaves the
            // pending grid.
            site.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Contains("Sửa Thành Công !", site.Html);
            Assert.Null(site.Row(pending));

            site.Get("/Admin/BrowerPhotoAdmin.aspx");
            // The admin listing filters by staff 1, and the approved photo appears there under the
            // admin's user name.
            site.PostBack("__EVENTTARGET", P + "ddlStaff", P + "ddlStaff", "1");
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "7", P + "ddlLanguage", "1");
            Assert.Contains("lblUserName\">admin</span>", site.FindRow("grid_PostConfide", pending));
        }

        [Fact]
        public void A_photo_hidden_in_PostPhotoAdmin_leaves_the_public_list()
        {
            string name = Site.Unique("Hidden");
            // The assert below checks that Site.Photo with category 6 makes the photo appear on
            // the public comic page.
            Site.Photo(name, 6);
            Assert.Contains(name, Site.Visit("/Home/PhotoComic/vi-VN").Html);

            var site = Site.AdminLoggedIn();
            site.Get("/Admin/PostPhotoAdmin.aspx");
            site.PostBack("__EVENTTARGET", P + "ddlStaff", P + "ddlStaff", "1");
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "6", P + "ddlLanguage", "1");
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", name), "lbtDetail"));
            // Saving the opened photo in PostPhotoAdmin hides it, so the public page no longer
            // lists it.
            site.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Contains("Sửa Thành Công !", site.Html);
            Assert.DoesNotContain(name, Site.Visit("/Home/PhotoComic/vi-VN").Html);
        }

        // The file the site serves at this path (a missing one throws).
        static byte[] Bytes(string path)
        {
            return new HttpClient().GetByteArrayAsync(Site.Url + path).Result;
        }

        // A Vietnamese photo by login 1 in category 7, shown (1) or waiting for approval (2), approved by this login;
        // the home page then reloads the shared list the admin pages read.
        static void AddPhoto(string name, int active, long approver = 0)
        {
            // Stored directly through the controller with a placeholder image. The test only needs
            // the record and its state.
            new www.Controllerss.PhotoController().Add(new List<RelaxPhotoDataContract>
            {
                new RelaxPhotoDataContract { Name = name, Tag = "t", Image = "a.jpg", Languagecode = 1, CategoryId = 7, Date = DateTime.Now, Active = active, Userid = 1, UserBrower = approver }
            });
            new Site().Get("/Home/Index/vi-VN");
        }

        // The stored photo of this name, or null.
        static RelaxPhotoDataContract Stored(string name)
        {
            // Matches by the unique name the tests give each photo.
            return new www.Controllerss.PhotoController().GetPhotoDataContracts().ToList().FirstOrDefault(p => p.Name == name);
        }

        // The admin, signed in on a new session, opens this photo on the page, listed in category 7 in Vietnamese (for staff 1 where the page asks).
        static Site Open(string page, string name, bool staff)
        {
            var site = Site.AdminLoggedIn();
            site.Get(page);
            // Only the pages that list photos by staff take the staff filter first.
            if (staff) site.PostBack("__EVENTTARGET", P + "ddlStaff", P + "ddlStaff", "1");
            site.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "7", P + "ddlLanguage", "1");
            // Opens the row's detail, so this session now holds that photo for the next save or
            // delete.
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_PostConfide", name), "lbtDetail"));
            return site;
        }

        [Fact]
        public void PostPhoto_takes_only_an_image_for_a_translation_and_keeps_it_when_the_same_name_is_uploaded_again()
        {
            var site = Site.AdminLoggedIn();
            string en = Site.Unique("Photo");
            site.Get("/Admin/PostPhoto.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            var add = With(Radios, "__EVENTTARGET", P + "btnThemValue", P + "ddlLanguage", "2", P + "txtName_Value", en);
            // A text file offered as the translation's image is refused with the missing-image
            // message, and no translation row is added.
            site.PostBackWithFile(P + "fuUploadValue", "note.txt", Encoding.ASCII.GetBytes("a note"), add);
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            Assert.Null(site.Row(en));

            // Adds the translation with same.png, then opens its edit and uploads a file of the
            // same name again.
            site.PostBackWithFile(P + "fuUploadValue", "same.png", Site.Png, add);
            site.PostBack(With(Radios, "__EVENTTARGET", Site.Target(site.Row(en), "lbtedit")));
            site.PostBackWithFile(P + "fuUploadValue", "same.png", Site.Png, add);
            // The file served at the row's path must still be the PNG after the repeated upload.
            Assert.Equal(Site.Png, Bytes("/" + Regex.Match(site.Row(en), "Images/ImgComic/[^']+").Value));
        }

        [Fact]
        public void PostPhoto_adds_a_new_photo_while_another_admin_edits_one()
        {
            string edited = Site.Unique("Edited"), added = Site.Unique("Added");
            AddPhoto(edited, 1);
            // Session adding opens an empty form, then session editing opens an existing photo,
            // before either saves.
            var adding = Site.AdminLoggedIn();
            adding.Get("/Admin/PostPhoto.aspx");
            adding.PostBack("__EVENTTARGET", P + "lbtinsert1");
            var editing = Site.AdminLoggedIn();
            editing.Get("/Admin/PostPhoto.aspx");
            editing.PostBack("__EVENTTARGET", P + "ddlCategory1", P + "ddlCategory1", "7");
            editing.PostBack("__EVENTTARGET", Site.Target(editing.FindRow("grid_PostConfide", edited), "lbtedit"));

            // Saves a new photo without a file from the adding session.
            adding.PostBack(With(Radios, "__EVENTTARGET", P + "lbtsave1", P + "ddlCategory", "7", P + "txtname", added, P + "txtord", "1"));
            Assert.Contains("Thêm Thành Công !", adding.Html);
            // The photo that the other session was editing must still be stored after the add.
            Assert.NotNull(Stored(edited));
        }

        [Fact]
        public void BrowerPhoto_approves_the_photo_its_admin_opened_while_another_admin_opens_another()
        {
            string mine = Site.Unique("Mine"), other = Site.Unique("Other");
            // Both photos start pending (Active 2).
            AddPhoto(mine, 2);
            AddPhoto(other, 2);
            var site = Open("/Admin/BrowerPhoto.aspx", mine, false);
            // A second session opens the other photo after the first session already opened its
            // own.
            Open("/Admin/BrowerPhoto.aspx", other, false);
            // Only the first session saves, so only its photo becomes shown (1) and the other
            // stays pending (2).
            site.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Equal(1, Stored(mine).Active);
            Assert.Equal(2, Stored(other).Active);
        }

        [Fact]
        public void BrowerPhotoAdmin_deletes_the_opened_photo_from_its_detail_while_another_admin_opens_another()
        {
            string mine = Site.Unique("Mine"), other = Site.Unique("Other");
            // Both photos are shown and approved by login 1, so they appear in the staff 1 listing
            // that Open selects.
            AddPhoto(mine, 1, 1);
            AddPhoto(other, 1, 1);
            var site = Open("/Admin/BrowerPhotoAdmin.aspx", mine, true);
            Open("/Admin/BrowerPhotoAdmin.aspx", other, true);
            // Deletes from the detail view. The photo opened by the first session goes from its
            // grid and from storage, and the other session's photo stays.
            site.PostBack("__EVENTTARGET", P + "lbtdel3");
            Assert.Contains("Xóa Thành Công", site.Html);
            Assert.Null(site.Row(mine));
            Assert.Null(Stored(mine));
            Assert.NotNull(Stored(other));
        }

        [Fact]
        public void PostPhotoAdmin_hides_and_deletes_the_photo_each_admin_opened()
        {
            string mine = Site.Unique("Mine"), other = Site.Unique("Other");
            AddPhoto(mine, 1);
            AddPhoto(other, 1);
            var site = Open("/Admin/PostPhotoAdmin.aspx", mine, true);
            var another = Open("/Admin/PostPhotoAdmin.aspx", other, true);
            // Saving in PostPhotoAdmin hides the opened photo (Active 0) and leaves the other
            // session's photo shown.
            site.PostBack("__EVENTTARGET", P + "lbtsave1");
            Assert.Equal(0, Stored(mine).Active);
            Assert.Equal(1, Stored(other).Active);

            // The second session then deletes its own opened photo.
            another.PostBack("__EVENTTARGET", P + "lbtdel3");
            Assert.Contains("Xóa Thành Công", another.Html);
            Assert.Null(Stored(other));
        }

        // A PNG image (Site.Png) with this content after its end, so that each test knows its own file.
        internal static byte[] Comic(string content)
        {
            // Trailing bytes after the PNG make every test's file distinct, so a test can find its
            // own upload by its served content.
            return Site.Png.Concat(Encoding.ASCII.GetBytes(content)).ToArray();
        }

        // Adds an active rage comic (type 0) or meme (type 1) through RageComic1, its file the PNG Comic(content).
        internal static void AddComic(Site admin, string type, string content)
        {
            admin.Get("/Admin/RageComic1.aspx");
            admin.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Saves with the given type and active checked. Callers read the outcome from the page
            // message or the stored records.
            admin.PostBackWithFile(P + "fufile", "comic.png", Comic(content),
                "__EVENTTARGET", P + "lbtsave1", P + "ddlType", type, P + "chkactive", "on");
        }

        [Fact]
        public void RageComic1_adds_a_meme_and_saves_its_image()
        {
            var site = Site.AdminLoggedIn();
            string content = Site.Unique("comic");
            // Type "1" is a meme.
            AddComic(site, "1", content);
            // The page reports one record added.
            Assert.Contains("1 bản ghi đã được thêm thành công.", site.Html);

            // The newest id is taken as the meme just added.
            var meme = new RageComic_MemeController().GetRagcomicMemeDataContracts().ToList().OrderByDescending(m => m.Id).First();
            site.PostBack("__EVENTTARGET", P + "lbtback1");
            site.PostBack("__EVENTTARGET", P + "ddlTypes", P + "ddlTypes", "1");
            // After going back and filtering type 1, the grid shows an image tag pointing at the
            // stored path.
            Assert.NotNull(site.FindRow("grid_Ragecomic", "src='../" + meme.Image + "'"));
            Assert.Equal(Comic(content), Bytes("/" + meme.Image));
        }

        [Fact]
        public void RageComic1_without_a_file_shows_its_message_and_adds_nothing()
        {
            var site = Site.AdminLoggedIn();
            // The count before the attempt, compared after it to show nothing was added.
            int before = new RageComic_MemeController().GetRagcomicMemeDataContracts().Count();
            site.Get("/Admin/RageComic1.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // "\"\"" is the empty file name a browser sends when no file is chosen
            site.PostBackWithFile(P + "fufile", "\"\"", new byte[0], "__EVENTTARGET", P + "lbtsave1", P + "ddlType", "0");
            Assert.Contains("Bạn phải chọn ảnh cần thêm", site.Html);
            Assert.Equal(before, new RageComic_MemeController().GetRagcomicMemeDataContracts().Count());
        }

        [Fact]
        public void RageComic1_saves_the_edit_and_new_image_to_the_meme_its_admin_chose_while_another_adds_one()
        {
            var a = Site.AdminLoggedIn();
            var controller = new RageComic_MemeController();
            // Ids that existed before the add, so the new meme can be told apart.
            var before = controller.GetRagcomicMemeDataContracts().Select(m => m.Id).ToList();
            string content = Site.Unique("comic"), changed = Site.Unique("comic");
            AddComic(a, "1", content);
            // Among the new ids, the one whose served file ends with this test's unique content.
            var meme = controller.GetRagcomicMemeDataContracts().ToList().Where(m => !before.Contains(m.Id)).Single(m => new Site().Get("/" + m.Image).EndsWith(content));
            a.PostBack("__EVENTTARGET", P + "lbtback1");
            a.PostBack("__EVENTTARGET", P + "ddlTypes", P + "ddlTypes", "1");
            a.PostBack("__EVENTTARGET", Site.Target(a.FindRow("grid_Ragecomic", "src='../" + meme.Image + "'", P + "ddlTypes", "1"), "lbtedit"));
            // A second admin opens the add form after the first admin opened the edit and before
            // that edit is saved.
            var b = Site.AdminLoggedIn();
            b.Get("/Admin/RageComic1.aspx");
            b.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // Session a saves with a new file and without chkactive.
            a.PostBackWithFile(P + "fufile", "comic.png", Comic(changed), "__EVENTTARGET", P + "lbtsave1", P + "ddlType", "1");

            var saved = new RageComic_MemeController().GetRagcomicMemeDataContracts().ToList().Single(m => m.Id == meme.Id);
            // The edited meme is now inactive (0) and serves the new bytes, so session b's open
            // add form did not take the save.
            Assert.Equal(0, saved.Active);
            Assert.Equal(Comic(changed), Bytes("/" + saved.Image));
        }

        [Fact]
        public void RageComic1_refuses_a_file_that_is_no_image_when_adding_and_when_editing()
        {
            var site = Site.AdminLoggedIn();
            var controller = new RageComic_MemeController();
            int before = controller.GetRagcomicMemeDataContracts().Count();
            site.Get("/Admin/RageComic1.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            // A text file is refused when adding, with the missing-image message, and the count
            // stays the same.
            site.PostBackWithFile(P + "fufile", "notes.txt", Encoding.ASCII.GetBytes("some notes"), "__EVENTTARGET", P + "lbtsave1", P + "ddlType", "1");
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            Assert.Equal(before, controller.GetRagcomicMemeDataContracts().Count());

            var ids = controller.GetRagcomicMemeDataContracts().Select(m => m.Id).ToList();
            string content = Site.Unique("comic");
            AddComic(site, "1", content);
            var meme = controller.GetRagcomicMemeDataContracts().ToList().Where(m => !ids.Contains(m.Id)).Single(m => new Site().Get("/" + m.Image).EndsWith(content));
            site.PostBack("__EVENTTARGET", P + "lbtback1");
            site.PostBack("__EVENTTARGET", P + "ddlTypes", P + "ddlTypes", "1");
            site.PostBack("__EVENTTARGET", Site.Target(site.FindRow("grid_Ragecomic", "src='../" + meme.Image + "'", P + "ddlTypes", "1"), "lbtedit"));
            // The same text file posted while editing is refused too.
            site.PostBackWithFile(P + "fufile", "notes.txt", Encoding.ASCII.GetBytes("some notes"), "__EVENTTARGET", P + "lbtsave1", P + "ddlType", "1", P + "chkactive", "on");
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            // The refused edit leaves the image path unchanged and the original file still served
            // with its unique content.
            Assert.Equal(meme.Image, controller.GetRagcomicMemeDataContracts().ToList().Single(m => m.Id == meme.Id).Image);
            Assert.Equal(Comic(content), Bytes("/" + meme.Image));
        }
    }
}
