/*
 * Runs an admin page for reviewing photos. It lists the photos of a chosen staff member, filtered
 * by language and category, and can show one photo in a detail view, switch its active flag, or
 * delete photos one at a time or in bulk together with their image files. Lookup lists (languages,
 * staff, logins, menus, categories, photos) are fetched only when missing and then kept in
 * Page.Cache or MemoryCache.Default. Handlers edit those shared lists in place and write them back
 * after a controller call reports success. A grid row command stores the selected photo id and
 * language code in Session through _id and iLanguageCode, which Save and DeleteLanguage then read.
 * LoadData depends on the staff, language and category dropdowns, so Page_Load fills them before
 * the first grid bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;
using System.Web.Configuration;
using System.Runtime.Caching;
using Controllerss;
using www.Core.Entity.Data;
namespace www.Admin
{
    public partial class PostPhotoAdmin : System.Web.UI.Page
    {
        /// <summary>
        /// MemoryCache.Default is one store for the whole application domain, so every user and
        /// request reads and edits the same photo, staff and menu lists. Only the "Language" entry
        /// lives in Page.Cache instead.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// Each request builds a new page instance, so these controllers are created again for
        /// every request.
        /// </summary>
        private readonly Controllerss.LanguageController _languageController = new Controllerss.LanguageController();
        private readonly global::Controllerss.StaffController _staffController = new global::Controllerss.StaffController();
        private readonly global::Controllerss.LoginController _loginController = new global::Controllerss.LoginController();
        private readonly global::Controllerss.MenuMemberController _menuMemberController = new global::Controllerss.MenuMemberController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.CategoryController _categoryController = new global::Controllerss.CategoryController();
        private readonly Controllerss.PhotoController _photoController = new Controllerss.PhotoController();
        /// <summary>
        /// Static, but backed by Session, so each user of this page keeps the photo id they
        /// selected (a missing key reads as 0); RowCommand sets it and Save, DeleteLanguage and
        /// Back read or reset it.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["PostPhotoAdmin._id"]); }
            set { HttpContext.Current.Session["PostPhotoAdmin._id"] = value; }
        }
        /// <summary>
        /// Kept per user like _id: the language code paired with _id, until Save or Back sets it
        /// back to 0.
        /// </summary>
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["PostPhotoAdmin.iLanguageCode"]); }
            set { HttpContext.Current.Session["PostPhotoAdmin.iLanguageCode"] = value; }
        }


        #region Events
        /// <summary>
        /// Checks the role, makes sure the shared lookup lists are cached, and on the first request
        /// only fills the dropdowns and grid. Staff comes before category because LoadCategory
        /// reads ddlStaff, and both come before LoadData, which reads all three dropdowns.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only roles 1 and 2 may stay. A missing role converts to 0 and is refused, and
            // Response.Redirect with one argument ends the request, so nothing below runs for
            // other roles.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            
            
            // Languages get a 30-day sliding expiration with no absolute limit. An empty result is
            // not cached, so it is fetched again on the next request.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any()) Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            // Despite the key names, "Employee" holds staff records (read by LoadStaff), and
            // "Staff" holds login records (used to map a staff id to a login id).
            if (_cache["Employee"] == null)
            {
                var staff = _staffController.GetStaffDataContracts();
                if (staff.Any())
                {
                    // All MemoryCache entries on this page use the same 27-hour absolute
                    // expiration.
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Employee", staff.ToList(), policy);
                }
            }
            if (_cache["Staff"] == null)
            {
                var logins = _loginController.GetAllUser();
                if (logins.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Staff", logins.ToList(), policy);
                }
            }
           
            // On postbacks the dropdowns and grid keep their view state, so they are rebuilt only
            // on the first request.
            if (!IsPostBack)
            {
                var lLanguageDataContracts = (List<www.Core.Contract.DataContract.RelaxLanguageDataContract>)Cache["Language"];
                if (lLanguageDataContracts != null)
                {
                    // Only languages with Type 1 are offered. Item values are language Ids, which
                    // LoadData and Delete compare with a photo's Languagecode.
                    var lcontract = lLanguageDataContracts.Where(l => l.Type == 1);
                    Addlist(lcontract);
                }
                LoadStaff();
                LoadCategory();
                LoadData();
            }
        }

  
        /// <summary>
        /// Rebinds the grid with the current staff, language and category selections.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Rebuilds only the category list for the newly chosen staff. The grid is not refiltered
        /// until another event calls LoadData.
        /// </summary>
        protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCategory();
        }
        #endregion


        #region lbutton

        /// <summary>
        /// Like the other button and grid handlers, this one swallows every exception, so a failure
        /// leaves the page as it was with no message.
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

        protected void lbtdel2_Click(object sender, EventArgs e)
        {
            try
            {
                // The opened photo goes as the grid's delete command takes it: the database row,
                // then its image file and cached entry, and the list is shown again.
                if (!DeleteLanguage(iLanguageCode)) return;
                var photos = (List<www.Core.Contract.DataContract.RelaxPhotoDataContract>)_cache["Photo"];
                var photo = photos == null ? null : photos.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (photo != null)
                {
                    Controllers.Utilities.DeleteFile(Server.MapPath("~/" + photo.Image));
                    photos.Remove(photo);
                    _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                }
                // Back clears the selected id and language code and returns to the list before the
                // alert is written.
                Back();
                Message("Xóa Thành Công");
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region grid
        /// <summary>
        /// The grid is bound in code rather than through a data source control, so after changing
        /// the page index it must be bound again.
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

                // The argument is expected as "id_languagecode". For example, "42_1" sets _id to
                // 42 and iLanguageCode to 1, while a value with no underscore returns before any
                // state changes.
                string[] args = e.CommandArgument.ToString().Split('_');
                if (args.Length <= 1) return;
                // The Session pair is stored before the cache lookup, so it stays set even when no
                // cached photo matches.
                _id = Convert.ToInt32(args[0]);
                iLanguageCode = Convert.ToInt32(args[1]);
                var photos = (List<www.Core.Contract.DataContract.RelaxPhotoDataContract>)_cache["Photo"];
                if (photos == null) return;
                var photo = photos.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (photo == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    // The FormView needs an enumerable data source, so the single photo is wrapped
                    // in a one-item list and projected to the fields the template binds.
                    frmDetail.DataSource = new List<www.Core.Contract.DataContract.RelaxPhotoDataContract> {photo}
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
                                                   }).ToList();
                    frmDetail.DataBind();
                    // Switches from the list panel to the detail panel, whose buttons act on the
                    // stored _id and iLanguageCode.
                    pncontrols.Visible = true;
                    pnviews.Visible = false;

                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The database delete comes first; the image file and the cache entry are
                    // removed only once it has deleted the row.
                    if (!DeleteLanguage(iLanguageCode)) return;
                    Controllers.Utilities.DeleteFile(Server.MapPath("~/" + photo.Image));
                    photos.Remove(photo);
                    _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    // Only the id is cleared here. iLanguageCode keeps its value until Back or
                    // Save resets it.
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

        /// <summary>
        /// Makes sure menu assignments, menus and categories are cached. Unlike the other two,
        /// categories are stored even when the list is empty, so an empty result stays cached for
        /// 27 hours.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var staffmenu = _menuMemberController.GetMenuMemberDataContracts();
                if (staffmenu.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", staffmenu.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var menu = _menuController.GetMenuDataContracts();
                if (menu.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", menu.ToList(), policy);
                }
            }
            if (_cache["Category"] == null)
            {
                var category = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", category.ToList(), policy);
            }
        }

        /// <summary>
        /// Fills ddlCategory1 with the categories the selected staff member can reach: category,
        /// then menu pointing at it, then that member's menu assignment.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            ddlCategory1.Items.Clear();
            var lStaffMenuDataContracts =
                (List<global::Core.Contract.DataContract.RelaxMenuMemberDataContract>) _cache["StaffMenu"];
            var lMenuDataContracts = (List<global::Core.Contract.DataContract.RelaxMenuDataContract>) _cache["Menu"];
            var lCategoryDataContracts = (List<global::Core.Contract.DataContract.RelaxCategoryDataContract>) _cache["Category"];
            
            var loginnames = (List<global::Core.Contract.DataContract.RelaxLoginsDataContract>)_cache["Staff"];
            // If any list is missing or the selected staff has no login, the cleared dropdown
            // stays empty with no placeholder. LoadData then reads its empty SelectedValue as
            // category 0.
            if (lMenuDataContracts == null) return;
            if (lStaffMenuDataContracts == null) return;
            if (lCategoryDataContracts == null) return;
            if (loginnames == null) return;
            // The dropdown value is a staff Id. The matching login's Id is the value that
            // MenuMember.MemberId and Photo.Userid are compared with.
            var login = loginnames.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
            if (login == null) return;
            var userId = login.Id;

            // Only active language-1 categories and menus, and the member's active assignments,
            // take part. A category reached through several menus or assignments appears once per
            // match.
            var t = (from c in lCategoryDataContracts.Where(p => p.Languagecode == 1 && p.Active ==(int)ActiveType.Actived)
                     join m in lMenuDataContracts.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived) on c.Id equals m.CategoryId
                     select new { c, m }
                     into x
                     join s in lStaffMenuDataContracts.Where(p => p.MemberId == userId && p.Active==(int)ActiveType.Actived) on x.m.Id equals s.MenuId
                     select new
                     {
                         Id = x.c.Id,
                         Name = x.c.Name,
                         Type = x.c.Type
                     }).ToList();
            // Iterates over a copy, so t can change inside the loop. For each Id seen more than
            // once, every equal entry is removed and one is added back at the end. For example,
            // [A, B, A] becomes [B, A]. Anonymous types compare by value, and entries with one Id
            // come from the same category, so Remove finds them.
            var list2 = t.ToList();
            foreach (var item2 in list2)
            {
                var lists2 = t.Where(p => p.Id == item2.Id).ToList();
                if (lists2.Count > 1)
                {
                    var item3 = lists2.FirstOrDefault();
                    foreach (var item4 in lists2)
                    {
                        t.Remove(item4);
                    }
                    t.Add(item3);
                }
            }
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            // If any reachable category has the Html menu type, only those are listed, each
            // followed by "--" children whose Type equals its Id. Children are drawn from all
            // language-1 categories, whatever their Active value or staff access. Otherwise every
            // reachable category is listed flat.
            var list = t.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (list.Any())
            {
                foreach (var item in list)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    List<global::Core.Contract.DataContract.RelaxCategoryDataContract> lists = lCategoryDataContracts.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (lists.Any())
                    {
                        foreach (var list1 in lists)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + list1.Name, list1.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var add in t)
                {
                    ddlCategory1.Items.Add(new ListItem(add.Name, add.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Lists the placeholder "0" and then each cached staff record by Id. Only the placeholder
        /// appears when "Employee" is not cached.
        /// </summary>
        private void LoadStaff()
        {
            
            var lStaffDataContracts = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
            ddlStaff.Items.Clear();
            ddlStaff.Items.Add(new ListItem("---Chọn---", "0"));
            if (lStaffDataContracts != null)
                foreach (var item in lStaffDataContracts)
                {
                    ddlStaff.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
           
        }

        /// <summary>
        /// Rebuilds the language dropdown from the given languages, after a "0" placeholder.
        /// </summary>
        private void Addlist(IEnumerable<www.Core.Contract.DataContract.RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var n in lLanguageDataContracts)
            {
                var item = new ListItem(n.Name, n.Id.ToString());
                ddlLanguage.Items.Add(item);
            }
        }

        /// <summary>
        /// Switches the opened photo's Active flag: 1 becomes 0, and any other value (for example 0
        /// or 2) becomes 1.
        /// </summary>
        private void Save()
        {
            try
            {
                var photos = (List<www.Core.Contract.DataContract.RelaxPhotoDataContract>)_cache["Photo"];
                var lPhotoDataContracts = new List<www.Core.Contract.DataContract.RelaxPhotoDataContract>();
                // Returns silently when the photo cache has expired or the selected photo is gone,
                // leaving the detail panel open.
                if (photos == null) return;
                var photo = photos.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (photo == null) return;
                // Update is sent a copy with the flag switched; the cached object, which every
                // request reads, takes the new state only once Update has succeeded.
                var copy = photo.Copy();
                copy.Active = photo.Active == 1 ? 0 : 1;
                lPhotoDataContracts.Add(copy);
                if (_photoController.Update(lPhotoDataContracts))
                {
                    photo.Active = lPhotoDataContracts[0].Active;
                    // Written back with the same 27-hour absolute expiration LoadData gives it.
                    _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Sửa Thành Công !");
                    _id = 0;
                    iLanguageCode = 0;
                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                    LoadData();
                }
            }catch (Exception e){
                // Save catches its own exceptions and shows their text, so lbtsave_Click's empty
                // catch does not hide these.
                Message(e.Message);
            }
        }

        /// <summary>
        /// Returns to the list panel and clears the selection, so DeleteLanguage and Save do
        /// nothing until another row is chosen.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _id = 0;
            iLanguageCode = 0;
            LoadData();
        }

        private bool DeleteLanguage(int iLanguagecode)
        {
            // Does nothing, and returns false, until a row command has set a positive id and
            // language code.
            if (iLanguagecode <= 0) return false;
            if (_id <= 0) return false;
            // Session "StaffId" is passed as the acting staff member. A missing value converts to
            // 0.
            return _photoController.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));

        }

        /// <summary>
        /// Bulk delete of the rows whose checkbox is ticked. GridView.Rows holds only the rows of
        /// the current page, so checked rows on other pages are not collected.
        /// </summary>
        private void Delete()
        {
            try
            {
                
                if (grid_PostConfide.Rows.Count <= 0) return;
                int iCheck = 0;
                var ids = new List<long>();
                for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    bool ChkBoxRows = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (ChkBoxRows)
                    {
                        var id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                        ids.Add(Convert.ToInt32(id));
                    }
                }
                 
                // The language comes from ddlLanguage, not from iLanguageCode, so it matches the
                // filter the grid was built with.
                if (_photoController.Delete(ids, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var photos = (List<www.Core.Contract.DataContract.RelaxPhotoDataContract>) _cache["Photo"];
                    // iCheck counts each submitted id whenever the cached list is non-empty,
                    // whether or not a cached photo matched. For example, three checked rows with
                    // one missing from the cache still report 3.
                    if (photos.Any())
                    {
                        foreach (var id in ids)
                        {
                            var photo = photos.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                            if (photo != null)
                            {
                                Controllers.Utilities.DeleteFile(Server.MapPath("~/" + photo.Image));
                                photos.Remove(photo);
                            }
                            iCheck++;
                        }
                    }
                    if (iCheck != 0)
                    {
                        Message("Có " + iCheck + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    // The edited list is written back with a fresh 27-hour expiration.
                    _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the grid from the cached photos: those owned by the selected staff member's
        /// login, in the selected language and category. If no login matches, userId stays 0 and
        /// only photos with Userid 0 are shown.
        /// </summary>
        public  void LoadData()
        {
            if (_cache["Photo"] == null)
            {
                var photos = _photoController.GetPhotoDataContracts();
                if (photos.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Photo", photos.ToList(), policy);
                }
            }
            // GridView throws when both DataSourceID and DataSource are set, so the ID is cleared
            // before a list is assigned.
            grid_PostConfide.DataSourceID = null;
           
            long userId = 0;
            var loginnames = (List<global::Core.Contract.DataContract.RelaxLoginsDataContract>)_cache["Staff"];
            if (loginnames != null)
            {
                var login = loginnames.FirstOrDefault(p => p.StaffId == Convert.ToInt32(ddlStaff.SelectedValue));
                if (login != null) userId = login.Id;
            }
            var photos2 = (List<www.Core.Contract.DataContract.RelaxPhotoDataContract>)_cache["Photo"];
            if (photos2 != null)
            {
                // An empty category selection counts as "0". Distinct on the anonymous projection
                // drops rows that are equal in all nine fields.
                var list = photos2.Where(p => p.Userid == userId && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue)).Select(c => new
                {
                    c.Active,
                    c.Id,
                    c.Languagecode,
                    c.Name,
                    c.Priority,
                    c.Tag,
                    c.Image,
                    c.Date,
                    c.Userid
                }).Distinct();
                grid_PostConfide.DataSource = list.ToList();
            }
            grid_PostConfide.DataBind();
        }

        /// <summary>
        /// Writes an alert script straight into the response, ahead of the page markup.
        /// JavaScriptStringEncode escapes quotes and line breaks, so the text stays inside the
        /// single-quoted string.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }


    }
}
