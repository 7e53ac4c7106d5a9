/*
 * Runs the admin screen where a staff member lists, adds, edits, toggles and deletes YouTube
 * videos, each stored as one row for language code 1 plus optional rows for other language codes
 * that share its Id. Rows are read from the process-wide MemoryCache entry "Video", and after
 * every successful VideoController call the page edits that same list in place and stores it
 * again, so other requests see the change without a reload. The video being edited lives in
 * Session: `_id`, `_insert`, the pending translation rows in `_translations`, and the `_insertNew`
 * flag. A grid command sets these, the translation grid and `InsertLanguageCode` build up the
 * rows, and `Save` sends the main row plus all rows to the controller in one call. Thumbnails are
 * downloaded into Images/Video whenever a video code is new or changes, and the old file is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using www.Controllerss;
using www.Controllers;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using Controllerss;
using System.Net;
using System.Configuration;
using System.Runtime.Caching;
using Core.Contract.DataContract;

namespace www.Admin
{
    public partial class PostVideo : Page
    {
        /// <summary>
        /// MemoryCache.Default is one store for the whole process, so the lists kept here are
        /// shared by every user, and the page changes their elements in place.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// Each page instance creates its own controllers, so no controller state carries across
        /// requests.
        /// </summary>
        private readonly LanguageController _languageController = new LanguageController();
        private readonly StaffController _staffController = new StaffController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly VideoController _videoController = new VideoController();
        /// <summary>
        /// After a save, each newly created detail URL is passed to this object's WriteUrl.
        /// </summary>
        private readonly XMLClass _xmlClass = new XMLClass();
        /// <summary>
        /// Static, but backed by Session, so each user keeps their own edit state. A missing key
        /// reads as null, false or 0.
        /// </summary>
        private static List<RelaxVideoDataContract> _translations
        {
            // Holds only the rows whose Languagecode is not 1 for the video in the form. Null
            // means nothing has been loaded yet, which is not the same as an empty list;
            // InsertLanguageCode seeds it only when it is null.
            get { return HttpContext.Current.Session["PostVideo._lAdvertiseValue"] as List<RelaxVideoDataContract>; }
            set { HttpContext.Current.Session["PostVideo._lAdvertiseValue"] = value; }
        }
        private static bool _insert
        {
            // Any value that is not a boxed bool, including a missing key, reads as false.
            get { var value = HttpContext.Current.Session["PostVideo._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostVideo._insert"] = value; }
        }
        private static int _id
        {
            // Convert.ToInt32 turns a missing key (null) into 0, and 0 is the value the methods
            // below treat as "no saved video yet".
            get { return Convert.ToInt32(HttpContext.Current.Session["PostVideo._id"]); }
            set { HttpContext.Current.Session["PostVideo._id"] = value; }
        }
        private static bool _insertNew
        {
            // Set only by the translation grid's edit command. While it is true,
            // InsertLanguageCode replaces the row for the chosen language instead of rejecting it
            // as a duplicate. The add button clears it again.
            get { var value = HttpContext.Current.Session["PostVideo._insertNew"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostVideo._insertNew"] = value; }
        }

        /// <summary>
        /// Refills the shared lookups whenever they have expired before any postback event runs, so
        /// event handlers can count on them being present in most cases.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Languages go into the page's ASP.NET Cache with a 30-day sliding expiration, not
            // into the MemoryCache. An empty result is never stored, so the controller is queried
            // again on the next request.
            if (Cache["Language"] == null)
            {
                var lLanguage = _languageController.GetLanguageDataContracts();
                if (lLanguage.Any()) Cache.Insert("Language", lLanguage.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            // Staff are cached for 27 hours from now. grid_PostConfide_RowDataBound reads this
            // entry to turn login ids into names.
            if (_cache["Employee"] == null)
            {
                var lStaff = _staffController.GetStaffDataContracts();
                if (lStaff.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Employee", lStaff.ToList(), policy);
                }
            }

            // Dropdowns are filled only on the first request. On postbacks they keep their items
            // through view state, which is why LoadCategory and Addlist never need to guard
            // against adding items twice.
            if (!IsPostBack)
            {
                var cacheLanguage = (List<RelaxLanguageDataContract>)(Cache["Language"]);
                if (cacheLanguage != null)
                {
                    // Leaves out language Id 1 and keeps only Type 1. The translation dropdown
                    // therefore never offers code 1, which the main form always saves under.
                    var lLanguage = cacheLanguage.Where(l => l.Id != 1 && l.Type == 1);
                    Addlist(lLanguage);
                }
                // LoadCategory must run before LoadData because LoadData filters by ddlCategory1.
                // On the first load that dropdown sits on its "0" placeholder, so the grid shows
                // only rows with CategoryId 0 until a category is picked.
                LoadCategory();
                LoadData();
            }
        }

        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Changing the category filter rebinds the list with videos from the newly selected
            // category.
            LoadData();
        }

        protected void lbtinsert_Click(object sender, EventArgs e)
        {

            // Switches to the empty form in insert mode and clears the Session rows, so
            // translations left over from an earlier edit cannot attach to the new video.
            pnviews.Visible = false;
            pncontrols.Visible = true;
            Donew();
            _insert = true;
            _id = 0;
            _translations = null;
        }

        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                // Back resets every Session field and the panels. Any exception here is caught and
                // ignored, so the user gets no message.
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
                // Deletes the base rows ticked on the current grid page only.
                Delete();
            }
            catch (Exception)
            {

            }
        }

        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // The new page index must be set before LoadData rebinds, or the grid would show
                // the old page.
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
                // CommandArgument carries the video Id. It is stored in Session before the switch,
                // so the delete branch (through DeleteLanguage) and later saves act on this video.
                _id = Convert.ToInt32(e.CommandArgument);
                var cacheVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                // If the cache has expired or the row is gone, the command does nothing and shows
                // no message.
                if (cacheVideo == null) return;
                var vo = cacheVideo.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                if (vo == null) return;
                switch (e.CommandName)
                {
                    case "cmd_edit":
                        txtname.Value = vo.Name;
                        // Rebuilds the watch URL from the stored code. Save then extracts the same
                        // code again, and because the code has not changed it keeps the existing
                        // thumbnail instead of downloading a new one.
                        txtUrl.Value = "https://www.youtube.com/watch?v=" + vo.Code;
                        txtord.Value = vo.Priority.ToString();
                        chkactive.Checked = vo.Active == 1;
                        ddlCategory.Value = vo.CategoryId.ToString();
                        // ToList makes a new list, but its elements are the same objects held in
                        // the cached list. Editing a translation in InsertLanguageCode therefore
                        // changes the cached row before Save runs.
                        var listValue = cacheVideo.Where(p => p.Id == _id && p.Languagecode != 1).ToList();
                        _translations = listValue;
                        // The grid is bound to a projection with only the columns it shows.
                        var lValue = listValue.Select(c => new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Code });
                        grvNgonngu.DataSource = lValue.ToList();
                        grvNgonngu.DataBind();
                        pncontrols.Visible = true;
                        pnviews.Visible = false;
                        // Leaving insert mode makes Save take the update branch for `_id`.
                        _insert = false;
                        break;
                    case "cmd_delete":
                        // Deletes language code 1 for `_id` through DeleteLanguage. If that
                        // returns false, the cache is left as it is. Only the base row is removed
                        // from the cache; rows with other language codes stay.
                        if (!DeleteLanguage(1)) break;
                        cacheVideo.Remove(vo);
                        _cache.Set("Video", cacheVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Xóa Thành Công");
                        // Clears the edit state so a later add or save does not target the deleted
                        // video.
                        _id = 0;
                        _translations = null;
                        break;
                    case "cmd_active":
                        // Update is sent a copy with the flag switched (it throws when it fails), so
                        // the cached object, which every request reads, changes only after it succeeds.
                        var voActive = vo.Copy();
                        // Any value other than 1 counts as inactive, so the toggle writes 1 for it
                        // and 0 when the current value is 1.
                        voActive.Active = vo.Active == 1 ? 0 : 1;
                        _videoController.Update(new List<RelaxVideoDataContract> { voActive });
                        vo.Active = voActive.Active;
                        _cache.Set("Video", cacheVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Cập nhật Thành Công");
                        _id = 0;
                        _translations = null;
                        break;
                    case "cmd_Detail":
                        // The detail view binds a one-element list so that a FormView-style
                        // control can show a single record.
                        frmDetail.DataSource = new List<RelaxVideoDataContract> { vo }.Select(c => new { c.Active, c.CategoryId, c.CategoryName, c.Code, c.Date, c.Id, c.IsDefault, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.UserBrower, c.UserName, c.Userid }).ToList();
                        frmDetail.DataBind();
                        pnDetail.Visible = true;
                        pnviews.Visible = false;
                        pncontrols.Visible = false;
                        break;
                }
            }
            catch (Exception)
            {

            }
        }

        protected void grvNgonngu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // In this grid, CommandArgument is a language code, not a video Id.
                string id = e.CommandArgument.ToString();

                if (e.CommandName == "cmd_edit")
                {
                    EditLanguage(Convert.ToInt32(id));
                    // Marks the next add as a replacement of this language's row instead of a
                    // duplicate.
                    _insertNew = true;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // For a video that is already saved, this deletes the database row right away.
                    // For an unsaved one, it only changes the Session list.
                    DeleteLanguage(Convert.ToInt32(id));
                }
            }
            catch (Exception)
            {

            }
        }

        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // lblUserId must hold numeric text, because it is converted with Convert.ToInt32
                // inside the lookup below.
                var userId = ((Label)(e.Row.FindControl("lblUserId"))).Text;
                if (!string.IsNullOrEmpty(userId))
                {
                    Label lblUserName = ((Label)(e.Row.FindControl("lblUserName")));
                    // If the staff cache has expired, the name label keeps whatever the markup
                    // gave it.
                    var cacheEmployee = (List<RelaxStaffDataContract>)_cache["Employee"];
                    if (cacheEmployee != null)
                    {
                        // Matches on LoginId, not on the staff Id. FirstOrDefault takes the first
                        // staff member with that login.
                        var staff = cacheEmployee.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                        if (staff != null)
                        {
                            lblUserName.Text = staff.Name;
                        }
                    }
                }
            }

        }

        protected void lbtsave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save handles its own exceptions and shows their message, so this catch only
                // covers what happens outside it.
                Save();
            }
            catch (Exception)
            {

            }
        }

        protected void lbtdonew_Click(object sender, EventArgs e)
        {
            try
            {

                // Clears the text inputs only. Session state, dropdowns and insert mode are kept,
                // so the form still targets the same video.
                Donew();
            }
            catch (Exception)
            {

            }
        }

        protected void btnThemValue_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the cached rows so that, when editing a saved video, InsertLanguageCode
                // can seed `_translations` from them if it is still null.
                var lVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                InsertLanguageCode(lVideos, _id);
                // The inputs are cleared and the replace flag is reset even when
                // InsertLanguageCode rejected the input and returned early.
                txtName_Value.Value = txtUrlValue.Value = string.Empty;
                _insertNew = false;
            }
            catch (Exception)
            {

            }
        }

        // ===SERVICES - LOAD DATA SOURCE===//

        private void LoadStaffMenu()
        {
            #region MENU-MEMBER

            // Menu-member and menu lists are cached for 27 hours, and only when they are not
            // empty.
            if (_cache["StaffMenu"] == null)
            {
                var lMenuMember = _menuMemberController.GetMenuMemberDataContracts();
                if (lMenuMember.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", lMenuMember.ToList(), policy);
                }
            }

            #endregion MENU-MEMBER 

            #region MENU

            if (_cache["Menu"] == null)
            {
                var lMenu = _menuController.GetMenuDataContracts();
                if (lMenu.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", lMenu.ToList(), policy);
                }
            }

            #endregion MENU

            #region CATEGORY

            // Unlike the two lists above, categories are cached even when the result is empty, so
            // an empty list stays until it expires.
            if (_cache["Category"] == null)
            {
                var lCate = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", lCate.ToList(), policy);
            }

            #endregion CATEGORY
        }

        /// <summary>
        /// Builds the category choices this staff member may post to. It keeps active code-1
        /// categories that have an active code-1 menu, and only where that menu is assigned,
        /// active, to the Session's StaffId.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var lStaffMenu = (List<RelaxMenuMemberDataContract>)(_cache["StaffMenu"]);
            var lMenu = (List<RelaxMenuDataContract>)(_cache["Menu"]);
            var lCate = (List<RelaxCategoryDataContract>)(_cache["Category"]);
            // If any of the three lookups is missing, both category dropdowns are left empty, and
            // Save will reject the form.
            if (lMenu == null) return;
            if (lStaffMenu == null) return;
            if (lCate == null) return;
            // The same category appears once for every matching menu and menu-member pair, which
            // is why the duplicate pass below is needed.
            var lCategory = (from c in lCate
                             where c.Languagecode == 1L && c.Active == (int)ActiveType.Actived
                             join m in lMenu
                                 on c.Id equals m.CategoryId
                             where m.Languagecode == 1L && m.Active == (int)ActiveType.Actived
                             select new { c, m }).Join(lStaffMenu.Where(p => p.MemberId == Convert.ToInt32(Session["StaffId"]) && p.Active == (int)ActiveType.Actived), a => a.m.Id, s => s.MenuId,
                                    (a, s) => new { cateid = a.c.Id, catename = a.c.Name, type = a.c.Type }).ToList();

            var lDistinctCate = lCategory.ToList();

            #region loc trung
            var list = lDistinctCate.ToList();
            // Iterates over a copy because lCategory is changed inside the loop. For rows A(5),
            // B(5), C(7): at A both rows with id 5 are removed and A is added back, giving C, A.
            // At B only one id-5 row is left, so nothing happens. The first row of each id
            // survives.
            foreach (var item in list)
            {
                var lDistinct = lCategory.Where(p => p.cateid == item.cateid).ToList();
                if (lDistinct.Count <= 1) continue;
                var cate = lDistinct.FirstOrDefault();
                foreach (var c in lDistinct)
                {
                    lCategory.Remove(c);
                }
                lCategory.Add(cate);
            }

            #endregion

            // Both dropdowns start with a "0" placeholder, and Save rejects any category value of
            // 0 or less.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));
            // If any allowed category has a Type equal to MenuType.Html, only those are listed.
            // Each is followed by the code-1 categories whose Type equals its Id, shown with a
            // "--" prefix. The sub-category lookup reads the full category list, without the
            // active and staff filters.
            var lSub = lCategory.Where(p => p.type == (int)MenuType.Html).ToList();
            if (lSub.Any())
            {
                foreach (var item in lSub)
                {
                    ddlCategory1.Items.Add(new ListItem(item.catename, item.cateid.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.catename, item.cateid.ToString()));
                    var lSubCate = lCate.Where(p => p.Type == item.cateid && p.Languagecode == 1L).ToList();
                    if (lSubCate.Any())
                    {
                        foreach (var c in lSubCate)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + c.Name, c.Id.ToString()));
                            ddlCategory.Items.Add(new ListItem("--" + c.Name, c.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                // With no Html-type category, every allowed category is listed flat.
                foreach (var item in lCategory)
                {
                    ddlCategory1.Items.Add(new ListItem(item.catename, item.cateid.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.catename, item.cateid.ToString()));
                }
            }
        }

        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            // Clears the list first, so calling this again replaces the choices instead of adding
            // to them.
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var li = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(li);
            }
        }

        /// <summary>
        /// Adds or replaces one translation row in the Session list after checking the inputs.
        /// Nothing is written to the database here; Save sends the rows later. `iD` greater than 0
        /// means the form is editing a saved video.
        /// </summary>
        private void InsertLanguageCode(IEnumerable<RelaxVideoDataContract> lData, int iD = 0)
        {
            #region check-is-visible

            // The "0" placeholder counts as no language chosen and ends up in the message in the
            // else branch at the bottom.
            if (!string.IsNullOrEmpty(ddlLanguage.Value) && ddlLanguage.Value != "0")
            {
                // The input is rejected here only when name and URL are both empty. An empty URL
                // alone is still stopped by the YouTube check that follows.
                if (string.IsNullOrEmpty(txtName_Value.Value) && string.IsNullOrEmpty(txtUrlValue.Value))
                {
                    Message("Bạn phải nhập đầy đủ các gợi ý trên");
                    return;
                }

                if (!txtUrlValue.Value.Contains("www.youtube.com"))
                {
                    Message("Bạn phải nhập url video của youtue");
                    return;
                }



                var tCode = txtUrlValue.Value.IndexOf('?') > 0 ? txtUrlValue.Value.Substring(txtUrlValue.Value.IndexOf("v=") + 2) : null;
                if (string.IsNullOrEmpty(tCode))
                {
                    Message("Bạn nhập sai địa chỉ url. địa chỉ có dạng:https://www.youtube.com/watch?v=Ztk_oZdsjpc hoặc https://www.youtube.com/watch?v=Ztk_oZdsjpc&spfreload=10 ");
                    return;
                }

                // Cuts at the first '&' after index 0, so "abc&t=9" becomes "abc". A code without
                // '&' is used whole.
                var code = tCode.IndexOf('&') > 0 ? tCode.Substring(0, tCode.IndexOf('&')) : tCode;
                #endregion

                #region insert_db

                if (iD > 0)
                {
                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    // Seeds the Session list from the cached non-code-1 rows of this video only
                    // the first time, so rows already added or edited in this session are not
                    // overwritten.
                    if (_translations == null)
                    {
                        if (lData != null)
                        {
                            var lLanguage = lData.Where(p => p.Id == iD && p.Languagecode != 1L).ToList();
                            if (!lLanguage.Any()) lLanguage = new List<RelaxVideoDataContract>();
                            _translations = lLanguage;
                        }
                        else _translations = new List<RelaxVideoDataContract>();
                    }
                    // At most one row per language is expected. Matches are found by language code
                    // alone.
                    var lLanguageValue = _translations.Where(p => p.Languagecode == languageCode).ToList();
                    if (lLanguageValue.Any())
                    {
                        // A language that already has a row is changed only when the grid's edit
                        // command set `_insertNew`. Otherwise it is rejected as a duplicate.
                        if (_insertNew)
                        {
                            var translation = lLanguageValue.FirstOrDefault();
                            if (translation != null)
                            {
                                var image = "Images/Video/";
                                // A new thumbnail is downloaded only when the video code changed.
                                // The old file is deleted after the download, so a failed download
                                // leaves the old image in place.
                                if (code != translation.Code)
                                {
                                    using (WebClient client = new WebClient())
                                    {
                                        // The file name is built from StaffId, the current date
                                        // and time fields, and Ticks, so two saves by the same
                                        // staff member in the same second still get different
                                        // names.
                                        image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                                        // The VideoThumbUrl app setting is formatted with the
                                        // code, resolved against the current request URL (so a
                                        // relative setting points at this site), and saved under
                                        // the site root.
                                        client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                                        Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                                    }
                                }
                                else
                                {
                                    image = translation.Image;
                                }
                                translation.Languagecode = languageCode;
                                translation.Name = txtName_Value.Value.Replace("'", "");
                                // The Tag is the name passed through Utility.ConvertToUnSign with
                                // apostrophes and dots removed and spaces turned into hyphens. It
                                // becomes the last segment of the detail URL that Save builds.
                                translation.Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-');
                                translation.Code = code;
                                translation.Image = image;
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else
                    {
                        // A brand-new language row always gets its own thumbnail download, even
                        // when its code matches the main video's.
                        var image = "Images/Video/";
                        using (WebClient client = new WebClient())
                        {
                            image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                            client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                        }
                        // Takes the Session `_id`, which matches `iD` here, so Update can pair
                        // this row with the existing video.
                        var translation = new RelaxVideoDataContract
                        {
                            Id = _id,
                            Languagecode = languageCode,
                            Name = txtName_Value.Value.Replace("'", ""),
                            Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Code = code,
                            Report = 0,
                            Image = image,
                            Like = 0
                        };
                        _translations.Add(translation);
                    }
                }
                else
                {
                    // For a video not yet saved, rows carry no Id. Save assigns the Id returned by
                    // Add to every row after the insert.
                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    if (_translations == null) _translations = new List<RelaxVideoDataContract>();
                    var lLanguageValue = _translations.Where(p => p.Languagecode == languageCode).ToList();
                    if (lLanguageValue.Any())
                    {
                        if (_insertNew)
                        {
                            var translation = lLanguageValue.FirstOrDefault();
                            if (translation != null)
                            {
                                var image = "Images/Video/";
                                if (code != translation.Code)
                                {
                                    using (WebClient client = new WebClient())
                                    {
                                        image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                                        client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                                        Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                                    }
                                }
                                else
                                {
                                    image = translation.Image;
                                }
                                translation.Languagecode = languageCode;
                                translation.Name = txtName_Value.Value.Replace("'", "");
                                translation.Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-');
                                translation.Code = code;
                                translation.Image = image;
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else
                    {
                        var image = "Images/Video/";
                        using (WebClient client = new WebClient())
                        {
                            image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                            client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                        }
                        var translation = new RelaxVideoDataContract
                        {
                            Languagecode = languageCode,
                            Name = txtName_Value.Value.Replace("'", ""),
                            Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Code = code,
                            Report = 0,
                            Image = image,
                            Like = 0
                        };
                        _translations.Add(translation);
                    }

                }

                #endregion

                // Rebinds the translation grid with the whole Session list, so the grid always
                // reflects the pending rows.
                grvNgonngu.DataSource = _translations.Select(c => new { c.Active, c.CategoryId, c.CategoryName, c.Code, c.Date, c.Id, c.IsDefault, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.UserBrower, c.UserName, c.Userid, c.View }).ToList();
                grvNgonngu.DataBind();
            }
            else
            {
                Message("Bạn phải chọn ngôn ngữ.");
            }
        }

        private void EditLanguage(int iLanguageCode)
        {
            // Language codes of 0 or less are ignored. A code with no matching Session row leaves
            // the inputs unchanged.
            if (iLanguageCode <= 0) return;
            var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
            if (translation == null) return;
            txtName_Value.Value = translation.Name;
            // Rebuilds the watch URL so that resubmitting an unchanged code keeps the existing
            // thumbnail.
            txtUrlValue.Value = "https://www.youtube.com/watch?v=" + translation.Code;
            ddlLanguage.Value = translation.Languagecode.ToString();
        }

        /// <summary>
        /// Removes one language row for the current video. It returns false for a code of 0 or
        /// less, or when the database delete fails, and true otherwise, even if no Session row
        /// matched. The grid_advertise_RowCommand delete branch depends on this result before
        /// changing the cache.
        /// </summary>
        private bool DeleteLanguage(int iLanguageCode)
        {
            if (iLanguageCode <= 0) return false;
            if (_id > 0)
            {
                // For a saved video the database delete runs first. The Session row and its
                // thumbnail file are removed only after it succeeds.
                if (!_videoController.Delete(new List<long> { _id }, iLanguageCode, Convert.ToInt32(Session["StaffId"]))) return false;
                if (_translations != null)
                {
                    var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    if (translation != null)
                    {
                        Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                        _translations.Remove(translation);
                    }
                }
            }
            else
            {
                // For an unsaved video there is no database row, so only the Session row and its
                // downloaded thumbnail are removed.
                if (_translations != null)
                {
                    var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    if (translation != null)
                    {
                        Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                        _translations.Remove(translation);
                    }
                }
            }

            // Rebinds the translation grid, or binds it empty when no Session list exists.
            grvNgonngu.DataSource = _translations == null ? null : _translations.Select(c => new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Code }).ToList();
            grvNgonngu.DataBind();
            return true;
        }

        //===SERVICESLAYERS==//

        private void Save()
        {
            try
            {
                #region chekctpost-data

                // The category is checked for presence here and for a value above 0 further down.
                if (string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txtord.Value) ||
                    string.IsNullOrEmpty(ddlCategory.Value) || string.IsNullOrEmpty(txtUrl.Value))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }

                int iord;
                // The order box was already checked for emptiness above, so only non-numeric text
                // reaches this message.
                if (!string.IsNullOrEmpty(txtord.Value) && !int.TryParse(txtord.Value, out iord))
                {
                    Message("Thứ tự phải là số.");
                    return;
                }

                if (Convert.ToInt32(ddlCategory.Value) <= 0)
                {
                    Message("Bạn phải chọn Danh mục.");
                    return;
                }

                if (!txtUrl.Value.Contains("www.youtube.com"))
                {
                    Message("Bạn phải nhập url video của youtue.");
                    return;
                }
                var tCode = txtUrl.Value.IndexOf('?') > 0 ? txtUrl.Value.Substring(txtUrl.Value.IndexOf("v=") + 2) : null;
                if (string.IsNullOrEmpty(tCode))
                {
                    Message("Bạn nhập sai địa chỉ url. địa chỉ có dạng:https://www.youtube.com/watch?v=Ztk_oZdsjpc hoặc https://www.youtube.com/watch?v=Ztk_oZdsjpc&spfreload=10 ");
                    return;
                }

                var code = tCode.IndexOf('&') > 0 ? tCode.Substring(0, tCode.IndexOf('&')) : tCode;
                #endregion
                // The same cached list is read and then written back by both branches.
                var cacheVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                var active = chkactive.Checked ? 1 : 0;

                #region sua

                // Update branch for `_id`. It returns without a message if the cache has expired
                // or no longer holds the code-1 row.
                if (!_insert)
                {
                    var lVideos = new List<RelaxVideoDataContract>();
                    if (cacheVideo == null) return;
                    var videoInfo = cacheVideo.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                    if (videoInfo == null) return;

                    var image = "Images/Video/";
                    // Same thumbnail rule as for translations: a new file only when the code
                    // changed, with the old file deleted after the download.
                    if (code != videoInfo.Code)
                    {
                        using (WebClient client = new WebClient())
                        {
                            image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                            client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                            Utilities.DeleteFile(Server.MapPath("~/" + videoInfo.Image));
                        }
                    }
                    else
                    {
                        image = videoInfo.Image;
                    }
                    // Date, Report, UserBrower, View and Like are carried over from the cached
                    // row, while Userid is set to the current staff member.
                    var post = new RelaxVideoDataContract
                    {
                        Id = _id,
                        Active = active,
                        Priority =
                            string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                        Name = txtname.Value.Replace("'", ""),
                        Tag =
                            Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                        Code = code,
                        Languagecode = 1L,
                        IsDefault = 0,
                        CategoryId = Convert.ToInt32(ddlCategory.Value),
                        Userid = Convert.ToInt32(Session["StaffId"]),
                        Date = videoInfo.Date,
                        Report = videoInfo.Report,
                        UserBrower = videoInfo.UserBrower,
                        View = videoInfo.View,
                        Image = image,
                        Like = videoInfo.Like
                    };
                    lVideos.Add(post);
                    // lVideos[0] is always the code-1 row. The loop below copies shared fields
                    // from it onto the translation rows.
                    if (_translations != null && _translations.Count > 0)
                    {
                        lVideos.AddRange(_translations);
                    }
                    if (_videoController.Update(lVideos))
                    {
                        var strUrl = string.Empty;
                        var isAdd = false;
                        // Rows already in the cache are updated in place. Translation rows added
                        // during this edit are not in the cache yet, so they get the shared fields
                        // and are appended.
                        foreach (var item in lVideos)
                        {
                            isAdd = false;
                            var vo = cacheVideo.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                            if (vo != null)
                            {
                                vo.Name = item.Name;
                                vo.Tag = item.Tag;
                                vo.Code = item.Code;
                                // Priority, Active, Userid, IsDefault, CategoryId, View, Date and
                                // UserBrower are shared by all language rows of a video, so they
                                // always come from the code-1 row.
                                vo.Priority = lVideos[0].Priority;
                                vo.Active = lVideos[0].Active;
                                vo.Userid = lVideos[0].Userid;
                                vo.IsDefault = lVideos[0].IsDefault;
                                vo.CategoryId = lVideos[0].CategoryId;
                                vo.View = lVideos[0].View;
                                vo.Date = lVideos[0].Date;
                                vo.UserBrower = lVideos[0].UserBrower;
                                vo.Report = item.Report;
                                vo.Image = item.Image;
                            }
                            else
                            {
                                item.Priority = lVideos[0].Priority;
                                item.Active = lVideos[0].Active;
                                item.Userid = lVideos[0].Userid;
                                item.IsDefault = lVideos[0].IsDefault;
                                item.CategoryId = lVideos[0].CategoryId;
                                item.View = lVideos[0].View;
                                item.Date = lVideos[0].Date;
                                item.UserBrower = lVideos[0].UserBrower;
                                cacheVideo.Add(item);
                                isAdd = true;
                            }
                            // The culture segment comes from the language code: 1 and 2 map to
                            // their own names, and every other code maps to the third.
                            strUrl = "http://videoportal.example/Home/VideoDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.Id + "/" + item.Tag;
                            // The URL is HTML-encoded before being appended, so a tag cannot
                            // inject markup into the label.
                            lblMessageLink.InnerHtml += "<div>" + HttpUtility.HtmlEncode(strUrl) + "</div>";
                            if (isAdd)
                            {
                                // Only rows first added to the cache during this save are passed
                                // to WriteUrl. Rows that already existed are not written again.
                                _xmlClass.WriteUrl(strUrl, DateTime.Now.ToShortDateString(), "hourly", "1");
                            }
                        }
                        // Storing the list again also restarts its 27-hour expiration.
                        _cache.Set("Video", cacheVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Message("Sửa Thành Công !");
                        grvNgonngu.DataSource = null;
                        grvNgonngu.DataBind();
                        LoadData();
                        _id = 0;
                        // Clearing `_id` and the Session rows before returning to the list keeps a
                        // later add from attaching to this video.
                        _translations = null;
                        pncontrols.Visible = false;
                        pnviews.Visible = true;
                    }
                }
                #endregion

                #region them
                else
                {
                    // Insert branch. The thumbnail is downloaded before Add runs, because the row
                    // needs the image path when it is sent.
                    var image = "Images/Video/";
                    using (WebClient client = new WebClient())
                    {
                        image = image + Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                        client.DownloadFile(new Uri(Request.Url, string.Format(ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + image));
                    }
                    var lVideos = new List<RelaxVideoDataContract>();
                    var post = new RelaxVideoDataContract
                    {

                        Active = active,
                        Name = txtname.Value.Replace("'", ""),
                        Tag = Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                        Code = code,
                        Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                        Languagecode = 1L,
                        IsDefault = 0,
                        View = 0,
                        Date = DateTime.Now,
                        CategoryId = Convert.ToInt32(ddlCategory.Value),
                        Userid = Convert.ToInt32(Session["StaffId"]),
                        Report = 0,
                        UserBrower = 0,
                        Image = image,
                        Like = 0
                    };
                    lVideos.Add(post);
                    if (_translations != null && _translations.Count > 0)
                    {
                        lVideos.AddRange(_translations);
                    }
                    // Add returns the new video Id, and any value of 0 or less is treated as
                    // failure, with no message.
                    var lId = _videoController.Add(lVideos);
                    if (lId > 0)
                    {
                        var strUrl = string.Empty;
                        foreach (var item in lVideos)
                        {
                            // Every row, translations included, gets the new Id and the shared
                            // fields from the code-1 row before the rows are added to the cache.
                            item.Priority = lVideos[0].Priority;
                            item.Active = lVideos[0].Active;
                            item.Userid = lVideos[0].Userid;
                            item.IsDefault = lVideos[0].IsDefault;
                            item.CategoryId = lVideos[0].CategoryId;
                            item.Id = lId;
                            item.View = lVideos[0].View;
                            item.Date = lVideos[0].Date;
                            item.UserBrower = lVideos[0].UserBrower;
                            strUrl = "http://videoportal-alt.example/Home/VideoDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.Id + "/" + item.Tag;
                            lblMessageLink.InnerHtml += "<div>" + HttpUtility.HtmlEncode(strUrl) + "</div>";
                            // Every row of a new video is new, so every detail URL is passed to
                            // WriteUrl.
                            _xmlClass.WriteUrl(strUrl, DateTime.Now.ToShortDateString(), "hourly", "1");
                            pnLink.Visible = true;
                        }
                        // If the cache has expired, a new list holding only these rows is created
                        // and stored.
                        if (cacheVideo == null) cacheVideo = new List<RelaxVideoDataContract>();
                        cacheVideo.AddRange(lVideos);
                        _cache.Set("Video", cacheVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        grvNgonngu.DataSource = null;
                        grvNgonngu.DataBind();
                        // The form goes on editing the video just added, so a language added next
                        // joins it.
                        _insert = false;
                        _id = (int)lId;
                        _translations = null;
                        Message("Thêm Thành Công !");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, including a failed thumbnail download or controller call, is
                // shown to the user through Message.
                Message(ex.Message);
            }
        }

        /// <summary>
        /// Returns to the list view and resets all four Session fields, so the next form starts
        /// empty.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            pnDetail.Visible = false;
            _insert = false;
            _id = 0;
            _translations = null;
            _insertNew = false;
            LoadData();

        }
        private void Delete()
        {
            try
            {
                // Only rows on the grid's current page are checked, because grid_PostConfide.Rows
                // holds just the rows that were bound.
                if (grid_PostConfide.Rows.Count <= 0) return;
                var count = 0;
                var ids = new List<long>();
                for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    bool isChecked = ((CheckBox)(grid_PostConfide.Rows[i].FindControl("chkselect"))).Checked;
                    if (isChecked == true)
                    {

                        string sid = ((Label)(grid_PostConfide.Rows[i].FindControl("lblId"))).Text;
                        // lblId must hold numeric text.
                        ids.Add(Convert.ToInt32(sid));
                    }

                }
                // Deletes language code 1 for every ticked Id in one call, with the current
                // StaffId.
                if (_videoController.Delete(ids, 1L, Convert.ToInt32(Session["StaffId"])))
                {
                    var cacheVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                    if (cacheVideo.Any())
                    {
                        foreach (var item in ids)
                        {
                            var vo = cacheVideo.FirstOrDefault(p => p.Id == item && p.Languagecode == 1L);
                            if (vo != null)
                            {
                                // The thumbnail file goes along with the cached row. Rows for
                                // other language codes stay in the cache.
                                Utilities.DeleteFile(Server.MapPath("~/" + vo.Image));
                                cacheVideo.Remove(vo);
                            }
                            // Counts every ticked Id, whether or not it was found in the cache.
                            count++;
                        }
                    }
                    if (count != 0)
                    {
                        Message("Có " + count + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    // Stores the list again, which also restarts its 27-hour expiration.
                    _cache.Set("Video", cacheVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }

            }

            catch
            {
            }
        }
        /// <summary>
        /// Loads the video cache if it is missing, then binds the grid to the code-1 rows owned by
        /// the Session's StaffId in the category selected in ddlCategory1.
        /// </summary>
        public void LoadData()
        {
            // DataSourceID is cleared so the grid can be bound through DataSource.
            grid_PostConfide.DataSourceID = null;
            #region ===SEVICES===

            if (_cache["Video"] == null)
            {
                var lVideoDataContracts = _videoController.GetVideoDataContracts();
                // An empty result is never cached, so the controller is queried again on the next
                // load.
                if (lVideoDataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Video", lVideoDataContracts.ToList(), policy);
                }
            }

            #endregion ===SERVICES===

            #region ===DATASOURCE===

            var lVideo = (List<RelaxVideoDataContract>)_cache["Video"];
            if (lVideo != null)
            {
                // The filter uses `Session["StaffId"]`, so each staff member sees only their own
                // videos. An empty category selection counts as "0".
                var cVideo = (from c in lVideo
                              where c.Languagecode == 1L
                              && c.Userid == Convert.ToInt32(Session["StaffId"])
                              && c.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue)
                              select new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Date, c.Userid, c.Code }).Distinct();

                // If the cache is missing, no new source is set, and DataBind uses whatever source
                // the grid already has.
                grid_PostConfide.DataSource = cVideo.ToList();
            }
            grid_PostConfide.DataBind();
            #endregion ===DATASOURCE===
        }

        private void Donew()
        {

            // Clears the text inputs and the active box. Dropdown selections and Session state
            // stay as they are.
            chkactive.Checked = false;
            txtUrl.Value = "";
            txtname.Value = "";
            txtName_Value.Value = "";
            txtord.Value = "";
            txtUrlValue.Value = "";
            txtname.Focus();
        }

        #region ==MESSAGE==
        //Hiển thị thông báo
        private void Message(string str)
        {
            // HttpUtility.JavaScriptStringEncode escapes quotes and line breaks, so the message
            // stays inside the alert's string literal. Response.Write sends the script ahead of
            // the rendered page.
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
        #endregion
    }
}
