/*
 * An admin page that lists video records for the staff member, language and category chosen in
 * three drop-downs, and lets the user open one record, flip its Active flag or delete records.
 * Page_Load checks Session["role"], then fills the Language, Employee and Staff cache entries from
 * controllers when they are absent, and on first load fills the drop-downs and calls LoadData.
 * LoadData reads the shared "Video" list and binds a filtered projection to the grid. Save and the
 * delete paths change that same cached list in place once the controller succeeds, then rebind.
 * The picked record's Id and language code are kept in ViewState between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using Controllerss;
using Core.Contract.DataContract;
using ObjectCache = System.Runtime.Caching.ObjectCache;

namespace www.Admin
{
    public class PostVideoAdmin : Page
    {
        protected ScriptManager ScriptManager1;
        protected HtmlGenericControl pnviews;
        protected DropDownList ddlStaff;
        protected DropDownList ddlCategory1;
        protected DropDownList ddlLanguage;
        protected LinkButton lbtdel1;
        protected LinkButton lbtrefresh1;
        protected GridView grid_PostConfide;
        protected LinkButton lbtdel2;
        protected LinkButton lbtrefress2;
        protected HtmlGenericControl pncontrols;
        protected LinkButton lbtsave1;
        protected LinkButton lbtdel3;
        protected LinkButton lbtback1;
        protected FormView frmDetail;
        protected LinkButton lbtsave2;
        protected LinkButton lbtdel4;
        protected LinkButton lbtback2;

        /// <summary>
        /// MemoryCache.Default is process-wide, so every list stored under these keys is shared by
        /// all requests of the application. Only the Language list goes into the ASP.NET page Cache
        /// instead.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LanguageController _languageController = new LanguageController();
        private readonly StaffController _staffController = new StaffController();
        private readonly LoginController _loginController = new LoginController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly VideoController _videoController = new VideoController();
        /// <summary>
        /// The Id of the record picked in the grid, kept across postbacks. A missing ViewState
        /// entry reads as 0, which Save and DeleteLanguage treat as no selection. The setter stores
        /// a boxed long, which matches the getter's unboxing cast.
        /// </summary>
        private long _id
        {
            get { return ViewState["Id"] == null ? 0L : (long)ViewState["Id"]; }
            set { ViewState["Id"] = value; }
        }

        /// <summary>
        /// The language code of the picked record, kept in ViewState like _id, with 0 meaning none.
        /// It is paired with _id to find one entry in the cached video list, because the same Id
        /// can appear once per language.
        /// </summary>
        private int iLanguageCode
        {
            get { return ViewState["LanguageCode"] == null ? 0 : (int)ViewState["LanguageCode"]; }
            set { ViewState["LanguageCode"] = value; }
        }

        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only role values 1 and 2 pass. A missing role converts to 0 and fails the check.
            // Response.Redirect with this overload ends the request, so the loading below does not
            // run for other roles.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            #region Language
            // The language list gets a 30-day sliding expiry and no absolute expiry. An empty
            // result is not cached, so the controller is asked again on the next request.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            #endregion
            #region Staff
            // Employee holds staff records for ddlStaff, and Staff holds login accounts that map a
            // staff Id to a user Id. Each expires 27 hours after it is set.
            if (_cache["Employee"] == null)
            {
                var lStaffDataContracts = _staffController.GetStaffDataContracts();
                if (lStaffDataContracts.Any())
                {
                    var cachepolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Employee", lStaffDataContracts.ToList(), cachepolicy);
                }
            }
            #endregion
            #region User Account
            if (_cache["Staff"] == null)
            {
                var lLoginsDataContracts = _loginController.GetAllUser();
                if (lLoginsDataContracts.Any())
                {
                    var cachepolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Staff", lLoginsDataContracts.ToList(), cachepolicy);
                }
            }
            #endregion
           

            // Drop-down and grid contents persist in view state, so they are built only on the
            // first request. LoadStaff must run before LoadCategory and LoadData, because both
            // read ddlStaff's selection, which starts at the placeholder value 0.
            if (IsPostBack) return;

            var languages = (List<RelaxLanguageDataContract>)Cache["Language"];
            if (languages != null)
            {
                // Only languages with Type 1 are offered in ddlLanguage.
                var lLanguages = languages.Where(l => l.Type == 1);
                Addlist(lLanguages);
            }
            LoadStaff();
            LoadCategory();
            LoadData();
        }

        /// <summary>
        /// Rebinds the grid using the current staff, language and category selections.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Rebuilds the category list for the newly chosen staff member. The grid is not reloaded
        /// here.
        /// </summary>
        protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCategory();
        }

        /// <summary>
        /// Exceptions from Back are swallowed, so on failure the page renders without a message.
        /// </summary>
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

        /// <summary>
        /// Sends the delete for the record held in _id and iLanguageCode only. This path leaves the
        /// cached video list and the grid as they are.
        /// </summary>
        protected void lbtdel2_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteLanguage(iLanguageCode);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The grid is rebound after PageIndex changes because its data source is not kept across
        /// postbacks.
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
                // CommandArgument is read as "Id_LanguageCode". For example, "42_1" sets _id to 42
                // and iLanguageCode to 1, and an argument with no underscore does nothing. Both
                // values are stored before the cache lookup, so they persist even when no cached
                // item matches.
                var lstc = e.CommandArgument.ToString().Split('_');
                if (lstc.Length <= 1) return;
                _id = Convert.ToInt32(lstc[0]);
                iLanguageCode = Convert.ToInt32(lstc[1]);

                var lList = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lList == null) return;
                var item = lList.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (item == null) return;

                if (e.CommandName == "cmd_Detail")
                {
                    // The form is bound to a one-item list projected to the fields it shows. The
                    // detail panel then replaces the list panel.
                    frmDetail.DataSource = (new List<RelaxVideoDataContract> { item }).Select(c => new { c.Active, c.CategoryId, c.CategoryName, c.Code, c.Date, c.Id, c.IsDefault, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.UserBrower, c.UserName, c.Userid }).ToList();
                    frmDetail.DataBind();
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The controller delete uses the _id and iLanguageCode just stored above. Once it
                    // has deleted, the item is removed from the same list instance held in
                    // MemoryCache, so every request sharing the cache sees the removal.
                    if (!DeleteLanguage(iLanguageCode)) return;
                    lList.Remove(item);
                    _cache.Set("Video", lList, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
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

        #endregion

        #region Initialize

        /// <summary>
        /// Fills the StaffMenu, Menu and Category cache entries when they are absent. StaffMenu and
        /// Menu are skipped when the controller returns no rows, but Category is cached even when
        /// it is empty.
        /// </summary>
        private void LoadStaffMenu()
        {
            
            #region StaffMenu
            if (_cache["StaffMenu"] == null)
            {
                var lMenuMemberDataContracts = _menuMemberController.GetMenuMemberDataContracts();
                if (lMenuMemberDataContracts.Any())
                {
                    var cachepolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("StaffMenu", lMenuMemberDataContracts.ToList(), cachepolicy);
                }
            }
            #endregion

            #region Menu
            if (_cache["Menu"] == null)
            {
                var lMenuDataContracts = _menuController.GetMenuDataContracts();
                if (lMenuDataContracts.Any())
                {
                    var cachepolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Menu", lMenuDataContracts.ToList(), cachepolicy);
                }
            }
            #endregion

            #region Category
            if (_cache["Category"] == null)
            {
                var lCategoryDataContracts = _categoryController.GetCategoryDataContracts();
                var cachepolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                };
                _cache.Set("Category", lCategoryDataContracts.ToList(), cachepolicy);

            }
            #endregion
        }

        private void LoadCategory()
        {
            LoadStaffMenu();
            // All four lists come from the shared cache. If the menu, staff-menu or category list
            // is missing, ddlCategory1 keeps its current items.
            var lStaffMenus = ((List<RelaxMenuMemberDataContract>)_cache["StaffMenu"]);
            var lMenuDataContracts = ((List<RelaxMenuDataContract>)_cache["Menu"]);
            var lCategories = ((List<RelaxCategoryDataContract>)_cache["Category"]);
            var lStaffs = ((List<RelaxLoginsDataContract>)_cache["Staff"]);
            if (lMenuDataContracts == null) return;
            if (lStaffMenus == null) return;
            if (lCategories == null) return;
            // ddlStaff holds staff Ids. The login whose StaffId matches gives the user Id, which
            // staff-menu rows hold as MemberId.
            var user = lStaffs.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
            if (user == null) return;
            var userId = user.Id;
            // A category is offered when it is active in language 1, has an active language-1 menu
            // pointing at it, and that menu is assigned to this user by an active staff-menu row.
            // A category reached through several menus yields one row per match.
            var query = (from c in lCategories
                         where c.Languagecode == 1 && c.Active == (int)ActiveType.Actived
                         join m in lMenuDataContracts
                         on c.Id equals m.CategoryId
                         where m.Languagecode == 1 && m.Active == (int)ActiveType.Actived
                         select new
                         {
                             c,
                             m
                         }
                             into a
                             join s in lStaffMenus
                                 on a.m.Id equals s.MenuId
                             where s.MemberId == userId && s.Active == (int)ActiveType.Actived
                             select new
                             {
                                 CategoryId = a.c.Id,
                                 CategoryName = a.c.Name,
                                 CategoryType = a.c.Type
                             }).ToList();
            // For each category with several rows, all of its rows are removed and one is appended
            // at the end, so it is listed once. For example, rows A, B, A become B, A.
            // Anonymous-type equality compares the field values, so Remove finds every copy.
            var query2 = query.ToList();
            foreach (var category in query2)
            {
                var items = query.Where(p => p.CategoryId == category.CategoryId).ToList();
                if (items.Count > 1)
                {
                    var item = items.FirstOrDefault();
                    foreach (var duplicate in items)
                    {
                        query.Remove(duplicate);
                    }
                    query.Add(item);
                }
            }

            ddlCategory1.Items.Clear();
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            // When any matching category has Type equal to MenuType.Html, only those categories
            // are listed. Each is followed by its children, which are language-1 categories whose
            // Type equals the parent's Id, shown with a "--" prefix. Otherwise every matching
            // category is listed flat.
            var lTopCategories = query.Where(p => p.CategoryType == (int)MenuType.Html).ToList();
            if (lTopCategories.Any())
            {
                foreach (var item in lTopCategories)
                {
                    ddlCategory1.Items.Add(new ListItem(item.CategoryName, item.CategoryId.ToString()));
                    var lChildCategories = lCategories.Where(p => p.Type == item.CategoryId && p.Languagecode == 1).ToList();
                    if (lChildCategories.Any())
                    {
                        foreach (var child in lChildCategories)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + child.Name, child.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var item in query)
                {
                    ddlCategory1.Items.Add(new ListItem(item.CategoryName, item.CategoryId.ToString()));
                }
            }
        }

        /// <summary>
        /// Item values are staff Ids from the Employee cache. With no cached list, only the
        /// placeholder with value 0 remains.
        /// </summary>
        private void LoadStaff()
        {
            var lStaffs = ((List<RelaxStaffDataContract>)_cache["Employee"]);
            ddlStaff.Items.Clear();
            ddlStaff.Items.Add(new ListItem("---Chọn---", "0"));

            if (lStaffs != null)
            {
                foreach (var item in lStaffs)
                {
                    ddlStaff.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }

        /// <summary>
        /// Each item's value is the language Id, which LoadData and Delete compare with a video's
        /// Languagecode.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var li = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(li);
            }
        }

        #endregion

        /// <summary>
        /// Acts on the record picked through the grid. With no cached list or no matching item,
        /// nothing is sent and no message appears. After success the selection is cleared and the
        /// list panel is shown again.
        /// </summary>
        private void Save()
        {
            try
            {
                var lList = (List<RelaxVideoDataContract>)_cache["Video"];
                var lListTemp = new List<RelaxVideoDataContract>();
                if (lList == null) return;
                var item = lList.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (item == null) return;
                // This toggles Active between 1 and 0, and any other value becomes 1. Update is sent
                // a copy with the new value; the item inside the cached list takes it only once
                // Update has succeeded.
                var copy = item.Copy();
                copy.Active = item.Active == 1 ? 0 : 1;
                lListTemp.Add(copy);
                if (_videoController.Update(lListTemp))
                {
                    item.Active = lListTemp[0].Active;
                    _cache.Set("Video", lList, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Sửa Thành Công !");
                    _id = 0;
                    iLanguageCode = 0;
                    LoadData();
                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }

        /// <summary>
        /// Clears the selection, so a later Save or DeleteLanguage finds nothing to act on. It then
        /// returns to the list panel and rebinds it.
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
        /// The parameter hides the iLanguageCode property, and callers pass the property's value.
        /// The staff Id from session is sent to the controller along with the delete.
        /// </summary>
        private bool DeleteLanguage(int iLanguageCode)
        {
            // A language code of zero or below, or an _id of 0, means nothing is selected, and no
            // delete is sent; that gives false, as does a delete the controller reports failed.
            if (iLanguageCode <= 0) return false;
            if (_id > 0)
            {
                return _videoController.Delete(new List<long> { _id }, iLanguageCode, Convert.ToInt32(Session["StaffId"]));
            }
            return false;
        }

        /// <summary>
        /// Collects the Ids of checked grid rows and deletes them for the language chosen in
        /// ddlLanguage, not a per-row language. Each Id label's text is parsed as Int32 and widened
        /// to long.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count <= 0) return;
                var count = 0;
                var lst = new List<long>();
                for (var i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var ischeck = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (ischeck)
                    {
                        var strid = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                        lst.Add(Convert.ToInt32(strid));
                    }
                }
                if (_videoController.Delete(lst, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var lList = (List<RelaxVideoDataContract>)_cache["Video"];
                    // count grows once per Id sent, as long as the cached list has entries. For
                    // example, three checked rows give a message reporting 3.
                    if (lList.Any())
                    {
                        foreach (var id in lst)
                        {
                            var itemdelete = lList.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                            if (itemdelete != null) lList.Remove(itemdelete);
                            count = count + 1;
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
                    // The list is changed in place, and reassigning it here also gives the cache
                    // item a new 27-hour expiry.
                    _cache.Set("Video", lList, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the grid from the cached video list, first loading that list from the
        /// controller when it is absent. DataSourceID is cleared so that the DataSource assigned
        /// below is the only source, since a GridView rejects having both set.
        /// </summary>
        public void LoadData()
        {
            grid_PostConfide.DataSourceID = null;
            #region Get Video
            if (_cache["Video"] == null)
            {
                var lVideoDataContracts = _videoController.GetVideoDataContracts();
                if (lVideoDataContracts.Any())
                {
                    var cachepolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Video", lVideoDataContracts.ToList(), cachepolicy);
                }
            }
            #endregion
            // userId stays 0 when no login matches the chosen staff member, so only videos whose
            // Userid is 0 can match.
            var userId = 0L;
            var lUsers = (List<RelaxLoginsDataContract>)_cache["Staff"];
            if (lUsers != null)
            {
                var user = lUsers.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
                if (user != null)
                    userId = user.Id;
            }
            var lVideos = (List<RelaxVideoDataContract>)_cache["Video"];
            if (lVideos != null)
            {
                // Rows must match the user, the chosen language and the chosen category, where an
                // empty category selection counts as 0. The anonymous-type projection lets
                // Distinct compare field values, so identical rows collapse into one.
                var query = lVideos.Where(p => p.Userid == userId && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue)).Select(c => new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Date, c.Userid, c.Code }).Distinct();
                grid_PostConfide.DataSource = query.ToList();

            }
            grid_PostConfide.DataBind();
        }
        private void Message(string str)
        {
            // The text is JavaScript-string encoded before it goes into the alert, so quotes or
            // line breaks in messages such as exception text stay inside the string literal.
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
