/*
 * Runs an admin screen for stories kept in the shared "News" memory cache, where an editor picks a
 * language, a staff member and a category, then opens, edits or deletes stories that staff member
 * handled. Page_Load admits only roles 1 and 2, warms the language, staff and client caches, and
 * on the first request fills the drop-downs and binds the grid. RowCommand stores the chosen
 * story's id and language code in Session through _id and iLanguageCode, and Save and
 * lbtdel2_Click read that pair later. Every change goes to StoryController first, and only when
 * that call succeeds is it copied into the cached list, which is then set again with a fresh
 * 27-hour absolute expiry. Event handlers swallow exceptions, so a failing step leaves the page as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Core.Contract.DataContract;
using www.Controllers;
using www.Controllerss;
using Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;

namespace www.Admin
{
    public partial class BrowerConfideAdmin : Page
    {
        /// <summary>
        /// MemoryCache.Default is one store for the whole process, so every request and user shares
        /// these lists, and this page changes them in place.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        // Static, but backed by Session, so each user keeps their own selection; a missing key reads as 0.
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["BrowerConfideAdmin._id"]); }
            set { HttpContext.Current.Session["BrowerConfideAdmin._id"] = value; }
        }
        /// <summary>
        /// Uses the same Session pattern as _id; an unset key reads as 0, which DeleteLanguage
        /// treats as nothing to delete.
        /// </summary>
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["BrowerConfideAdmin.iLanguageCode"]); }
            set { HttpContext.Current.Session["BrowerConfideAdmin.iLanguageCode"] = value; }
        }
        private readonly LanguageController _languageController = new LanguageController();
        private readonly StaffController _staffController = new StaffController();
        private readonly LoginController _loginController = new LoginController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly StoryController _storyController = new StoryController();
        protected void Page_Load(Object sender, EventArgs e)
        {
            // A missing role converts to 0 and is refused; Response.Redirect with one argument
            // ends the response, so the rest of Page_Load does not run for a refused user.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // Languages go into the page's ASP.NET Cache, not the MemoryCache; with
            // DateTime.MaxValue as the absolute time, only the 30-day sliding expiry applies. An
            // empty result is not stored, so the next request queries again.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            // Staff are cached for 27 hours; LoadStaff, LoadData, LoadCategory and RowDataBound
            // all read this list, and each copes with it being absent.
            if (_cache["Employee"] == null)
            {
                var staffData = _staffController.GetStaffDataContracts();
                if (staffData.Any())
                {
                    CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Employee", staffData.ToList(), policy);
                }
            }
            if (_cache["UserClient"] == null)
            {
                var clientLogins = _loginController.GetAllClientUser();
                if (clientLogins.Any())
                {
                      CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                      _cache.Set("UserClient", clientLogins.ToList(), policy);
                }
            }
            // Drop-downs are filled only on the first request; postbacks keep their items and
            // selections through view state.
            if (!IsPostBack)
            {
                var lLanguageDataContracts = (List<RelaxLanguageDataContract>)Cache["Language"];
                if (lLanguageDataContracts != null)
                {
                    var lLanguage = lLanguageDataContracts.Where(l => l.Type == 1);
                    Addlist(lLanguage);
                }
                // LoadStaff must run before LoadData, which reads ddlStaff.SelectedValue. On first
                // load that value is the "0" placeholder, so no staff matches and only stories
                // whose UserBrower is 0 are listed.
                LoadStaff();
                LoadData();
            }
        }
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Picking a staff member only rebuilds the category lists for that member's grants; the
        /// grid is rebound by the other handlers.
        /// </summary>
        protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCategory();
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
                var news = (List<RelaxStoryDataContract>)_cache["News"];
                // Stories are keyed by the pair Id and Languagecode, because one Id has a separate
                // row for each language.
                var story = news == null ? null : news.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (story != null)
                {
                    news.Remove(story);
                    if (!news.Any(p => p.Id == story.Id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));
                    _cache.Set("News", news, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                }
                Back();
                Message("Xóa Thành Công");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The grid is bound to an in-memory list, not a data source control, so paging needs
        /// PageIndex set and a fresh bind.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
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

        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is expected as "id_languagecode", for example "42_1" gives _id
                // 42 and iLanguageCode 1. An argument without an underscore is ignored, and the id
                // is parsed with Convert.ToInt32, so it must fit in an int.
                var strId = e.CommandArgument.ToString().Split('_');
                if (strId.Length > 1)
                {
                    _id = Convert.ToInt32(strId[0]);
                    iLanguageCode = Convert.ToInt32(strId[1]);
                    var news = (List<RelaxStoryDataContract>)_cache["News"];
                    if (news != null)
                    {
                        var story = news.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                        if (story != null)
                        {
                            // Copies the cached story into the edit panel and swaps the panels;
                            // Detail is stored HTML-encoded, so it is decoded for the editor, and
                            // Save encodes it again.
                            if (e.CommandName == "cmd_Detail")
                            {
                                txtname.Value = story.Name;
                                txtdecription.Value = story.Decription;
                                txtKeyword.Value = story.Keyword;
                                txtord.Value = story.Priority.ToString();
                                chkactive.Checked = story.Active == 1;
                                ddlCategory.Value = story.CategoryId.ToString();
                                txtDetail.Value = HttpUtility.HtmlDecode(story.Detail);
                                pncontrols.Visible = true;
                                pnviews.Visible = false;
                            }
                            // The database delete comes first; if DeleteLanguage returns false,
                            // the cache is left unchanged. Clearing _id afterwards stops a later
                            // Save or delete from acting on the removed story; iLanguageCode is
                            // kept.
                            if (e.CommandName == "cmd_delete")
                            {
                                if (!DeleteLanguage(iLanguageCode)) return;
                                news.Remove(story);
                                if (!news.Any(p => p.Id == story.Id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));
                                _cache.Set("News", news, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                LoadData();
                                Message("Xóa Thành Công");
                                _id = 0;
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each data row's hidden lblUserId holds a login id, which is matched against LoginId in
        /// the cached staff list to show that member's UserName. Rows with an empty id or no match
        /// keep the label's original text.
        /// </summary>
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string userId = ((Label)e.Row.FindControl("lblUserId")).Text;
                if (!string.IsNullOrEmpty(userId))
                {
                    var lblUserName = (Label)e.Row.FindControl("lblUserName");
                    var staffs = (List<RelaxStaffDataContract>)_cache["Employee"];
                    if (staffs != null)
                    {
                        var user = staffs.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                        if (user != null)
                        {
                            lblUserName.Text = user.UserName;
                        }
                    }
                }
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
        /// Fills the grant, menu and category caches lazily. Empty grant and menu results are not
        /// stored, but the category list is stored even when empty, so an empty list stays for 27
        /// hours.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var respone = _menuMemberController.GetMenuMemberDataContracts();
                if (respone.Any())
                {
                    CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", respone.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var respone = _menuController.GetMenuDataContracts();
                if (respone.Any())
                {
                    CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", respone.ToList(), policy);
                }
            }
            if (_cache["Category"] == null)
            {
                var respone = _categoryController.GetCategoryDataContracts();
                CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", respone.ToList(), policy);
            }

        }
        /// <summary>
        /// Builds the categories a staff member may post into. Active language-1 categories are
        /// joined to active language-1 menus on CategoryId, then to that member's active grants on
        /// MenuId. The member is found by Id from ddlStaff, but grants match on LoginId; with no
        /// member selected, loginId is 0.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var grantMenu = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var menus = (List<RelaxMenuDataContract>)_cache["Menu"];
            var categorys = (List<RelaxCategoryDataContract>)_cache["Category"];
            var staff = ((List<RelaxStaffDataContract>)_cache["Employee"] ?? new List<RelaxStaffDataContract>()).FirstOrDefault(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue));
            var loginId = staff == null ? 0 : staff.LoginId;
            // If any of the three lists is missing, the method returns before clearing the
            // drop-downs, so their previous items stay.
            if (menus == null)
                return;
            if (grantMenu == null)
                return;
            if (categorys == null)
                return;
            var categoryStaff = categorys.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived)
                .Join(menus.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived), c => c.Id, m => m.CategoryId,
                    (c, m) => new { c, m })
                .Join(grantMenu.Where(p => p.MemberId == loginId && p.Active == (int)ActiveType.Actived),
                    a => a.m.Id, s => s.MenuId, (a, s) => new
                    {
                        Id = a.c.Id,
                        Name = a.c.Name,
                        Type = a.c.Type
                    }).Distinct().ToList();
            // Distinct has already removed exact {Id, Name, Type} copies; this loop collapses
            // entries that share an Id but differ in Name or Type. For example, with (5,"x") and
            // (5,"y"), both are removed and (5,"x") is added back at the end. When the loop
            // reaches the second copy, only one is left, so nothing changes. Enumerating the
            // snapshot tList keeps the removals from disturbing the loop.
            var tList = categoryStaff.ToList();
            foreach (var item in tList)
            {
                var mList =
                    categoryStaff.Where(p => p.Id == item.Id).ToList();
                if (mList.Count > 1)
                {
                    var firstOrDefault = mList.FirstOrDefault();
                    foreach (var cat in mList)
                    {
                        categoryStaff.Remove(cat);
                    }
                    if (firstOrDefault != null) categoryStaff.Add(firstOrDefault);
                }
            }
            // Both lists get the same items: ddlCategory1 filters the grid in LoadData, and
            // ddlCategory sets a story's category in the edit panel.
            ddlCategory1.Items.Clear();
            ddlCategory.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));
            // If any granted category has Type MenuType.Html, only those are listed as parents,
            // and granted categories of other types are left out. Each parent is followed by its
            // children, which are language-1 categories whose Type equals the parent's Id, taken
            // from the full list without grant or Active checks and prefixed "--". With no Html
            // category, all granted categories are listed flat.
            var parent = categoryStaff.ToList().Where(p => p.Type == (int)MenuType.Html);
            if (parent.Any())
            {
                foreach (var cat in parent)
                {
                    ddlCategory1.Items.Add(new ListItem(cat.Name, cat.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(cat.Name, cat.Id.ToString()));
                    var smenu = categorys.Where(p => p.Type == cat.Id && p.Languagecode == 1).ToList();
                    if (smenu.Any())
                    {
                        foreach (var men in smenu)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + men.Name, men.Id.ToString()));
                            ddlCategory.Items.Add(new ListItem("--" + men.Name, men.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var cat in categoryStaff)
                {
                    ddlCategory1.Items.Add(new ListItem(cat.Name, cat.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(cat.Name, cat.Id.ToString()));
                }
            }

        }

        /// <summary>
        /// The staff list's values are staff Ids, and the placeholder is "0"; LoadData and
        /// LoadCategory turn the selected Id into a LoginId.
        /// </summary>
        private void LoadStaff()
        {
            var staffs = (List<RelaxStaffDataContract>)_cache["Employee"];
            ddlStaff.Items.Clear();
            ddlStaff.Items.Add(new ListItem("---Chọn---", "0"));
            if (staffs != null)
            {
                foreach (var staff in staffs)
                {
                    ddlStaff.Items.Add(new ListItem(staff.Name, staff.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Item values are language Ids. LoadData compares them with a story's Languagecode, and
        /// Delete passes them to StoryController as the language code.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var relaxLanguageDataContract in lLanguageDataContracts)
            {
                ListItem listItem = new ListItem(relaxLanguageDataContract.Name, relaxLanguageDataContract.Id.ToString());
                ddlLanguage.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Only updates an existing story, the one whose _id and iLanguageCode were set by the
        /// Detail command. If the cache or that story is missing, it returns with no message.
        /// </summary>
        private void Save()
        {
            try
            {
                // All text fields are required. txtord must also parse as an integer, or
                // Convert.ToInt32 throws and the catch below shows that exception's message.
                if ((string.IsNullOrEmpty(txtname.Value))
                    || (string.IsNullOrEmpty(txtord.Value))
                    || (string.IsNullOrEmpty(ddlCategory.Value))
                    || (string.IsNullOrEmpty(txtdecription.Value))
                    || (string.IsNullOrEmpty(txtDetail.Value))
                    || (string.IsNullOrEmpty(txtKeyword.Value))
                    )
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                // Rejects the "0" placeholder, which passes the emptiness check above.
                if (Convert.ToInt32(ddlCategory.Value) <= 0)
                {
                    Message("Bạn phải chọn Danh mục.");
                    return;
                }
                var news = (List<RelaxStoryDataContract>)_cache["News"];
                var active = chkactive.Checked ? 1 : 0;
                var serialImage = "Images/News/";
                var postedFile = this.fuUpload.PostedFile;
                if (postedFile != null)
                {
                    var strFile = Path.GetFileName(postedFile.FileName ?? string.Empty);
                    // Only a non-empty upload is checked as an image, using its extension; an
                    // empty file name means the current image is kept.
                    if (!string.IsNullOrEmpty(strFile) && !PostConfide.IsImageFile(postedFile, new FileInfo(strFile).Extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                    List<RelaxStoryDataContract> lstory = new List<RelaxStoryDataContract>();
                    if (news == null)
                        return;
                    var story = news.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                    if (story == null)
                        return;
                    var oldImage = story.Image;
                    // A new upload is stored as "Images/News/" plus its file name, so "photo.jpg"
                    // becomes "Images/News/photo.jpg"; without an upload, the story's current path
                    // is reused.
                    if (string.IsNullOrEmpty(strFile))
                    {
                        serialImage = story.Image;
                    }
                    else
                        serialImage += strFile;
                    // Userid, UserBrower, Date, Report and View are copied from the cached story,
                    // so the update keeps them. Tag drops apostrophes and periods and turns spaces
                    // into hyphens, so "Mr. Bean's day" becomes "Mr-Beans-day". IsDefault is
                    // always 0.
                    RelaxStoryDataContract newStory = new RelaxStoryDataContract
                    {
                        Id = _id,
                        Active = active,
                        Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                        Keyword = txtKeyword.Value,
                        Name = txtname.Value,
                        Tag = txtname.Value.Replace("'", "").Replace(".", "").Replace(' ', '-'),
                        Decription = txtdecription.Value,
                        Languagecode = iLanguageCode,
                        Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                        IsDefault = 0,
                        Image = serialImage,
                        CategoryId = Convert.ToInt32(ddlCategory.Value),
                        Userid = story.Userid,
                        UserBrower = story.UserBrower,
                        Date = story.Date,
                        Report = story.Report,
                        View = story.View
                    };
                    lstory.Add(newStory);
                    // Files change only after the database update succeeds: the old image path is
                    // passed to Utilities.DeleteFile, then the upload is saved. When the old and
                    // new paths are the same, the saved file is what remains.
                    if (_storyController.Update(lstory))
                    {
                        if (!string.IsNullOrEmpty(strFile))
                        {
                            Utilities.DeleteFile(Server.MapPath("~/" + oldImage));
                            postedFile.SaveAs(Server.MapPath("~/" + serialImage));
                        }
                        // lstory holds one item, so lstory[0] is that item. A matching cached row
                        // is updated in place, which every request sharing the cache sees at once;
                        // otherwise the new item is appended.
                        foreach (var item in lstory)
                        {
                            var firstOrDefault = news.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                            if (firstOrDefault != null)
                            {
                                firstOrDefault.Name = item.Name;
                                firstOrDefault.Tag = item.Tag;
                                firstOrDefault.Priority = lstory[0].Priority;
                                firstOrDefault.Keyword = item.Keyword;
                                firstOrDefault.Decription = item.Decription;
                                firstOrDefault.Active = lstory[0].Active;
                                firstOrDefault.Image = lstory[0].Image;
                                firstOrDefault.Detail = item.Detail;
                                firstOrDefault.Userid = lstory[0].Userid;
                                firstOrDefault.IsDefault = lstory[0].IsDefault;
                                firstOrDefault.CategoryId = lstory[0].CategoryId;
                                firstOrDefault.View = lstory[0].View;
                                firstOrDefault.Report = item.Report;
                                firstOrDefault.UserBrower = lstory[0].UserBrower;
                            }
                            else
                            {
                                item.Priority = lstory[0].Priority;
                                item.Active = lstory[0].Active;
                                item.Image = lstory[0].Image;
                                item.UserBrower = lstory[0].UserBrower;
                                item.Userid = lstory[0].Userid;
                                item.View = lstory[0].View;
                                item.IsDefault = lstory[0].IsDefault;
                                item.CategoryId = lstory[0].CategoryId;
                                news.Add(item);
                            }
                        }
                        // Setting the same list again restarts its 27-hour expiry.
                        _cache.Set("News", news, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Message("Sửa Thành Công !");
                        // Clears the selection and returns to the list, so a repeated Save cannot
                        // hit the same story.
                        _id = 0;
                        pncontrols.Visible = false;
                        pnviews.Visible = true;
                        LoadData();
                    }
                }
                else
                {
                    Message("Bạn phải chọn ảnh !");
                }
            }
            catch (Exception ex)
            {
                // Any exception during saving, including a parse failure, is shown to the user as
                // an alert.
                Message(ex.Message);
            }



        }

        /// <summary>
        /// Returns to the list view, clears the selected story and rebinds the grid.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _id = 0;
            LoadData();
        }

        /// <summary>
        /// Deletes one story, _id in the given language, and passes the current Session StaffId.
        /// Returns false without calling the controller when the language code or _id is 0 or less.
        /// </summary>
        private bool DeleteLanguage(int iLanguagecode)
        {
            if (iLanguagecode > 0)
            {
                if (_id > 0)
                {
                    return _storyController.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the checked rows on the current grid page in the language selected in
        /// ddlLanguage. Ids come from each row's lblId label. The controller is called even when no
        /// box is checked, with an empty list.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count > 0)
                {
                    int dem = 0;
                    List<long> lId = new List<long>();
                    for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                    {

                        bool cb = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                        if (cb == true)
                        {
                            string id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                            lId.Add(Convert.ToInt32(id));
                        }
                    }
                    // The cache is touched only if the database delete reports success. Each row
                    // is removed by Id plus language, and the shared image goes only when no
                    // language row with that Id remains.
                    if (_storyController.Delete(lId, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                    {
                        var news = (List<RelaxStoryDataContract>)_cache["News"];
                        if (news.Any())
                        {
                            foreach (var id in lId)
                            {
                                var story = news.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                                if (story != null)
                                {
                                    news.Remove(story);
                                    if (!news.Any(p => p.Id == id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));
                                }
                                // dem counts every id processed, including ids with no cached row,
                                // so it equals the number of checked rows whenever the cache holds
                                // stories.
                                dem += 1;
                            }
                        }
                        if (dem != 0)
                        {
                            Message("Có " + dem + "bản ghi được Xóa Thành Công");
                        }
                        else
                        {
                            Message("Không có bản ghi nào được xóa !");
                        }
                        _cache.Set("News", news, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// DataSourceID is cleared so that DataSource can be assigned. Stories are filtered by the
        /// selected language, by UserBrower equal to the chosen staff member's LoginId, and by
        /// CategoryId equal to ddlCategory1, with an empty value read as 0.
        /// </summary>
        public void LoadData()
        {
            grid_PostConfide.DataSourceID = null;
            if (_cache["News"] == null)
            {
                var respone = _storyController.GetStoryDataContract();
                if (respone.Any())
                {
                    CacheItemPolicy policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };

                    _cache.Set("News", respone.ToList(), policy);
                }
            }
            long userId = 0;
            var users = (List<RelaxStaffDataContract>)_cache["Employee"];
            if (users != null)
            {
                var user = users.FirstOrDefault(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue));
                if (user != null)
                    userId = user.LoginId;
            }
            var lStoryDataContracts = (List<RelaxStoryDataContract>)_cache["News"];
            if (lStoryDataContracts != null)
            {
                // The projection drops Detail and other heavy fields. Distinct compares all
                // projected values, and rows are sorted by Id with the highest first.
                var lstory = lStoryDataContracts.Where(p => p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.UserBrower == userId && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue))
                    .Select(c => new
                {
                    c.Active,
                    c.Decription,
                    c.Id,
                    c.Keyword,
                    c.Languagecode,
                    c.Name,
                    c.Priority,
                    c.Tag,
                    c.Image,
                    c.Date,c.UserBrower
                }).Distinct().OrderByDescending(o => o.Id);
                // If "News" is still missing, no DataSource is assigned, so a fresh page instance
                // binds an empty grid.
                grid_PostConfide.DataSource = lstory.ToList();
               
            }
            grid_PostConfide.DataBind();
        }

        private void Message(string str)
        {
            // Response.Write during page events goes out before the rendered markup, so the alert
            // runs ahead of the page content.
            Response.Write("<script>alert('" + str + "');</script>");
        }
    }    
}
