/*
 * Runs an admin page where the signed-in staff member lists their own stories in a chosen category
 * and adds, edits, toggles, views and deletes them, along with per-language translations. Story
 * rows are read from the process-wide MemoryCache entry "News", which is filled once from
 * StoryController and then patched in place after each successful controller call. The grid
 * therefore reads from the cache, not from storage. A story is a set of rows that share one Id:
 * the row with Languagecode 1 is the main row, and the other rows are translations held in the
 * session list _translations while the story is edited. The grid commands or the insert button
 * must set _id, _insert, _insertNew and _translations before Save, InsertLanguageCode or
 * DeleteLanguage read them. Save sends the main row and its translations in one controller call,
 * stores the uploaded image, builds public links and passes new ones to XMLClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using www.Controllers;
using www.Controllerss;
using Core.Contract.DataContract;
using Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using System.Data;
using System.IO;

namespace www.Admin
{
    public partial class PostConfide : System.Web.UI.Page
    {

        /// <summary>
        /// MemoryCache.Default is shared by every request and user of the process. The lists stored
        /// here are changed in place, so other readers see edits even before an entry is set again.
        /// </summary>
        readonly ObjectCache _cache = MemoryCache.Default;


        /// <summary>
        /// A new controller instance is created for each page instance, because ASP.NET builds a
        /// fresh page object for every request.
        /// </summary>
        readonly LanguageController _languageController = new LanguageController();
        readonly StaffController _staffController = new StaffController();
        readonly StoryController _storyController = new StoryController();

        readonly MenuMemberController _menuMemberController = new MenuMemberController();
        readonly MenuController _menuController = new MenuController();
        readonly CategoryController _categoryController = new CategoryController();
        readonly XMLClass _xmlClass = new XMLClass();
        // Static, but backed by Session, so each user keeps their own edit state; a missing key
        // reads as null, false or 0.
        private static List<RelaxStoryDataContract> _translations
        {
            // Holds the non-main-language rows of the story being edited. Null means no list has
            // been started yet, and callers create it on demand.
            get { return HttpContext.Current.Session["PostConfide._lAdvertiseValue"] as List<RelaxStoryDataContract>; }
            set { HttpContext.Current.Session["PostConfide._lAdvertiseValue"] = value; }
        }
        static bool _insert
        {
            // Only a stored boolean true reads as true. A missing key or any other value reads as
            // false.
            get { var value = HttpContext.Current.Session["PostConfide._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostConfide._insert"] = value; }
        }
        static int _id
        {
            // Convert.ToInt32 turns a missing (null) entry into 0, and the page treats 0 as
            // meaning no saved story is selected.
            get { return Convert.ToInt32(HttpContext.Current.Session["PostConfide._id"]); }
            set { HttpContext.Current.Session["PostConfide._id"] = value; }
        }
        static bool _insertNew
        {
            // When true, adding a language that already exists overwrites that translation instead
            // of being rejected. The translation grid's edit command sets it, and adding a
            // translation clears it.
            get { var value = HttpContext.Current.Session["PostConfide._insertNew"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostConfide._insertNew"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The language list goes into the ASP.NET page Cache, not MemoryCache, with a 30-day
            // sliding expiry and no absolute expiry. An empty result is not cached, so the next
            // request queries again.
            var isHasObject = Cache["Language"];
            if (isHasObject == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            // Staff are cached for 27 hours so RowDataBound can turn user ids into names without
            // querying storage for each row.
            isHasObject = _cache["Employee"];
            if (isHasObject == null)
            {
                var lStaffDataContracts = _staffController.GetStaffDataContracts();
                if (lStaffDataContracts.Any())
                {
                    var cachePolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Employee", lStaffDataContracts.ToList(), cachePolicy);
                }
            }
            // The dropdowns and the grid are filled only on the first request. Postbacks keep
            // their items through view state.
            if (!IsPostBack)
            {

                var lLanguageDataContracts = (List<RelaxLanguageDataContract>)(Cache["Language"]);
                if (lLanguageDataContracts != null)
                {
                    // Language Id 1 is left out because the main fields already hold that
                    // language. Only Type 1 languages are offered for translation.
                    var languages = lLanguageDataContracts.Where(l => l.Id != 1 && l.Type == 1);
                    Addlist(languages);
                }
                // LoadCategory must run before LoadData, because LoadData filters by ddlCategory1.
                // On first load the selected value is the "0" placeholder, so only stories with
                // CategoryId 0 match.
                LoadCategory();
                LoadData();
            }


        }
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the filter category rebinds the grid from the cached list.
            LoadData();

        }
        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            // Shows the edit panel and resets the session state. _insert true sends Save down the
            // add path, and _id 0 makes InsertLanguageCode start a fresh translation list.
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
                // Back clears all session edit state and returns to the list view.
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
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // PageIndex must be set before LoadData rebinds, because every bind pages the
                // freshly filtered list.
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
                // CommandArgument carries the story Id. It is stored in the session before the
                // lookup, so later handlers act on this story.
                _id = Convert.ToInt32(e.CommandArgument);
                var cache = (List<RelaxStoryDataContract>)_cache["News"];
                // If the "News" entry has expired, or the main-language row is missing, the
                // command does nothing.
                if (cache == null) return;
                var story = cache.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                if (story == null) return;
                if (e.CommandName == "cmd_edit")
                {
                    txtname.Value = story.Name;
                    txtdecription.Value = story.Decription;
                    txtKeyword.Value = story.Keyword;
                    txtord.Value = story.Priority.ToString();
                    chkactive.Checked = story.Active == 1;
                    ddlCategory.Value = story.CategoryId.ToString();
                    // Detail is stored HTML-encoded and is decoded here for the editor.
                    txtDetail.Value = HttpUtility.HtmlDecode(story.Detail);

                    // The new list holds the same row objects as the cached list. Editing a
                    // translation through _translations therefore also changes the cached row.
                    var lLanguage = cache.Where(p => p.Id == _id && p.Languagecode != 1).ToList();
                    _translations = lLanguage;
                    // The anonymous projection limits the translation grid to these columns.
                    var translationRows = lLanguage.Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag });
                    grvNgonngu.DataSource = translationRows.ToList();
                    grvNgonngu.DataBind();

                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                    // _insert false sends the next Save down the update path for _id.
                    _insert = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // DeleteLanguage(1) removes the main-language row in storage and in the cache,
                    // and rebinds the translation grid.
                    DeleteLanguage(1);
                    cache.Remove(story);
                    // All language rows of a story share one image. The file is deleted only when
                    // no cached row with this Id is left.
                    if (!cache.Any(p => p.Id == _id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));
                    // Setting the entry again renews its 27-hour expiry.
                    _cache.Set("News", cache, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    _id = 0;
                    _translations = null;
                }

                else if (e.CommandName == "cmd_active")
                {
                    // Flips 1 to 0. Any other value, including 0, becomes 1. Only the main row is
                    // sent to Update.
                    story.Active = story.Active == 1 ? 0 : 1;
                    if (_storyController.Update(new List<RelaxStoryDataContract> { story }))
                    {
                        _cache.Set("News", cache, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Cập nhật Thành Công");
                        _id = 0;
                        _translations = null;
                    }
                }
                else if (e.CommandName == "cmd_Detail")
                {

                    // The single story is wrapped in a list because the detail control binds to a
                    // sequence.
                    frmDetail.DataSource = new List<RelaxStoryDataContract>() { story }.Select(c => new { c.Active, c.CategoryId, c.CategoryName, c.Date, c.Decription, c.Detail, c.Id, c.Image, c.IsDefault, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.UserBrower, c.UserName, c.Userid, c.View }).ToList();
                    frmDetail.DataBind();


                    // Exactly one of pnDetail, pnviews and pncontrols is left visible.
                    pnDetail.Visible = true;
                    pnviews.Visible = false;
                    pncontrols.Visible = false;
                }

            }
            catch (Exception ex)
            { }

        }

        protected void grvNgonngu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // In the translation grid, CommandArgument is the language code. EditLanguage and
                // DeleteLanguage match rows by Languagecode.
                string id = e.CommandArgument.ToString();
                if (e.CommandName == "cmd_edit")
                {
                    EditLanguage(Convert.ToInt32(id));
                    // Marks the next add of this language as an overwrite of the row just loaded
                    // into the inputs.
                    _insertNew = true;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    DeleteLanguage(Convert.ToInt32(id));

                }
            }
            catch (Exception ex)
            { }
        }
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The user id is read from the bound label and matched against LoginId in the
                // cached staff list. If the cache has expired or no staff member matches,
                // lblUserName keeps its markup value.
                var userId = ((Label)e.Row.FindControl("lblUserId")).Text;
                if (!string.IsNullOrEmpty(userId))
                {
                    var lbUserName = (Label)e.Row.FindControl("lblUserName");
                    var lStaffDataContracts = (List<RelaxStaffDataContract>)(_cache["Employee"]);
                    if (lStaffDataContracts != null)
                    {
                        var staffDataContract = lStaffDataContracts.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                        if (staffDataContract != null)
                        {
                            lbUserName.Text = staffDataContract.Name;
                        }
                    }
                }

            }
        }
        protected void lbtsave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save reports its own errors through Message, so this outer handler rarely sees
                // an exception.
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
                // Clears the input fields only. The session edit state and the dropdown selections
                // stay as they are.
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
                // Passing _id lets an already saved story seed its translation list from the
                // cached rows. Storage is not touched until Save.
                var cache = (List<RelaxStoryDataContract>)_cache["News"];
                InsertLanguageCode(cache, _id);
                // The translation inputs and _insertNew are cleared even when InsertLanguageCode
                // rejected the add.
                txtName_Value.Value = txtDecription_Value.Value = txtKeywordValue.Value = txtDetailValue.Value = string.Empty;
                _insertNew = false;
            }
            catch (Exception ex)
            {

            }
        }

        void LoadStaffMenu()
        {
            // One policy object is shared by all three entries, so each expires 27 hours after
            // this call.
            var cachePolicy = new CacheItemPolicy
            {
                AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
            };

            var isHasObject = _cache["StaffMenu"];
            if (isHasObject == null)
            {
                var menuMemberUrlDataContracts = _menuMemberController.GetMenuMemberDataContracts();
                if (menuMemberUrlDataContracts.Any())
                {

                    // StaffMenu and Menu are stored only when non-empty, so an empty result is
                    // queried again on the next call.
                    _cache.Set("StaffMenu", menuMemberUrlDataContracts.ToList(), cachePolicy);
                }
            }

            isHasObject = _cache["Menu"];
            if (isHasObject == null)
            {
                var lMenuDataContracts = _menuController.GetMenuDataContracts();
                if (lMenuDataContracts.Any())
                {
                    _cache.Set("Menu", lMenuDataContracts.ToList(), cachePolicy);
                }
            }

            isHasObject = _cache["Category"];
            if (isHasObject == null)
            {
                var lCategoryDataContracts = _categoryController.GetCategoryDataContracts();
                // Category is stored even when empty, so an empty list stays cached until it
                // expires.
                _cache.Set("Category", lCategoryDataContracts.ToList(), cachePolicy);
            }


        }
        /// <summary>
        /// Builds both category dropdowns, limited to categories the current staff member may use.
        /// A category is allowed when it is active in language 1 and linked through an active
        /// language-1 menu to an active menu-member row for Session["StaffId"].
        /// </summary>
        void LoadCategory()
        {
            LoadStaffMenu();

            var lStaffMenuDataContracts = (List<RelaxMenuMemberDataContract>)(_cache["StaffMenu"]);
            var lMenuDataContracts = (List<RelaxMenuDataContract>)(_cache["Menu"]);
            var lCategoryDataContracts = (List<RelaxCategoryDataContract>)(_cache["Category"]);
            // If any of the three lists is unavailable, the dropdowns are left without items, not
            // even the placeholder.
            if (lMenuDataContracts == null) return;
            if (lStaffMenuDataContracts == null) return;
            if (lCategoryDataContracts == null) return;

            var query = from c in lCategoryDataContracts
                        where c.Languagecode == 1 && c.Active == (int)ActiveType.Actived
                        join m in lMenuDataContracts.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived) on c.Id equals m.CategoryId
                        join s in lStaffMenuDataContracts.Where(p => p.MemberId == Convert.ToInt32(Session["StaffId"]) && p.Active == (int)ActiveType.Actived) on m.Id equals s.MenuId
                        select new { Id = c.Id, Name = c.Name, Type = c.Type };
            var lResult = query.ToList();

            // A category reachable through several menus appears once per menu. The loop keeps one
            // copy. For example, [A, B, A] becomes [B, A] at the first A, and the later A then
            // finds a count of 1 and is left alone.
            var l = lResult.ToList();
            foreach (var item in lResult.ToList())
            {
                var ls = l.Where(p => p.Id == item.Id).ToList();
                if (ls.Count > 1)
                {
                    var obj = ls.FirstOrDefault();
                    foreach (var o in ls)
                    {
                        l.Remove(o);
                    }
                    l.Add(obj);
                }

            }
            // Items are appended, not cleared. Value "0" is the placeholder that LoadData matches
            // against CategoryId and Save rejects.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));
            // If any allowed category has Type MenuType.Html, only those become parents. Each
            // parent is followed by the categories whose Type equals its Id, indented with "--".
            // Otherwise the allowed categories are listed flat.
            var lS = l.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (lS.Any())
            {
                foreach (var item in lS)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    // Child categories come from the full category list, filtered only by language
                    // 1.
                    var lC = lCategoryDataContracts.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (lC.Any())
                    {
                        foreach (var c in lC)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + c.Name, c.Id.ToString()));
                            ddlCategory.Items.Add(new ListItem("--" + c.Name, c.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var item in l)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Rebuilds the translation language dropdown. The "0" placeholder is what
        /// InsertLanguageCode treats as no language chosen.
        /// </summary>
        void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {

                var objItem = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(objItem);
            }
        }
        /// <summary>
        /// Adds or overwrites one translation in the session list _translations and rebinds
        /// grvNgonngu; nothing reaches storage until Save. iD greater than 0 means an already saved
        /// story, whose list is seeded from the cached rows with that Id other than language 1. iD
        /// 0 means a new story with an initially empty list.
        /// </summary>
        void InsertLanguageCode(IEnumerable<RelaxStoryDataContract> lData, int iD = 0)
        {
            if (!string.IsNullOrEmpty(ddlLanguage.Value) && ddlLanguage.Value != "0")
            {

                if (iD > 0)//Insert nhiều ngôn ngữ của 1 tin
                {
                    if (_translations == null)
                    {
                        if (lData != null)
                        {
                            var lResult = lData.Where(p => p.Id == iD && p.Languagecode != 1).ToList();
                            if (!lResult.Any()) lResult = new List<RelaxStoryDataContract>();
                            _translations = lResult;
                        }
                        else _translations = new List<RelaxStoryDataContract>();
                    }


                    // The dropdown value is non-empty and not "0" at this point, so it is parsed
                    // as a language code.
                    var iLanguageCode = Convert.ToInt32(ddlLanguage.Value);
                    var query = (from p in _translations where p.Languagecode == iLanguageCode select p).ToList();
                    if (query.Any()) // thêm nhưng ngôn ngữ dã có => edit
                    {
                        // An existing language is overwritten only after the translation grid's
                        // edit command. Otherwise a duplicate message is shown and the grid is not
                        // rebound.
                        if (_insertNew)
                        {
                            var insert = query.FirstOrDefault();
                            if (insert != null)
                            {
                                insert.Languagecode = iLanguageCode;
                                insert.Name = txtName_Value.Value.Replace("'", "");
                                // The tag is built from the name: quotes and dots are removed and
                                // spaces become hyphens. For example "A. B C" becomes "A-B-C". The
                                // main row's tag also goes through ConvertToUnSign; this one does
                                // not.
                                insert.Tag = txtName_Value.Value.Replace("'", "").Replace(".", "").Replace(' ', '-');
                                insert.Decription = txtDecription_Value.Value;
                                insert.Keyword = txtKeywordValue.Value;
                                // Detail is stored HTML-encoded, and EditLanguage decodes it.
                                insert.Detail = HttpUtility.HtmlEncode(txtDetailValue.Value);
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else//thêm mới
                    {
                        // New translations of a saved story carry its Id. Priority, Image, Active
                        // and the other shared fields are copied from the main row in Save.
                        var insert = new RelaxStoryDataContract
                        {
                            Id = _id,
                            Languagecode = iLanguageCode,
                            Name = txtName_Value.Value.Replace("'", ""),
                            Tag = txtName_Value.Value.Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = txtDecription_Value.Value,
                            Keyword = txtKeywordValue.Value,
                            Detail = HttpUtility.HtmlEncode(txtDetailValue.Value),
                            Report = 0,
                            Like = 0
                        };
                        _translations.Add(insert);
                    }

                }
                else//Insert 1 ngôn ngữ của 1 cái tin
                {
                    if (_translations == null) _translations = new List<RelaxStoryDataContract>();
                    var iLanguageCode = Convert.ToInt32(ddlLanguage.Value);
                    var query = (from p in _translations where p.Languagecode == iLanguageCode select p).ToList();
                    if (query.Any()) // thêm nhưng ngôn ngữ dã có => edit
                    {
                        if (_insertNew)
                        {
                            var insert = query.FirstOrDefault();
                            if (insert != null)
                            {
                                insert.Languagecode = iLanguageCode;
                                insert.Name = txtName_Value.Value.Replace("'", "");
                                insert.Tag = txtName_Value.Value.Replace("'", "").Replace(".", "").Replace(' ', '-');
                                insert.Decription = txtDecription_Value.Value;
                                insert.Keyword = txtKeywordValue.Value;
                                insert.Detail = HttpUtility.HtmlEncode(txtDetailValue.Value);
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else//thêm mới
                    {

                        // No Id is set here, because the story does not exist yet. Save assigns
                        // the Id that Add returns.
                        var insert = new RelaxStoryDataContract
                        {

                            Languagecode = iLanguageCode,
                            Name = txtName_Value.Value.Replace("'", ""),
                            Tag = txtName_Value.Value.Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = txtDecription_Value.Value,
                            Keyword = txtKeywordValue.Value,
                            Detail = HttpUtility.HtmlEncode(txtDetailValue.Value),
                            Report = 0,
                            Like = 0
                        };
                        _translations.Add(insert);
                    }
                }
                // Rebinds after either an add or an overwrite, showing the whole session list.
                grvNgonngu.DataSource = _translations.Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag }).ToList();
                grvNgonngu.DataBind();
            }
            else
            {
                Message("Bạn phải chọn ngôn ngữ.");
            }
        }
        void EditLanguage(int iLanguageCode)
        {
            // Non-positive codes are ignored. The match is by Languagecode within the session
            // list.
            if (iLanguageCode <= 0) return;
            var lResult = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
            if (lResult != null)
            {
                txtName_Value.Value = lResult.Name;
                txtDecription_Value.Value = lResult.Decription;

                txtKeywordValue.Value = lResult.Keyword;
                // Selecting the row's language makes the next add target the same language, which
                // _insertNew then lets overwrite.
                ddlLanguage.Value = lResult.Languagecode.ToString();
                txtDetailValue.Value = HttpUtility.HtmlDecode(lResult.Detail);
            }

        }
        /// <summary>
        /// For a saved story (_id greater than 0), deletes that language's row in storage on behalf
        /// of Session["StaffId"] and removes it from the cache and from the session list. For an
        /// unsaved story, it only drops the session row and deletes the file at its Image path.
        /// Code 1 removes the main row.
        /// </summary>
        void DeleteLanguage(int iLanguageCode)
        {
            if (iLanguageCode <= 0) return;
            if (_id > 0)
            {
                _storyController.Delete(new List<long>() { _id }, iLanguageCode, Convert.ToInt32(Session["StaffId"]));
                var cache = (List<RelaxStoryDataContract>)_cache["News"];
                // RemoveAll removes every cached row with this Id and language, not just the first
                // match.
                if (cache != null) cache.RemoveAll(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (_translations != null)
                {
                    var lResult = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    if (lResult != null)
                    {
                        _translations.Remove(lResult);
                    }
                }
            }
            else
            {
                if (_translations != null)
                {
                    var lResult = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    if (lResult != null)
                    {
                        Utilities.DeleteFile(Server.MapPath("~/" + lResult.Image));
                        _translations.Remove(lResult);
                    }
                }
            }

            // A null list binds as empty, so the translation grid is cleared.
            grvNgonngu.DataSource = _translations == null ? null : _translations.Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag }).ToList();
            grvNgonngu.DataBind();


        }



        /// <summary>
        /// Validates the main fields, prepares the image file name, then either updates story _id
        /// (_insert false) or adds a new story (_insert true). In both cases the main row and the
        /// session translations go in one controller call.
        /// </summary>
        private void Save()
        {
            try
            {
                // All six main inputs must be non-empty, and the category must then parse to a
                // positive id.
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
                var cache = (List<RelaxStoryDataContract>)_cache["News"];


                var active = chkactive.Checked == true ? 1 : 0;
                var path = "Images/News/";
                // When a posted file object exists but its file name is empty, filename stays
                // empty, which means no new image was chosen.
                if (fuUpload.PostedFile != null)
                {
                    string filename = string.Empty;
                    if (!String.IsNullOrEmpty(fuUpload.PostedFile.FileName))
                    {

                        // FileInfo.Extension includes the leading dot, for example ".jpg", and
                        // IsImageFile compares against that form.
                        var ext = new FileInfo(fuUpload.PostedFile.FileName).Extension;
                        if (!IsImageFile(fuUpload.PostedFile, ext))
                        {
                            Message("Bạn phải chọn ảnh !");
                            return;
                        }
                        filename = fuUpload.PostedFile.FileName.Substring(0, fuUpload.PostedFile.FileName.IndexOf(ext, StringComparison.Ordinal));
                        var str = Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" +
                                 DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                        filename = fuUpload.PostedFile.FileName.Replace(filename, str);
                    }
                    if (!_insert)
                    {
                        List<RelaxStoryDataContract> lResult = new List<RelaxStoryDataContract>();
                        // An update needs the cached main row, because its counters, date and old
                        // image are carried over. Without it, Save returns with no message.
                        if (cache == null) return;
                        var store = cache.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                        if (store == null) return;
                        var oldImage = store.Image;

                        // With no new file, the old image path is kept; otherwise the new file
                        // goes under "Images/News/".
                        if (string.IsNullOrEmpty(filename))
                        {
                            path = store.Image;
                        }
                        else
                        {
                            path += filename;
                        }

                        // Date, View, Report, UserBrower and Like come from the cached row, so
                        // editing does not reset them. Userid becomes the current staff member.
                        var obj = new RelaxStoryDataContract()
                        {
                            Id = _id,
                            Active = active,
                            Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                            Keyword = txtKeyword.Value,
                            Name = txtname.Value.Replace("'", ""),
                            Tag = Controllers.Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = txtdecription.Value,
                            Languagecode = 1,
                            Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                            IsDefault = 0,
                            Image = path,
                            CategoryId = Convert.ToInt32(ddlCategory.Value),
                            Userid = Convert.ToInt32(Session["StaffId"]),
                            Date = store.Date,
                            View = store.View,
                            Report = store.Report,
                            UserBrower = store.UserBrower,
                            Like = store.Like
                        };
                        lResult.Add(obj);

                        // Translations follow the main row, so lResult[0] is always the main row,
                        // and the loops below copy shared fields from it.
                        if (_translations != null && _translations.Count > 0)
                        {
                            lResult.AddRange(_translations);
                        }

                        // The old file is deleted and the new one saved only after Update
                        // succeeds, so a failed update leaves the files untouched.
                        if (_storyController.Update(lResult))
                        {
                            if (!string.IsNullOrEmpty(filename))
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + oldImage));
                                fuUpload.PostedFile.SaveAs(Server.MapPath("~/" + path));
                            }
                            string urlLink = string.Empty;
                            var booleanXml = false;
                            // Syncs the cache. Rows already cached get their language text from
                            // the item and the shared fields from the main row. Rows not yet
                            // cached get the shared fields, are appended, and are flagged for the
                            // XML link list.
                            foreach (var item in lResult)
                            {
                                var language = cache.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                                booleanXml = false;
                                if (language != null)
                                {
                                    language.Name = item.Name;
                                    language.Tag = item.Tag;
                                    language.Priority = lResult[0].Priority;
                                    language.Keyword = item.Keyword;
                                    language.Decription = item.Decription;
                                    language.Active = lResult[0].Active;
                                    language.Image = lResult[0].Image;
                                    language.Detail = item.Detail;
                                    language.Userid = lResult[0].Userid;
                                    language.IsDefault = lResult[0].IsDefault;
                                    language.CategoryId = lResult[0].CategoryId;
                                    language.Date = lResult[0].Date;
                                    language.View = lResult[0].View;
                                    language.UserBrower = lResult[0].UserBrower;
                                    language.Report = lResult[0].Report;

                                }
                                else
                                {
                                    item.Priority = lResult[0].Priority;
                                    item.Active = lResult[0].Active;
                                    item.Image = lResult[0].Image;
                                    item.Userid = lResult[0].Userid;
                                    item.IsDefault = lResult[0].IsDefault;
                                    item.CategoryId = lResult[0].CategoryId;
                                    item.Date = lResult[0].Date;
                                    item.View = lResult[0].View;
                                    item.UserBrower = lResult[0].UserBrower;
                                    item.Report = lResult[0].Report;
                                    cache.Add(item);
                                    booleanXml = true;
                                }
                                // The link form depends on which CategoryId group the main row is
                                // in. The language segment is vi-VN for code 1, en-US for code 2
                                // and zh-CN for anything else. When no group matches, urlLink
                                // keeps its previous value, which starts empty.
                                if (lResult[0].CategoryId == 9 || lResult[0].CategoryId == 10)
                                {
                                    urlLink = "http://news-portal.example/Home/NewsDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                if (lResult[0].CategoryId == 11 || lResult[0].CategoryId == 12 || lResult[0].CategoryId == 13 || lResult[0].CategoryId == 14 || lResult[0].CategoryId == 15)
                                {
                                    urlLink = "http://news-portal.example/Home/StoryDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                if (lResult[0].CategoryId == 16 || lResult[0].CategoryId == 17 || lResult[0].CategoryId == 18 || lResult[0].CategoryId == 19)
                                {
                                    urlLink = "http://news-portal.example/Home/AngleSaidDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                // InnerHtml accumulates one div per row, so the label lists every
                                // language's link.
                                lblMessageLink.InnerHtml += "<div>" + urlLink + "</div>";

                                // Only rows newly added to the cache are passed to WriteUrl, with
                                // the current short date and fixed arguments.
                                if (booleanXml)
                                {
                                    _xmlClass.WriteUrl(urlLink, DateTime.Now.ToShortDateString(), "hourly", "1");
                                }

                            }
                            // Setting the entry again renews the 27-hour expiry after the in-place
                            // edits.
                            _cache.Set("News", cache, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            Message("Sửa Thành Công !");
                            // Clears the translation grid and the session state, then returns to
                            // the list view.
                            grvNgonngu.DataSource = null;
                            grvNgonngu.DataBind();
                            LoadData();
                            _id = 0;
                            _translations = null;
                            pncontrols.Visible = false;
                            pnviews.Visible = true;
                        }
                    }
                    else
                    {
                        // A new story must have an image. The update path allows keeping the old
                        // one.
                        if (string.IsNullOrEmpty(filename))
                        {
                            Message("Ảnh không được bỏ trống.");
                            return;
                        }
                        path += filename;
                        var lResult = new List<RelaxStoryDataContract>();
                        // New main rows start with zero counters, the current time as Date, and
                        // the current staff member as Userid.
                        var obj = new RelaxStoryDataContract()
                        {
                            Active = active,
                            Name = txtname.Value.Replace("'", ""),
                            Tag = Controllers.Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = txtdecription.Value,
                            Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                            Keyword = txtKeyword.Value,
                            Languagecode = 1,
                            Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                            IsDefault = 0,
                            View = 0,
                            Image = path,
                            Date = DateTime.Now,
                            CategoryId = Convert.ToInt32(ddlCategory.Value),
                            Userid = Convert.ToInt32(Session["StaffId"]),
                            Report = 0,
                            UserBrower = 0,
                            Like = 0
                        };
                        lResult.Add(obj);

                        if (_translations != null && _translations.Count > 0)
                        {
                            lResult.AddRange(_translations);
                        }
                        // Add returns the new story Id, and a value of 0 or less is treated as
                        // failure. Translations in the same list are sent together.
                        var iD = _storyController.Add(lResult);
                        if (iD > 0)
                        {
                            string urlLink = string.Empty;
                            // Every row gets the shared fields and the new Id. For the main row
                            // these copies are from itself.
                            foreach (var item in lResult)
                            {

                                item.Priority = lResult[0].Priority;
                                item.Active = lResult[0].Active;
                                item.Image = lResult[0].Image;
                                item.Userid = lResult[0].Userid;
                                item.IsDefault = lResult[0].IsDefault;
                                item.CategoryId = lResult[0].CategoryId;
                                item.Id = iD;
                                item.View = lResult[0].View;
                                item.Date = lResult[0].Date;
                                item.UserBrower = lResult[0].UserBrower;
                                item.Report = lResult[0].Report;

                                if (lResult[0].CategoryId == 9 || lResult[0].CategoryId == 10)
                                {
                                    urlLink = "http://news-portal.example/Home/NewsDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                if (lResult[0].CategoryId == 11 || lResult[0].CategoryId == 12 || lResult[0].CategoryId == 13 || lResult[0].CategoryId == 14 || lResult[0].CategoryId == 15)
                                {
                                    urlLink = "http://news-portal.example/Home/StoryDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                if (lResult[0].CategoryId == 16 || lResult[0].CategoryId == 17 || lResult[0].CategoryId == 18 || lResult[0].CategoryId == 19)
                                {
                                    urlLink = "http://news-portal.example/Home/AngleSaidDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                                }
                                lblMessageLink.InnerHtml += "<div>" + urlLink + "</div>";

                                // Unlike the update path, every row of a new story is passed to
                                // WriteUrl.
                                _xmlClass.WriteUrl(urlLink, DateTime.Now.ToShortDateString(), "hourly", "1");
                                pnLink.Visible = true;
                            }
                            // The "News" entry may be missing, because it expired or LoadData
                            // found no stories to cache.
                            if (cache == null) cache = new List<RelaxStoryDataContract>();
                            cache.AddRange(lResult);

                            _cache.Set("News", cache, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            // The upload is saved only after Add succeeded and the cache was
                            // updated.
                            fuUpload.PostedFile.SaveAs(Server.MapPath("~/" + path));
                            grvNgonngu.DataSource = null;
                            grvNgonngu.DataBind();
                            _translations = null;
                            Message("Thêm Thành Công !");
                        }
                    }
                }
                else
                {
                    Message("Bạn phải chọn ảnh !");
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, parsing, the controllers or file I/O is shown to
                // the user as an alert.
                Message(ex.Message);
            }
        }
        /// <summary>
        /// Decodes the upload with System.Drawing, finds the decoder whose FormatID matches the
        /// decoded format, and accepts the file only if that decoder's extension list contains the
        /// given extension, ignoring case. A PNG named "x.jpg" yields entries like "*.PNG", which
        /// become ".PNG" after TrimStart and do not match ".jpg", so it returns false.
        /// </summary>
        internal static bool IsImageFile(HttpPostedFile file, string extension)
        {
            if (string.IsNullOrEmpty(extension)) return false;
            try
            {
                using (var image = System.Drawing.Image.FromStream(file.InputStream))
                {
                    var codec = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders().FirstOrDefault(c => c.FormatID == image.RawFormat.Guid);
                    return codec != null && codec.FilenameExtension.Split(';').Any(p => string.Equals(p.Trim().TrimStart('*'), extension, StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (ArgumentException)
            {
                // Image.FromStream throws ArgumentException for data it cannot decode as an image.
                return false;
            }
            finally
            {
                // The stream is rewound so that a later SaveAs writes the whole file.
                file.InputStream.Position = 0;
            }
        }
        /// <summary>
        /// Resets every session edit field so the next edit or insert starts clean, then rebinds
        /// the list.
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
        /// <summary>
        /// Collects the Ids of checked rows on the current grid page only, deletes their language-1
        /// rows in storage, then removes those rows from the cache. Each image is deleted only when
        /// no row with that Id remains.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count <= 0) return;
                var iTotal = 0;
                var lResult = new List<long>();
                for (var i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var ch = (CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect");
                    var check = ch.Checked;
                    if (!check) continue;
                    var id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                    lResult.Add(Convert.ToInt32(id));
                }
                // With no boxes checked, an empty list is still passed to the controller.
                if (_storyController.Delete(lResult, 1, Convert.ToInt32(Session["StaffId"])))
                {
                    var stories = (List<RelaxStoryDataContract>)(_cache["News"]);
                    if (stories.Any())
                    {
                        foreach (var id in lResult)
                        {
                            var story = stories.FirstOrDefault(p => p.Id == id && p.Languagecode == 1);
                            if (story != null)
                            {
                                stories.Remove(story);
                                if (!stories.Any(p => p.Id == id)) Utilities.DeleteFile(Server.MapPath("~/" + story.Image));

                            }
                            // iTotal counts every selected Id once the cached list is non-empty,
                            // whether or not its main row was found in the cache.
                            iTotal++;
                        }
                    }
                    

                    if (iTotal != 0)
                    {
                        Message("Có " + iTotal + "" + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    _cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fills the "News" entry from storage when it is missing (not when storage returns
        /// nothing), then binds the main-language rows owned by Session["StaffId"] in the selected
        /// filter category. An empty selection counts as 0.
        /// </summary>
        public void LoadData()
        {
            // DataSourceID is cleared so that setting DataSource does not conflict with a declared
            // data source.
            grid_PostConfide.DataSourceID = null;
            var isHasObject = _cache["News"];
            if (isHasObject == null)
            {
                var lNewsDataContracts = _storyController.GetStoryDataContract();
                if (lNewsDataContracts.Any())
                {
                    var cachePolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("News", lNewsDataContracts.ToList(), cachePolicy);
                }
            }
            var stories = (List<RelaxStoryDataContract>)(_cache["News"]);
            if (stories != null)
            {
                // Distinct over the anonymous type compares all projected fields by value, so
                // identical projected rows appear once.
                var lResult = stories.Where(p => p.Languagecode == 1 && p.Userid == Convert.ToInt32(Session["StaffId"]) && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue)).Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Date, c.Userid }).Distinct();
                grid_PostConfide.DataSource = lResult.ToList();
            }

            grid_PostConfide.DataBind();
        }
        /// <summary>
        /// Clears the main and translation text inputs only. The dropdowns, the checkbox's target
        /// state and the session fields are left alone, and callers set those themselves.
        /// </summary>
        private void Donew()
        {
            chkactive.Checked = false;
            txtdecription.Value = "";
            txtname.Value = "";
            txtName_Value.Value = "";
            txtDecription_Value.Value = "";
            txtord.Value = "";
            txtKeyword.Value = "";
            txtKeywordValue.Value = "";
            txtDetail.Value = "";
            txtDetailValue.Value = null;
            txtname.Focus();

        }
        /// <summary>
        /// hàm xử lí thông báo
        /// </summary>
        /// <param name="str"></param>
        private void Message(string str)
        {
            // JavaScriptStringEncode escapes quotes and control characters so the text fits inside
            // the single-quoted script literal. The script is written straight into the response
            // output.
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }


    }
}
