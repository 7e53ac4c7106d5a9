/*
 * Runs an admin page that lists stories in a paged grid, filtered by staff member, language and
 * category, and lets the user edit or delete them. Page_Load checks the session role, fills
 * several caches, and on the first request fills the dropdowns before binding the grid. A grid row
 * command stores the chosen story id and language in session, and Save, the delete handlers and
 * Back then read and clear them. Every change goes to StoryController first, and only if that
 * succeeds is the "News" list in MemoryCache.Default changed in place; that list is shared by all
 * requests and is what the grid reads from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using Core.Contract.DataContract;
using www.Controllerss;
using Controllerss;
using FredCK.FCKeditorV2;
using www.Controllers;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using Convert = System.Convert;

namespace www.Admin
{
    using System.Web;

    using Controllers;

    public class PostConfideAdmin : System.Web.UI.Page
    {
        /// <summary>
        /// The process-wide MemoryCache.Default, shared with every request and page in the
        /// application. The "Employee", "Staff", "StaffMenu", "Menu", "Category" and "News" lists
        /// live here with a 27-hour absolute expiry. "Language" is kept separately in the page's
        /// ASP.NET Cache.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LanguageController _languageController = new LanguageController();
        private readonly StaffController _staffController = new StaffController();
        private readonly LoginController _loginController = new LoginController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly StoryController _storyController = new StoryController();
        // Static, but backed by Session, so each user keeps their own selection; a missing key reads as 0.
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["PostConfideAdmin._id"]); }
            set { HttpContext.Current.Session["PostConfideAdmin._id"] = value; }
        }
        /// <summary>
        /// Language code of the story opened from the grid, stored in session the same way as _id.
        /// The two values together pick one cached story row, because the same Id appears once per
        /// language.
        /// </summary>
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["PostConfideAdmin.iLanguageCode"]); }
            set { HttpContext.Current.Session["PostConfideAdmin.iLanguageCode"] = value; }
        }

        /// <summary>
        /// pnviews holds the filtered list and pncontrols holds the edit form, and only one of them
        /// is visible at a time. ddlCategory1 filters the grid, while the HtmlSelect ddlCategory
        /// sets the category of the story being edited.
        /// </summary>
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pnviews;
        protected System.Web.UI.WebControls.DropDownList ddlStaff;
        protected System.Web.UI.WebControls.DropDownList ddlCategory1;
        protected System.Web.UI.WebControls.DropDownList ddlLanguage;
        protected System.Web.UI.WebControls.LinkButton lbtdel1;
        protected System.Web.UI.WebControls.LinkButton lbtrefresh1;
        protected System.Web.UI.WebControls.GridView grid_PostConfide;
        protected System.Web.UI.WebControls.LinkButton lbtdel2;
        protected System.Web.UI.WebControls.LinkButton lbtrefress2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pncontrols;
        protected System.Web.UI.WebControls.LinkButton lbtsave1;
        protected System.Web.UI.WebControls.LinkButton lbtdel3;
        protected System.Web.UI.WebControls.LinkButton lbtback1;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlCategory;
        protected System.Web.UI.HtmlControls.HtmlInputText txtname;
        protected System.Web.UI.HtmlControls.HtmlInputFile fuUpload;
        protected System.Web.UI.HtmlControls.HtmlInputText txtKeyword;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtdecription;
        protected FCKeditor txtDetail;
        protected System.Web.UI.HtmlControls.HtmlInputText txtord;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkactive;
        protected System.Web.UI.WebControls.LinkButton lbtsave2;
        protected System.Web.UI.WebControls.LinkButton lbtdel4;
        protected System.Web.UI.WebControls.LinkButton lbtback2;

        /// <summary>
        /// The order of the loaders matters. LoadCategory and LoadData both read
        /// ddlStaff.SelectedValue, and LoadData also reads ddlLanguage and ddlCategory1, so the
        /// dropdowns must be filled first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only session roles 1 and 2 pass. A missing role converts to 0 and fails the check.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // An empty result is never cached, so each of these blocks queries again on every
            // request until data exists.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            if (_cache["Employee"] == null)
            {
                var lstaffDataContracts = _staffController.GetStaffDataContracts();
                if (lstaffDataContracts.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Employee", lstaffDataContracts.ToList(), policy);
                }
            }
            if (_cache["Staff"] == null)
            {
                var lLoginDataContracts = _loginController.GetAllUser();
                if (lLoginDataContracts.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Staff", lLoginDataContracts.ToList(), policy);
                }
            }
            
            // The caches above are refreshed on postbacks too, but the dropdowns are rebuilt only
            // on the first request so that the user's selections survive.
            if (IsPostBack) return;
            var lLanguageDataContracts1 = (List<RelaxLanguageDataContract>)Cache["Language"];
            if (lLanguageDataContracts1 != null)
            {
                // Only languages with Type 1 are offered in the language filter.
                var lLanguageDataContracts = lLanguageDataContracts1.Where(l => l.Type == 1);
                Addlist(lLanguageDataContracts);
            }
            // On the first load ddlStaff selects "0". LoadCategory then normally finds no login
            // and leaves both category lists empty, and LoadData filters with userId 0.
            LoadStaff();
            LoadCategory();
            LoadData();
        }

        /// <summary>
        /// A staff change rebuilds only the category lists for that staff member's menus. The grid
        /// keeps its old rows until another event calls LoadData.
        /// </summary>
        protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCategory();
        }
        /// <summary>
        /// Reloads the grid with the current staff, language and category selections.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                Back();
            }
            catch (Exception)
            {
                
            }
        }
        protected void lbtrefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (Exception)
            {
                
            }
        }
        protected void lbtdel_Click(object sender, EventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception)
            {
                
            }
        }
        protected void lbtdel2_Click(object sender, EventArgs e)
        {
            try
            {
                // The opened story goes as the grid's delete command takes it: the database row,
                // then its cached entry (and its image with its last language), and the list is
                // shown again.
                if (!DeleteLanguage(iLanguageCode)) return;
                var lConfideDataContracts = (List<RelaxStoryDataContract>)_cache["News"];
                var lNewDataContract = lConfideDataContracts == null ? null : lConfideDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (lNewDataContract != null)
                {
                    lConfideDataContracts.Remove(lNewDataContract);
                    if (!lConfideDataContracts.Any(p => p.Id == _id)) Utilities.DeleteFile(Server.MapPath("~/" + lNewDataContract.Image));
                    _cache.Set("News", lConfideDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                }
                // Back clears _id and iLanguageCode, so the cache lookup above has to run before
                // it.
                Back();
                Message("Xóa Thành Công");
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Setting PageIndex alone shows nothing new; LoadData must rebind so the grid shows the
        /// new page of the filtered list.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            try
            {
                grid_PostConfide.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
                
            }
        }
        protected void grid_advertise_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument holds "id_languagecode". For example, "42_2" sets _id to 42 and
                // iLanguageCode to 2. An argument with no underscore is ignored.
                var sId = e.CommandArgument.ToString().Split(new[] { '_' });
                if (sId.Length <= 1) return;
                _id = Convert.ToInt32(sId[0]);
                iLanguageCode = Convert.ToInt32(sId[1]);
                // Both commands work only on stories already in the "News" cache. If the list or
                // the row is missing, nothing happens.
                var lConfideDataContracts = (List<RelaxStoryDataContract>)_cache["News"];
                if (lConfideDataContracts == null) return;
                var lNewDataContract =lConfideDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (lNewDataContract == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    txtname.Value = lNewDataContract.Name;
                    txtdecription.Value = lNewDataContract.Decription;
                    txtKeyword.Value = lNewDataContract.Keyword;
                    txtord.Value =lNewDataContract.Priority.ToString();
                    chkactive.Checked = lNewDataContract.Active == 1;
                    ddlCategory.Value = lNewDataContract.CategoryId.ToString();
                    // Detail is stored HTML-encoded (Save encodes it), so it is decoded before it
                    // goes into the rich-text editor.
                    txtDetail.Value = HttpUtility.HtmlDecode(lNewDataContract.Detail);
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The cached row is removed only after the database delete reports success, so
                    // the two stay in step.
                    if (!DeleteLanguage(iLanguageCode)) return;
                    lConfideDataContracts.Remove(lNewDataContract);
                    // Several language rows share one Id and one image. The image file is deleted
                    // only when no other language row with this Id is left in the cache.
                    if (!lConfideDataContracts.Any(p => p.Id == _id)) Utilities.DeleteFile(Server.MapPath("~/" + lNewDataContract.Image));
                    _cache.Set("News", lConfideDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    // Only _id is reset here; iLanguageCode keeps the deleted row's language until
                    // the next row command or Back.
                    _id = 0;
                }
            }
            catch (Exception)
            {
                
            }
        }
        protected void lbtsave_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Fills the cached lists that LoadCategory joins. "StaffMenu" and "Menu" are cached only
        /// when they are not empty.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var lStaffMenuS = _menuMemberController.GetMenuMemberDataContracts();
                if (lStaffMenuS.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", lStaffMenuS.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var lMenuS = _menuController.GetMenuDataContracts();
                if (lMenuS.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", lMenuS.ToList(), policy);
                }
            }
            // Unlike the other entries, "Category" is cached even when it is empty, which stops
            // reloading until it expires.
            if (_cache["Category"] == null)
            {
                var lCategory = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", lCategory.ToList(), policy);   
            }
        }
        /// <summary>
        /// Builds the category choices allowed for the staff member selected in ddlStaff. If any of
        /// the four cached lists is missing, or no login matches the staff id, both category lists
        /// are left as they were.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var lStaffMenus = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var lMenus = (List<RelaxMenuDataContract>)_cache["Menu"];
            var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
            var lLoginDataContracts = (List<RelaxLoginsDataContract>)_cache["Staff"];
            if (lMenus == null) return;
            if (lStaffMenus == null) return;
            if (lCategories == null) return;
            if (lLoginDataContracts == null) return;
            // ddlStaff holds staff ids, and the login row whose StaffId matches supplies the user
            // id that menu permissions are stored under.
            var lLogin = lLoginDataContracts.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
            if (lLogin == null) return;
            long userId = lLogin.Id;
            // Joins active language-1 categories to active language-1 menus on CategoryId, then to
            // this user's active menu grants on MenuId. A category reachable through several
            // granted menus comes out once per menu.
            var result = lCategories.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived).Join(
                                                                                   lMenus.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived),
                                                                                   c => c.Id,
                                                                                   m => m.CategoryId,
                                                                                   (c, m) => new { c, m })
                                          .Join(lStaffMenus.Where(p => p.MemberId == userId && p.Active == (int)ActiveType.Actived),
                                                a => a.m.Id,
                                                s => s.MenuId,
                                                (a, s) => new { a.c.Id, a.c.Name, a.c.Type })
                                          .ToList();
            // Removes duplicate categories. The anonymous rows compare by value (Id, Name, Type),
            // so each Remove drops one equal row. For example, [A, A, B] becomes [B, A]: the first
            // A removes both copies and adds one back at the end, and the second A then finds one
            // copy and skips. The loop walks a snapshot because result changes inside it.
            var temp = result.ToList();
            foreach (var item in temp)
            {
                var temp2 = result.Where(p => p.Id == item.Id).ToList();
                if (temp2.Count <= 1) continue;
                var item2 = temp2.FirstOrDefault();
                foreach (var item3 in temp2)
                {
                    result.Remove(item3);
                }
                result.Add(item2);
            }
            // Both lists get the same items, each headed by a "0" placeholder, and Save rejects 0
            // as a category.
            ddlCategory1.Items.Clear();
            ddlCategory.Items.Clear();
            ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));

            // If any permitted category has type MenuType.Html, only those are listed as top-level
            // entries. Under each one come the language-1 categories whose Type equals that
            // parent's Id, prefixed with "--"; these children are not checked against Active or
            // the user's grants. With no Html-type category, the permitted categories are listed
            // flat.
            var lCategory0 = result.Where(p => p.Type == (int)MenuType.Html).ToList();
            if(lCategory0.Any())
                foreach (var item0 in lCategory0)
                {
                    ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem(item0.Name, item0.Id.ToString()));
                    ddlCategory.Items.Add(new System.Web.UI.WebControls.ListItem(item0.Name, item0.Id.ToString()));
                    var lCategories1 = lCategories.Where(p => p.Type == item0.Id && p.Languagecode == 1).ToList();
                    if (!lCategories1.Any()) continue;
                    foreach (var item1 in lCategories1)
                    {
                        ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem("--" + item1.Name, item1.Id.ToString()));
                        ddlCategory.Items.Add(new System.Web.UI.WebControls.ListItem("--" + item1.Name, item1.Id.ToString()));
                    }
                }
            else
            {
                foreach (var add in result)
                {
                    ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem(add.Name, add.Id.ToString()));
                    ddlCategory.Items.Add(new System.Web.UI.WebControls.ListItem(add.Name, add.Id.ToString()));
                }
            }
            
        }
        /// <summary>
        /// Lists the cached "Employee" rows by name and staff id. With no cache, only the "0"
        /// placeholder remains.
        /// </summary>
        private void LoadStaff()
        {
            var lStaffs = (List<RelaxStaffDataContract>)_cache["Employee"];
            ddlStaff.Items.Clear();
            ddlStaff.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));
            if (lStaffs != null)
            {
                foreach (var c in lStaffs)
                {
                    ddlStaff.Items.Add(new System.Web.UI.WebControls.ListItem(c.Name, c.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Fills the language filter from the given languages, keeping the leading "0" entry so no
        /// language is selected by default.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));
            foreach (var model in lLanguageDataContracts)
            {
                var c = new System.Web.UI.WebControls.ListItem(model.Name, model.Id.ToString());
                ddlLanguage.Items.Add(c);
            }
        }
        /// <summary>
        /// Updates the story currently opened in the editor; it never creates one. All form fields
        /// are required and the category must be positive. An exception is shown to the user as an
        /// alert.
        /// </summary>
        private void Save()
        {
            try
            {
                if (string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txtord.Value) || string.IsNullOrEmpty(ddlCategory.Value) || string.IsNullOrEmpty(txtdecription.Value) || string.IsNullOrEmpty(txtDetail.Value) || string.IsNullOrEmpty(txtKeyword.Value))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                if (Convert.ToInt32(ddlCategory.Value) <= 0)
                {
                    Message("Bạn phải chọn Danh mục.");
                    return;
                }
                var lConfideDataContracts = (List<RelaxStoryDataContract>)_cache["News"];
                var iactive = chkactive.Checked ? 1 : 0;
                var path = "Images/News/";
                // When fuUpload.PostedFile is null, the else branch at the end shows the
                // choose-image alert and nothing is saved.
                var file = fuUpload.PostedFile;
                if (file != null)
                {
                    string filename = System.IO.Path.GetFileName(file.FileName);
                    // An empty file name means no new image was picked, so only a non-empty name
                    // is checked by PostConfide.IsImageFile.
                    if (!string.IsNullOrEmpty(filename) && !PostConfide.IsImageFile(file, new System.IO.FileInfo(filename).Extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                var lstConfideDataContracts = new List<RelaxStoryDataContract>();
                    // Save returns silently when the opened story is not in the cached list; for
                    // example, after Back has reset _id to 0.
                    if (lConfideDataContracts == null) return;
                var lConfideDataContract =lConfideDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                    if (lConfideDataContract == null) return;
                    var oldImage = lConfideDataContract.Image;
                // With no new file the stored path is kept; otherwise the new path is
                // "Images/News/" plus the uploaded file name.
                if (string.IsNullOrEmpty(filename)) path = lConfideDataContract.Image;
                else path += filename;
                var lConfideDataContract1 =
                    new RelaxStoryDataContract
                    {
                        Id = _id,
                        Active = iactive,
                        Priority =string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                        Keyword = txtKeyword.Value,
                        Name = txtname.Value,
                        Tag = txtname.Value.Replace("'","").Replace(".","").Replace(' ', '-'),
                        Decription = txtdecription.Value,
                        Languagecode = iLanguageCode,
                        Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                        IsDefault = 0,
                        Image = path,
                        CategoryId = Convert.ToInt32(ddlCategory.Value),
                        Userid = lConfideDataContract.Userid,
                        Date = lConfideDataContract.Date,
                        View = lConfideDataContract.View,
                        Report = lConfideDataContract.Report,
                        UserBrower = lConfideDataContract.UserBrower,
                        Like = lConfideDataContract.Like
                    };

                    lstConfideDataContracts.Add(lConfideDataContract1);
                // Files and the cache change only after the database update succeeds.
                if (_storyController.Update(lstConfideDataContracts))
                {
                    if (!(string.IsNullOrEmpty(filename)))
                    {
                            // The old image is deleted before the new one is written. If both have
                            // the same path, the freshly saved upload is the one that remains.
                            Utilities.DeleteFile(Server.MapPath("~/" + oldImage));
                            file.SaveAs(Server.MapPath("~/" + path));
                    }
                        // Merges the saved rows into the shared cached list in place. An existing
                        // row with the same Id and language gets the new values; otherwise the row
                        // is appended.
                        foreach (var item in lstConfideDataContracts)
                        {
                            var result = lConfideDataContracts.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                            if(result != null)
                            {
                                result.Name = item.Name;
                                result.Tag = item.Tag;
                                result.Priority = lstConfideDataContracts[0].Priority;
                                result.Keyword = item.Keyword;
                                result.Decription = item.Decription;
                                result.Active = lstConfideDataContracts[0].Active;
                                result.Image = lstConfideDataContracts[0].Image;
                                result.Detail = item.Detail;
                                result.Userid = lstConfideDataContracts[0].Userid;
                                result.IsDefault = lstConfideDataContracts[0].IsDefault;
                                result.CategoryId = lstConfideDataContracts[0].CategoryId;
                                result.UserBrower = lstConfideDataContracts[0].UserBrower;
                                result.Date = lstConfideDataContracts[0].Date;
                                result.View = lstConfideDataContracts[0].View;
                                result.Report = item.Report;
                            }
                            else
                            {
                                item.Priority = lstConfideDataContracts[0].Priority;
                                item.Active = lstConfideDataContracts[0].Active;
                                item.Image = lstConfideDataContracts[0].Image;
                                item.Userid = lstConfideDataContracts[0].Userid;
                                item.IsDefault = lstConfideDataContracts[0].IsDefault;
                                item.CategoryId = lstConfideDataContracts[0].CategoryId;
                                item.UserBrower = lstConfideDataContracts[0].UserBrower;
                                item.Date = lstConfideDataContracts[0].Date;
                                item.View = lstConfideDataContracts[0].View;
                                lConfideDataContracts.Add(item);
                            }
                        }
                        // The cache is set again with the same list object to restart its 27-hour
                        // expiry.
                        _cache.Set("News", lConfideDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Message("Sửa Thành Công !");
                        LoadData();
                        // After a save, _id is reset and the list view is shown again, so a second
                        // click on save finds no story and returns.
                        _id = 0;
                        pncontrols.Visible = false;
                        pnviews.Visible = true;
                }
                }
                else
                {
                    Message("Bạn phải chọn ảnh !");
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }
        /// <summary>
        /// Returns to the list view, forgets the opened story and its language, and rebinds the
        /// grid.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _id = 0;
            iLanguageCode = 0;
            LoadData();
        }
        /// <summary>
        /// Deletes the opened story (_id) in the given language for the session's StaffId. It
        /// returns false without calling the controller when either value is not positive;
        /// otherwise it returns the controller's result.
        /// </summary>
        private bool DeleteLanguage(int iLanguagecode)
        {
            if (iLanguagecode <= 0) return false;
            if (_id > 0)
            {
                return _storyController.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));
            }
            return false;
        }
        /// <summary>
        /// Deletes every checked grid row in the language chosen in ddlLanguage. The ids are read
        /// from each row's "lblId" label.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count <= 0) return;
                int Count = 0;
                var ids = new List<long>();
                for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var isChecked = ((System.Web.UI.WebControls.CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (!isChecked) continue;
                    var sId = ((System.Web.UI.WebControls.Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                    ids.Add(Convert.ToInt32(sId));
                }
                if (_storyController.Delete(ids, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var lConfideDataContracts = (List<RelaxStoryDataContract>)_cache["News"];
                    var languageCode = Convert.ToInt32(ddlLanguage.SelectedValue);
                    // Count grows for every checked id once the cached list is non-empty, whether
                    // or not that id was found in the cache. For example, with 3 checked rows and
                    // 2 of them cached, Count is 3.
                    if (lConfideDataContracts.Any())
                    {
                        foreach (var id in ids)
                        {
                            var story = lConfideDataContracts.FirstOrDefault(p => p.Id == id && p.Languagecode == languageCode);
                            if (story != null)
                            {
                                lConfideDataContracts.Remove(story);
                                // As with single deletes, the image file goes only when no
                                // language row of that story remains in the cache.
                                if (!lConfideDataContracts.Any(p => p.Id == id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));
                            }
                            Count++;
                        }
                    }
                    if (Count != 0)
                    {
                        Message("Có " + Count + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    _cache.Set("News", lConfideDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Binds the grid to the cached stories of the selected language and category that belong
        /// to the login of the selected staff member. It is public and is called after every
        /// change.
        /// </summary>
        public void LoadData()
        {
            // Clearing DataSourceID lets the grid bind to the list assigned to DataSource instead
            // of a data source control.
            grid_PostConfide.DataSourceID = null;
            if (_cache["News"] == null)
            {
                var lConfideDataContract = _storyController.GetStoryDataContract();
                if (lConfideDataContract.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("News", lConfideDataContract.ToList(), policy);
                }
            }
            // With no matching login, userId stays 0, so only stories with Userid 0 match.
            long userId = 0;
            var lLoginDataContracts = (List<RelaxLoginsDataContract>)_cache["Staff"];
            if (lLoginDataContracts != null)
            {
                var lLoginDataContract = lLoginDataContracts.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
                if (lLoginDataContract != null) userId = lLoginDataContract.Id;
            }
            var lConfideDataContracts1 = (List<RelaxStoryDataContract>) _cache["News"];
            if (lConfideDataContracts1 != null)
            {
                // An empty category selection is treated as "0". Projecting to an anonymous type
                // and calling Distinct collapses rows that are equal in every projected field,
                // because anonymous types compare by value.
                var lConfideDataContracts = lConfideDataContracts1.Where(p => p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.Userid == userId 
                                                                              && p.CategoryId == Convert.ToInt32(String.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue))
                                                                            .Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Date,c.Userid }).Distinct().ToList();
            grid_PostConfide.DataSource = lConfideDataContracts;
            }
            grid_PostConfide.DataBind();
        }

        /// <summary>
        /// Writes an inline script alert into the response. JavaScriptStringEncode escapes quotes
        /// and line breaks, so any text, including exception messages, stays inside the string
        /// literal.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
