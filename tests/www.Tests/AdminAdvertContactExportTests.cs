/*
 * Drives the admin pages for adverts, contact entries and link export over HTTP through the Site
 * helper, posting the field names a browser would send. Every field name is prefixed with the
 * content placeholder prefix P. After each postback the tests read the stored records back through
 * the data controllers and fetch the served files directly, so database, file store and rendered
 * HTML are checked together. Several tests open two admin sessions at once to show that each
 * session's save touches only the row that session opened. Most tests delete what they added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Controllerss;
using Xunit;

namespace www.Tests
{
    // Advertise, Contact and ExportLink, used over HTTP as a browser posts their forms.
    public class AdminAdvertContactExportTests
    {
        /// <summary>
        /// Naming prefix of every server control inside the page's content placeholder, as it
        /// appears in posted field names.
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$";

        /// <summary>
        /// Builds the postback pairs for saving an advert: group 4, language 3, price "1,500",
        /// order 2, active on, and a link derived from the name.
        /// </summary>
        static string[] AdvertFields(string name)
        {
            return new[] { "__EVENTTARGET", P + "lbtsave1", P + "ddlLanguage", "3", P + "txtname", name, P + "ddltype_advertise", "4",
                P + "txtlink", "http://ads.example/" + name, P + "ddltype_link", "_blank", P + "txtprice", "1,500",
                P + "txtDateBegin", "2026-01-01", P + "txtDateEnd", "2026-12-31", P + "txtdecription", "d", P + "txtord", "2", P + "chkactive", "on" };
        }

        [Fact]
        public void Advert_with_an_image_is_listed_stored_and_its_row_delete_removes_it()
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Advertise.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            string name = Site.Unique("Ad"), file = name + ".png";
            site.PostBackWithFile(P + "fuadvertise", file, Site.Png, AdvertFields(name));
            Assert.Contains("Thêm Thành Công !", site.Html);

            // The unique name is the only way to find the new advert, since the page does not
            // report its id.
            var ad = new AdvertiseController().GetAdvertiseDataContracts().ToList().Single(a => a.Name == name);
            // The stored image path keeps the uploaded file name under the adverts folder.
            Assert.Equal("Images/Advertise/" + file, ad.Image);
            // The boxed values must match in type as well as value, so Languagecode comes back as
            // a long and Price as a double. The posted "1,500" is read with its group separator,
            // giving 1500.
            Assert.Equal(new object[] { 4, 3L, 1500d, 1 }, new object[] { ad.Type, ad.Languagecode, ad.Price, ad.Active });
            // The bytes served at the stored path must be exactly the uploaded PNG.
            Assert.Equal(Site.Png, new HttpClient().GetByteArrayAsync(Site.Url + "/" + ad.Image).Result);

            // listed in its group and language, where the row's delete reaches the database (it passed
            // Session["LanguageCode"], 0 here) and removes the image
            Assert.Contains(name, AdvertRow(site, ad.Id, "lbtdelete"));
            // After the delete, the confirmation shows and the name leaves the grid. The record
            // leaves the database and the image URL answers 404.
            Assert.Contains("Xóa Thành Công", site.Html);
            Assert.DoesNotContain(name, site.Html);
            Assert.DoesNotContain(new AdvertiseController().GetAdvertiseDataContracts().ToList(), a => a.Id == ad.Id);
            Assert.Equal(System.Net.HttpStatusCode.NotFound, new HttpClient().GetAsync(Site.Url + "/" + ad.Image).Result.StatusCode);
        }

        [Fact]
        public void Advert_without_an_image_shows_its_message_and_adds_nothing()
        {
            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Advertise.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            string name = Site.Unique("Ad");
            // Same fields as a save with an image, but posted without a file.
            site.PostBack(AdvertFields(name));
            // The missing-image message.
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);
            Assert.DoesNotContain(new AdvertiseController().GetAdvertiseDataContracts().ToList(), a => a.Name == name);
        }

        // Opens a new advert's form and saves it with this file; returns the advert's id, or 0 when none was added.
        static long AddAdvert(Site site, string name, string file, byte[] content)
        {
            site.Get("/Admin/Advertise.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsert1");
            site.PostBackWithFile(P + "fuadvertise", file, content, AdvertFields(name));
            // SingleOrDefault makes a refused upload return 0 rather than throw.
            var ad = new AdvertiseController().GetAdvertiseDataContracts().ToList().SingleOrDefault(a => a.Name == name);
            return ad == null ? 0 : ad.Id;
        }

        // Lists group 4 in language 3 (where AdvertFields puts an advert), opens the advert's row command and returns the row.
        static string AdvertRow(Site site, long id, string button)
        {
            // Back to the list first, then filter by group and language so the advert's row is
            // rendered.
            site.PostBack("__EVENTTARGET", P + "lbtback1");
            site.PostBack("__EVENTTARGET", P + "ddlLanguage1", P + "ddlgroups", "4", P + "ddlLanguage1", "3");
            // The row is located by its id label. The same filter fields are passed to FindRow as
            // well.
            string row = site.FindRow("grid_advertise", "_lblid\">" + id + "<", P + "ddlgroups", "4", P + "ddlLanguage1", "3");
            // Site.Target takes the row's command control, and posting it as the event target
            // fires that row command.
            site.PostBack("__EVENTTARGET", Site.Target(row, button));
            return row;
        }

        [Fact]
        public void Advert_upload_takes_only_an_image_and_leaves_another_adverts_image_of_the_same_name()
        {
            var site = Site.AdminLoggedIn();
            string text = Site.Unique("Ad");
            // A text file under a .txt name is refused, so no advert is stored and 0 comes back.
            Assert.Equal(0, AddAdvert(site, text, text + ".txt", System.Text.Encoding.UTF8.GetBytes("plain text")));
            Assert.Contains("Bạn phải chọn ảnh !", site.Html);

            string file = Site.Unique("banner") + ".png";
            // Both adverts upload a file with the same name.
            long first = AddAdvert(site, Site.Unique("Ad"), file, Site.Png), second = AddAdvert(site, Site.Unique("Ad"), file, Site.Png);
            var ads = new AdvertiseController().GetAdvertiseDataContracts().ToList();
            string image = ads.Single(a => a.Id == first).Image;
            // The second upload gets its own stored path rather than overwriting the first.
            Assert.NotEqual(image, ads.Single(a => a.Id == second).Image);
            AdvertRow(site, second, "lbtdelete");
            Assert.Contains("Xóa Thành Công", site.Html);
            // Deleting the second advert leaves the first advert's image still served with its
            // original bytes.
            Assert.Equal(Site.Png, new HttpClient().GetByteArrayAsync(Site.Url + "/" + image).Result);
            // Cleanup goes straight through the controller, with language 3 as used in
            // AdvertFields.
            new AdvertiseController().Delete(new List<long> { first }, 3);
        }

        [Fact]
        public void Two_admins_editing_two_adverts_each_save_their_own()
        {
            // Two independent sessions, each with its own login.
            Site a = Site.AdminLoggedIn(), b = Site.AdminLoggedIn();
            string nameA = Site.Unique("Ad"), nameB = Site.Unique("Ad");
            long idA = AddAdvert(a, nameA, nameA + ".png", Site.Png), idB = AddAdvert(b, nameB, nameB + ".png", Site.Png);
            // Both admins open an edit before either saves, so each session holds a different row.
            AdvertRow(a, idA, "lbtedit");
            AdvertRow(b, idB, "lbtedit");
            // Only session a saves, with a new name and file. The check below shows b's advert
            // keeps its name.
            a.PostBackWithFile(P + "fuadvertise", nameA + "-2.png", Site.Png, AdvertFields(nameA + "-2"));
            Assert.Contains("Sửa Thành Công !", a.Html);
            var ads = new AdvertiseController().GetAdvertiseDataContracts().ToList();
            Assert.Equal(nameA + "-2", ads.Single(x => x.Id == idA).Name);
            Assert.Equal(nameB, ads.Single(x => x.Id == idB).Name);
            new AdvertiseController().Delete(new List<long> { idA, idB }, 3);
        }

        [Fact]
        public void Two_admins_editing_two_contact_entries_each_save_their_own()
        {
            Site a = Site.AdminLoggedIn(), b = Site.AdminLoggedIn();
            string titleA = Site.Unique("Info"), titleB = Site.Unique("Info");
            long idA = AddContactInfo(a, titleA), idB = AddContactInfo(b, titleB);
            // Each session opens its own entry's edit command, found by the id label in its
            // current page.
            a.PostBack("__EVENTTARGET", Site.Target(a.Row("_lblid\">" + idA + "<"), "lbtedit"));
            b.PostBack("__EVENTTARGET", Site.Target(b.Row("_lblid\">" + idB + "<"), "lbtedit"));
            // The extra pairs make this postback fire the save button.
            a.PostBack(ContactInfoFields(titleA + "-2", "__EVENTTARGET", P + "lbtsaveinfo1"));
            var contacts = new ContactController().GetContactDataContracts().ToList();
            Assert.Equal(titleA + "-2", contacts.Single(c => c.Id == idA).Title);
            Assert.Equal(titleB, contacts.Single(c => c.Id == idB).Title);
            // Cleanup of both entries through the controller.
            new ContactController().Delete(new List<long> { idA, idB });
        }

        static string[] ContactInfoFields(string title, params string[] more)
        {
            // Fixed company, detail and active values. Any extra pairs are appended after them.
            return new[] { P + "txttitleinfo", title, P + "txtcompanyinfo", "Relax", P + "txtdetailContact", "Hà Nội", P + "chkactiveinfo", "on" }.Concat(more).ToArray();
        }

        // Adds a contact information entry through the page and comes back to its list; returns its id.
        static long AddContactInfo(Site site, string title)
        {
            site.Get("/Admin/Contact.aspx");
            site.PostBack("__EVENTTARGET", P + "lbtinsertinfo1");
            // Saves the new entry and then returns to the list, so the caller's session is back on
            // the grid.
            site.PostBack(ContactInfoFields(title, "__EVENTTARGET", P + "lbtsaveinfo1"));
            site.PostBack("__EVENTTARGET", P + "lbtbackinfo1");
            return new ContactController().GetContactDataContracts().ToList().Single(c => c.Title == title).Id;
        }

        [Fact]
        public void Reply_to_an_enquiry_is_mailed_and_marks_it_answered()
        {
            // sent through the public Contact page, which adds it to the enquiries the admin page lists
            var contacts = new ContactController();
            // The unique token goes into the visitor's e-mail address, which later finds the
            // enquiry and the mail.
            string token = Site.Unique("reply");
            // An anonymous session posting the public form, not an admin.
            var visitor = new Site();
            visitor.Get("/Home/Contact/vi-VN");
            visitor.Post("/Home/Contact/vi-VN", new Dictionary<string, string> { { "txtName", "Khách" }, { "txtCompany", "C" }, { "txtAddress", "A" },
                { "txtTel", "0901234567" }, { "txtEmail", token + "@visitor.vn" }, { "txtDetail", "Xin chào" } });
            long id = contacts.GetContactDataContracts().ToList().Single(c => c.Email == token + "@visitor.vn").Id;

            var site = Site.AdminLoggedIn();
            site.Get("/Admin/Contact.aspx");
            // Opening the answer command fills the reply form, and the check below expects the
            // enquiry's address as the recipient value.
            site.PostBack("__EVENTTARGET", Site.Target(site.Row("_lblid\">" + id + "<"), "lbtanswer"));
            Assert.Contains("value=\"" + token + "@visitor.vn\"", site.Html);
            site.PostBack("__EVENTTARGET", P + "lbtsend1", P + "txtmailto", token + "@visitor.vn", P + "txtmailfrom", "admin@relax.vn",
                P + "txtpassword", "x", P + "txtname", "Re: " + token, P + "txtdetail1", "<p>" + token + "</p>");

            // a valid sender address was refused as malformed (inverted check), so no mail was ever written
            var mail = Directory.GetFiles("/tmp/relax-mail", "*.eml").Select(File.ReadAllText).Single(m => m.Contains("Subject: Re: " + token));
            // The reply must be addressed to the visitor and keep the posted HTML body. The
            // enquiry's IsAnswer must become 1.
            Assert.Contains("To: " + token + "@visitor.vn", mail);
            Assert.Contains("<p>" + token + "</p>", mail);
            Assert.Equal(1, contacts.GetContactDataContracts().Single(c => c.Id == id).IsAnswer);
            new ContactController().Delete(new List<long> { id });
        }

        [Fact]
        public void Export_lists_a_posted_video_link_and_sends_the_links_as_a_spreadsheet()
        {
            string name = Site.Unique("Clip");
            // The video is posted through AdminVideoTests.PostVideo, and its stored record
            // supplies the id and tag that the printed links contain.
            var site = AdminVideoTests.PostVideo(name, "https://www.youtube.com/watch?v=Exp1", true);
            var video = new www.Controllerss.VideoController().GetVideoDataContracts().ToList().Single(v => v.Name == name);

            site.Get("/Admin/ExportLink.aspx");
            // Filtering category 8 in language 1 lists the link of the posted video.
            site.PostBack("__EVENTTARGET", P + "ddlLanguage", P + "ddlCategory1", "8", P + "ddlLanguage", "1");
            Assert.Contains("http://media-portal.example/Home/VideoDetail/vi-VN/", site.Html);

            // The print command replaces the page with a styled table of the links, one per cell,
            // each ending in the video's id and tag.
            site.PostBack("__EVENTTARGET", P + "lblPrint");
            Assert.StartsWith("<style>", site.Html);
            Assert.Contains("<td>http://media-portal-net.example/Home/VideoDetail/vi-VN/" + video.Id + "/" + video.Tag + "</td>", site.Html);
        }
    }
}
