/*
 * Runs an admin page where staff with role 1 or 2 review photos: they filter the list by language,
 * staff member and category, open one photo to approve it (Active set to the actived state) or
 * delete it, or delete several checked rows at once. Photo, staff, menu and category lists are
 * read through the controllers and kept in MemoryCache.Default for 27 hours. Every approve or
 * delete first changes the database through PhotoController and then edits the cached list in
 * place and stores it again, so later requests see the change without a reload. The photo picked
 * from the grid is carried between postbacks as the session-backed pair (_id, iLanguageCode). The
 * grid's Detail command sets that pair; Save, Back and the delete paths clear it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Core.Contract.DataContract;
using www.Controllers;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;

// ReSharper disable once CheckNamespace
namespace www.Admin
{
    public partial class BrowerPhotoAdmin : System.Web.UI.Page
    {
        /// <summary>
        /// Static, but backed by Session, so each user keeps their own value. It keeps the selected
        /// photo's language code between postbacks, and it is reset to 0 after a save or on Back.
        /// </summary>
        static int iLanguageCode
        {
            // A missing session entry converts to 0, which is the same value the page uses for
            // "nothing selected".
            get { return Convert.ToInt32(HttpContext.Current.Session["BrowerPhotoAdmin.iLanguageCode"]); }
            set { HttpContext.Current.Session["BrowerPhotoAdmin.iLanguageCode"] = value; }
        }
        /// <summary>
        /// Kept per user the same way as iLanguageCode. Together the pair (_id, iLanguageCode)
        /// identifies the one photo row that Save, Back and DeleteLanguage act on.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["BrowerPhotoAdmin._id"]); }
            set { HttpContext.Current.Session["BrowerPhotoAdmin._id"] = value; }
        }

        #region[ Singleton Object]

        /// <summary>
        /// MemoryCache.Default is one process-wide instance, so these cached lists are shared by
        /// every user of the application. The "Language" list goes into Page.Cache instead, which
        /// is a separate store.
        /// </summary>
        private readonly System.Runtime.Caching.ObjectCache _cache = System.Runtime.Caching.MemoryCache.Default;
        /// <summary>
        /// A page instance, and so this set of controllers, is created anew for each request.
        /// </summary>
        private readonly LanguageController _languageController = new LanguageController();
        private readonly global::Controllerss.StaffController _staffController = new global::Controllerss.StaffController();
        private readonly global::Controllerss.LoginController _loginController = new global::Controllerss.LoginController();
        private readonly global::Controllerss.MenuMemberController _menuMemberController = new global::Controllerss.MenuMemberController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.CategoryController _categoryController = new global::Controllerss.CategoryController();
        private readonly PhotoController _photoController = new PhotoController();

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing role converts to 0 and is refused. Response.Redirect with a single
            // argument ends the response, so nothing later in Page_Load runs for a refused role.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // All Language

            #region Language

            if (Cache["Language"] == null)
            {
                var lrelaxLanguageDataContracts = _languageController.GetLanguageDataContracts();
                // DateTime.MaxValue means no absolute expiry, so the entry lives until it goes 30
                // days unread. An empty result is not cached, so it is queried again on the next
                // request.
                if (lrelaxLanguageDataContracts.Any()) Cache.Insert("Language", lrelaxLanguageDataContracts.ToList(), null, DateTime.MaxValue,  TimeSpan.FromDays(30));
            }
            #endregion
            #region Staff
            // The staff list is what lets the page translate between a staff Id (the ddlStaff
            // values) and a LoginId (the photo's UserBrower and the grid's lblUserId).
            if (_cache["Employee"] == null)
            {
                var relaxStaffDataContracts = _staffController.GetStaffDataContracts();
                if (relaxStaffDataContracts.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Employee", relaxStaffDataContracts.ToList(), policy);
                }
            }
            if (_cache["UserClient"] == null)
            {
                var clientLogins = _loginController.GetAllClientUser();
                if (clientLogins.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("UserClient", clientLogins.ToList(), policy);
                }
            }
            #endregion


            // On a postback the drop-downs and the grid keep their posted state, and only the
            // event handlers reload anything.
            if (IsPostBack) return;
            #region[ Init Data for Grid 1 PostConfide]
            var lrelaxLanguageDataContractsCache = (List<RelaxLanguageDataContract>)Cache["Language"];
            if (lrelaxLanguageDataContractsCache != null)
            {
                // Only languages whose Type is 1 are offered in the language filter.
                var collection = lrelaxLanguageDataContractsCache.Where(l => l.Type == 1);
                Addlist(collection);
            }
            #endregion
            // LoadStaff has to run before LoadData because LoadData reads ddlStaff. On first load
            // every filter is at its "0" placeholder and ddlCategory1 is still empty, so the grid
            // shows photos with language 0, UserBrower 0 and category 0.
            LoadStaff();
            LoadData();
        }

        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the grid from the current language, staff and category selections.
            LoadData();
        }
        protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the staff member rebuilds only the category list. The grid keeps its rows
            // until another reload.
            LoadCategory();
        }
        protected void lbtback_Click(object sender, EventArgs e)
        {
            // Each button handler swallows any exception, so a failure just re-renders the page as
            // it was.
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
            catch(Exception)
            {
            }
        }
        protected void lbtdel2_Click(object sender, EventArgs e)
        {
            try
            {
                // The opened photo goes as the grid's delete command takes it: the database row,
                // then its image file and cached entry, and the list is shown again.
                if (!DeleteLanguage(iLanguageCode)) return;
                var lrelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                // The lookup has to happen before Back, because Back sets both _id and
                // iLanguageCode to 0.
                var item = lrelaxPhotoDataContracts == null ? null : lrelaxPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (item != null)
                {
                    Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                    lrelaxPhotoDataContracts.Remove(item);
                    _cache.Set("Photo", lrelaxPhotoDataContracts, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                }
                Back();
                Message("Xóa Thành Công");
            }
            catch(Exception)
            {
            }
        }
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // The grid is bound to a fresh list on each request, so after the page index
                // changes it must be rebound through LoadData.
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
                // The command argument is "id_languagecode". For example, "42_1" gives _id 42 and
                // iLanguageCode 1. An argument without "_" is ignored.
                var parm = e.CommandArgument.ToString().Split('_');
                if (parm.Length <= 1) return;
                _id = Convert.ToInt32(parm[0]);
                iLanguageCode = Convert.ToInt32(parm[1]);
                var lrelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (lrelaxPhotoDataContracts == null) return;
                var item = lrelaxPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                // If the row is no longer cached, nothing happens, although the selection pair has
                // already been stored in the session.
                if (item == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    #region[ Init  Data FormView]

                    // FormView binds to a list, so the single item is wrapped in a one-element
                    // list of projected fields.
                    frmDetail.DataSource = new List<RelaxPhotoDataContract> { item }
                        .Select(c => new
                        {
                            c.Active,
                            c.CategoryId,
                            c.CategoryName,
                            c.Date,
                            c.Detail,
                            c.Id,
                            c.Image,
                            c.IsDefault,
                            c.Languagecode,
                            c.Name,
                            c.Priority,
                            c.Report,
                            c.Tag,
                            c.Type,
                            c.UserBrower,
                            c.UserName,
                            c.Userid
                        })
                        .ToList();
                    frmDetail.DataBind();
                    // Shows the detail panel and hides the list panel. Back and Save reverse this.
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                    #endregion
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The database row is removed first, then, once it is, the image file and the
                    // cached entry, and the grid is rebuilt from the cache.
                    if (!DeleteLanguage(iLanguageCode)) return;
                    Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                    lrelaxPhotoDataContracts.Remove(item);
                    // Written back with the same 27-hour absolute expiration LoadData gives it.
                    _cache.Set("Photo", lrelaxPhotoDataContracts, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    // Only _id is cleared here; iLanguageCode keeps the deleted row's code until
                    // Back or Save resets it.
                    _id = 0;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Function <grid_PostConfide_RowDataBound>
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param>
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Fills in the staff name for each data row by looking up the row's login id. When
                // no staff member matches, the label keeps its bound text.
                var userId = ((Label)e.Row.FindControl("lblUserId")).Text;

                if (!String.IsNullOrEmpty(userId))
                {
                    var lblStaffName = (Label)e.Row.FindControl("lblUserName");
                    var relaxStaffDataContracts = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
                    if (relaxStaffDataContracts != null)
                    {
                        var item = relaxStaffDataContracts.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                        if (item != null)
                        {
                            lblStaffName.Text = item.UserName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function <lbtsave_Click>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
        private void LoadStaffMenu()
        {
            // Fills the three caches LoadCategory needs, each only if it is absent. The staff-menu
            // and menu lists are cached only when non-empty, but the category list is cached even
            // when empty.
            if (_cache["StaffMenu"] == null)
            {
                var lrelaxMenuMemberDataContracts = _menuMemberController.GetMenuMemberDataContracts();
                if (lrelaxMenuMemberDataContracts.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("StaffMenu", lrelaxMenuMemberDataContracts.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var relaxMenuDataContracts = _menuController.GetMenuDataContracts();
                if (relaxMenuDataContracts.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Menu", relaxMenuDataContracts.ToList(), policy);
                }
            }
            if (_cache["Category"] == null)
            {
                var relaxCategoryDataContracts = _categoryController.GetCategoryDataContracts();
              
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Category", relaxCategoryDataContracts.ToList(), policy);
                
            }
        }
        private void LoadCategory()
        {
            LoadStaffMenu();
            var lrelaxMenuMemberDataContracts = (List<global::Core.Contract.DataContract.RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var relaxMenuDataContractsCache = (List<global::Core.Contract.DataContract.RelaxMenuDataContract>)_cache["Menu"];
            var relaxCategoryDataContractsCache = (List<global::Core.Contract.DataContract.RelaxCategoryDataContract>)_cache["Category"];
            var staff = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
            ddlCategory1.Items.Clear();
            // If any of the lists is missing, the category list is left empty.
            if (relaxMenuDataContractsCache == null) return;
            if (lrelaxMenuMemberDataContracts == null) return;
            if (relaxCategoryDataContractsCache == null) return;
            if (staff == null) return;
            // The ddlStaff value is a staff Id and is translated to that member's LoginId. With
            // the placeholder or an unknown Id, loginId is 0 and only menu-member rows with
            // MemberId 0 can match.
            var login = staff.FirstOrDefault(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue));
            var loginId = login == null ? 0 : login.LoginId;
            // Keeps active language-1 categories that have an active language-1 menu (joined on
            // category Id = menu CategoryId) and an active menu-member entry for this login
            // (joined on menu Id). A category reached through several menus therefore appears
            // several times.
            var listData = relaxCategoryDataContractsCache.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived).Join(relaxMenuDataContractsCache.Where(p => p.Languagecode == 1  && p.Active == (int)ActiveType.Actived), c => c.Id,
                m => m.CategoryId,
                (c, m) => new
                {
                    c,
                    m
                }).Join(lrelaxMenuMemberDataContracts.Where(p => p.MemberId == loginId && p.Active == (int)ActiveType.Actived), a => a.m.Id, s => s.MenuId, (a, s) => new
                {
                    a.c.Id,
                    a.c.Name,
                    a.c.Type
                }).ToList();
            // Collapses duplicates: when an Id occurs more than once, all its copies are removed
            // and one is appended. For example, Ids [5, 5, 7] become [7, 5], and the second 5 in
            // the copy then finds a single entry and is skipped.
            var listCopy = listData.ToList();
            foreach (var t in listCopy)
            {
                var list = listData.Where(p => p.Id == t.Id).ToList();
                if (list.Count <= 1) continue;
                var item1 = list.FirstOrDefault();
                foreach (var t1 in list)
                {
                    listData.Remove(t1);
                }
                listData.Add(item1);
            }
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            // If any allowed category is of the Html menu type, only those are listed, each
            // followed by "--"-prefixed children. Otherwise every allowed category is listed flat.
            var listparent = listData.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (listparent.Any())
            {
                foreach (var t in listparent)
                {
                    ddlCategory1.Items.Add(new ListItem(t.Name, t.Id.ToString()));
                    // A child is any language-1 category whose Type equals the parent's Id. The
                    // Active state is not checked here.
                    var relaxCategoryDataContracts = relaxCategoryDataContractsCache.Where(p => p.Type == t.Id && p.Languagecode == 1).ToList();
                    if (!relaxCategoryDataContracts.Any()) continue;
                    foreach (RelaxCategoryDataContract c in relaxCategoryDataContracts)
                    {
                        ddlCategory1.Items.Add(new ListItem("--" + c.Name, c.Id.ToString()));
                    }
                }
            }
            else
            {
                foreach (var t in listData)
                    ddlCategory1.Items.Add(new ListItem(t.Name, t.Id.ToString()));
            }
        }
        private void LoadStaff()
        {
            // The placeholder "0" is always added. Staff members are listed by Id, which LoadData
            // and LoadCategory later map to a LoginId.
            var lreRelaxStaffDataContracts = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
       
                ddlStaff.Items.Clear();
                ddlStaff.Items.Add(new ListItem("---Chọn---", "0"));
            if (lreRelaxStaffDataContracts != null)
            {
                foreach (var lStaff in lreRelaxStaffDataContracts)
                {
                    ddlStaff.Items.Add(new ListItem(lStaff.Name, lStaff.Id.ToString()));
                }
            }
        }
        //COntrol
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            // Rebuilds the language drop-down with a "0" placeholder followed by each given
            // language keyed by its Id.
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var objList in lLanguageDataContracts)
            {
                var lst = new ListItem(objList.Name, objList.Id.ToString());
                ddlLanguage.Items.Add(lst);
            }
        }
        private void Save()
        {
            try
            {
                // Approving sends Update a copy of the cached item with Active 1; the cached item,
                // which every request reads, takes the new state only when Update succeeds.
                var lrelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                var values = new List<RelaxPhotoDataContract>();
                if (lrelaxPhotoDataContracts == null) return;
                var item = lrelaxPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (item == null) return;

                var copy = item.Copy();
                copy.Active = (int)ActiveType.Actived;
                values.Add(copy);
                if (_photoController.Update(values))
                {
                    // Gán thong tin
                    item.Active = (int)ActiveType.Actived;
                    // Storing the list again also restarts its 27-hour expiration.
                    _cache.Set("Photo", lrelaxPhotoDataContracts, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Sửa Thành Công !");
                    // After a successful approve, the selection is cleared, the list panel is
                    // shown again and the grid is rebuilt. If Update returns false, the page stays
                    // on the detail view with no message.
                    _id = 0;
                    iLanguageCode = 0;
                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Errors inside Save are reported to the user here, so lbtsave_Click's own catch
                // is rarely reached.
                Message(ex.Message);
            }
        }
        private void Back()
        {
            // Returns to the list view, clears the selection pair and rebuilds the grid.
            pnviews.Visible = true;

            pncontrols.Visible = false;
            _id = 0;
            iLanguageCode = 0;
            LoadData();
        }
        /// <summary>
        /// Nothing is deleted, and false is returned, when the language code is 0 or less, or when
        /// no photo is selected (_id 0). The deleting staff id comes from the session and is 0 when
        /// it is absent.
        /// </summary>
        private bool DeleteLanguage(int iLanguagecode)
        {
            if (iLanguagecode <= 0) return false;
            if (_id >0)
            {
                // The single selected id is deleted for the given language, and the controller's
                // result decides whether the caller goes on to remove the file and cached entry.
                return _photoController.Delete(new List<long>() { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));
            }
            return false;
        }
        private void Delete()
        {
            try
            {
                // Rows holds only the grid's current page, so only checked rows on that page are
                // deleted.
                if (grid_PostConfide.Rows.Count <= 0) return;
                int icount = 0;
                var ids = new List<long>();
                for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    bool isChecked = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (isChecked)
                    {
                        string str_id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                        ids.Add(Convert.ToInt32(str_id));
                    }

                }
                // xoa va load lai du lieu
                if (_photoController.Delete(ids, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var lrelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                    if (lrelaxPhotoDataContracts.Any())
                    {
                         foreach (var id in ids)
                         {
                             var item = lrelaxPhotoDataContracts.FirstOrDefault(
                               p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                    
                            if (item != null)
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                                lrelaxPhotoDataContracts.Remove(item);
                            }
                            // The count goes up for every checked id once the cached list is
                            // non-empty, whether or not a cached entry matched. For example, 3
                            // checked ids with 1 cached match report 3.
                            icount++;
                        }
                    }
                    if (icount != 0)
                    {
                        Message("Có " + icount + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    // The cached list, now without the removed items, is stored again with a fresh
                    // 27-hour expiration before the grid is rebuilt.
                    _cache.Set("Photo", lrelaxPhotoDataContracts, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        public void LoadData()
        {
            // GridView rejects having both DataSourceID and DataSource set, so the ID is cleared
            // before DataSource is assigned.
            grid_PostConfide.DataSourceID = null;
            #region [Photo]
            // Loads photos into the cache only when the entry is absent. An empty result is not
            // cached and is fetched again on the next call.
            if (_cache["Photo"] == null)
            {
                var relaxPhotoDataContracts = _photoController.GetPhotoDataContracts();
                if (relaxPhotoDataContracts.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Photo", relaxPhotoDataContracts.ToList(), policy);
                }
            }
            #endregion
            // If the selected staff member has no login, userId stays 0. Only photos whose
            // UserBrower is 0 then match.
            long userId = 0;
            var users = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
            if (users != null)
            {
                // Same staff Id to LoginId translation as LoadCategory. The grid's UserBrower
                // filter compares against the LoginId.
                var user = users.FirstOrDefault(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue));
                if (user != null) userId = user.LoginId;
            }
            var lrelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
            if (lrelaxPhotoDataContracts != null)
            {
                // Photos are filtered by the selected language, the staff member's login id
                // and the selected category. With the placeholder values, the language and
                // category are both 0.
                var collection =
                    lrelaxPhotoDataContracts.Where(
                        p => p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.UserBrower == userId &&
                        p.CategoryId == Convert.ToInt32((string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue) )).
                        Select(
                        c =>
                        new
                        {
                            c.Active,
                            c.Id,
                            c.Languagecode,
                            c.Name,
                            c.Priority,
                            c.Tag,
                            c.Image,
                            c.Date,
                            c.UserBrower
                        }).Distinct();
                grid_PostConfide.DataSource = collection.ToList();
            }
            // With no cached photos, no new source is assigned and the bind shows no rows from the
            // cache.
            grid_PostConfide.DataBind();
        }
        #region[message]
        private void Message(string str)
        {
            // JavaScriptStringEncode escapes quotes and line breaks, so the message stays inside
            // the alert's string literal. The script is written directly into the response stream,
            // ahead of the page's rendered markup.
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
        #endregion
    }
}
