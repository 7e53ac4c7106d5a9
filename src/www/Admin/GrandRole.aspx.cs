/*
 * Admin page for choosing which menus a staff account may use. A staff id from the query string is
 * resolved through a cached user list, and the matching account key is kept in session as StaffId.
 * LoadGrandRole then binds two grids from cached menu and menu-member lists: grvExists shows menus
 * already granted and grvnotmap shows top-level menus still available. The row commands insert,
 * delete or toggle menu-member records through MenuMemberController, patch the cached "StaffMenu"
 * list to match, and rebind. All lists sit in MemoryCache.Default under fixed keys with a 27-hour
 * absolute expiry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class GrandRole : Page
    {
        #region Property
        /// <summary>
        /// MemoryCache.Default is one store for the whole application domain, so the "Staff",
        /// "Menu" and "StaffMenu" lists are shared by every request and every admin, not held per
        /// user.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly LoginController _loginController = new LoginController();
        /// <summary>
        /// Static, but it reads and writes the current request's session, so each user keeps their
        /// own value. Convert.ToInt64 turns a missing session entry (null) into 0, and 0 means no
        /// staff is selected.
        /// </summary>
        private static long StaffId
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["GrandRole.StaffId"]); }
            set { HttpContext.Current.Session["GrandRole.StaffId"] = value; }
        }
        #endregion
        #region Page
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only sessions whose "role" converts to 1 may use the page. Everyone else gets a
                // permission-denied alert and is redirected to Default.aspx.
                if (Convert.ToInt32(Session["role"]) != 1)
                {
                    Message("Bạn không đủ quyền để thực hiện chức năng này.");
                    Response.Redirect("Default.aspx");
                }
                // StaffId is worked out again on every request, postbacks included, so the row
                // commands always act on the staff named in the current query string.
                if (!String.IsNullOrEmpty(Request.QueryString["id"]))
                {
                    var staffId = Convert.ToInt32(Request.QueryString["id"]);
                    // The user list is fetched only when the cache has no "Staff" entry. An empty
                    // result is not cached, so the next request queries again.
                    if (_cache["Staff"] == null)
                    {
                        var users = _loginController.GetAllUser();
                        if (users.Any())
                        {
                            var policy = new CacheItemPolicy
                            {
                                AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                            };
                            _cache.Set("Staff", users.ToList(), policy);
                        }
                    }
                    var lstUser = (List<RelaxLoginsDataContract>) _cache["Staff"];
                    // If nothing was cached, an empty list is used, so the lookup below finds
                    // nothing and StaffId becomes 0.
                    if (lstUser == null) lstUser = new List<RelaxLoginsDataContract>();
                    // The query value is matched against the user's StaffId field, but the session
                    // keeps the user's Id. Id is the value later written to and compared with
                    // MenuMember.MemberId. Example: with query id=12 and a user { StaffId=12,
                    // Id=40 }, StaffId becomes 40.
                    var userEntity = lstUser.FirstOrDefault(p => p.StaffId == staffId);
                    if (userEntity != null) StaffId = userEntity.Id;
                    else StaffId = 0;
                }
                else StaffId = 0;
                // The grids are bound only on the first load. On postbacks they keep their view
                // state, and each command handler rebinds them after it changes data.
                if (!IsPostBack)
                {
                    LoadGrandRole(StaffId);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region Gridview not map
        /// <summary>
        /// Handles the rows of unassigned menus: "Select" expands that row's nested grid, and
        /// "cmd_insert" grants the menu to the current staff.
        /// </summary>
        protected void grvnotmap_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                switch (e.CommandName)
                {
                    case "Select":
                        // CommandArgument carries the row index here, whereas for "cmd_insert" it
                        // carries the menu id.
                        this.grvnotmap.SelectedIndex = int.Parse(e.CommandArgument.ToString());
                        grvnotmap.SelectedRow.CssClass = "forcolor";
                        var gvsub1 = (grvnotmap.SelectedRow.FindControl("grvnotmapSub") as GridView);
                        // Every row's nested grid is hidden first, so at most one submenu list is
                        // open at a time.
                        foreach (GridViewRow item in grvnotmap.Rows)
                        {
                            var gvsub2 = item.FindControl("grvnotmapSub") as GridView;
                            if (gvsub2 != null) gvsub2.Visible = false;
                        }
                        // The selected row's nested grid is shown only when it has rows.
                        if (gvsub1.Rows.Count > 0) gvsub1.Visible = true;
                        break;
                    case "cmd_insert":
                        var menuId = Convert.ToInt32(e.CommandArgument.ToString());
                        // With no staff resolved (StaffId 0), no record is created and the grids
                        // are left as they are.
                        if (StaffId > 0)
                        {
                            var lstmenuMember = new List<RelaxMenuMemberDataContract>();
                            var menuMemberEntity = new RelaxMenuMemberDataContract
                            {
                                MenuId = menuId,
                                MemberId = StaffId,
                                Active = 1
                            };
                            lstmenuMember.Add(menuMemberEntity);
                            // Add is taken to return the new keys in the same order as the list it
                            // was given. Copying them back lets later delete and toggle commands
                            // find this entry in the cache by Id.
                            var ids = _menuMemberController.Add(lstmenuMember);
                            for (int i = 0; i < ids.Count; i++)
                            {
                                lstmenuMember[i].Id = ids[i];
                            }
                            //Khởi tạo
                            var lstmenu = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
                            // If "StaffMenu" was never cached, a new list is started with only the
                            // inserted record. Re-setting the entry also restarts its 27-hour
                            // expiry.
                            if (lstmenu == null) lstmenu = new List<RelaxMenuMemberDataContract>();
                            lstmenu.AddRange(lstmenuMember);
                            _cache.Set("StaffMenu", lstmenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            LoadGrandRole(StaffId);
                        }
                        break;
                }
            }
            catch (Exception)
            {

            }
        }

        protected void grvnotmap_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        #endregion

        #region GridView Exists
        /// <summary>
        /// Handles granted-menu rows: selection highlighting, removing a grant, and switching its
        /// Active flag.
        /// </summary>
        protected void grvExists_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                switch (e.CommandName)
                {
                    case "Select":
                        this.grvExists.SelectedIndex = Convert.ToInt32(e.CommandArgument);
                        grvExists.SelectedRow.CssClass = "forcolor";
                        break;
                    case "cmd_Delete":
                        var menuMemberId = Convert.ToInt32(e.CommandArgument);
                        var lstmenu = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
                        // Both the delete and the toggle commands look up the record by its
                        // MenuMember Id in the cached list. An id not present in the cache does
                        // nothing.
                        var menu = lstmenu.FirstOrDefault(p => p.Id == menuMemberId);
                        if (menu != null)
                        {
                            // The cached entry is removed whatever Delete returns. The submenu
                            // delete below drops it only when Delete reports success.
                            _menuMemberController.Delete(new List<long>() { menu.Id });
                            lstmenu.Remove(menu);
                            _cache.Set("StaffMenu", lstmenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            LoadGrandRole(StaffId);
                        }
                        break;
                    case "cmd_Active":
                        var id = Convert.ToInt32(e.CommandArgument);
                        var staffMenus = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
                        var menuMemberEntity = staffMenus.FirstOrDefault(p => p.Id == id);
                        if (menuMemberEntity != null)
                        {
                            // Active becomes 0 only when it was 1. Any other value, such as 0 or
                            // 2, becomes 1.
                            menuMemberEntity.Active = menuMemberEntity.Active == 1 ? 0 : 1;
                            // The cache is written back and the grid rebound only when Update
                            // reports success.
                            if (_menuMemberController.Update(menuMemberEntity))
                            {
                                _cache.Set("StaffMenu", staffMenus, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                LoadGrandRole(StaffId);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {

            }
        }
        protected void grvExists_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
        #endregion
        #region GridView Sub Exists
        /// <summary>
        /// Removes a grant from the nested grid of granted menus, keeping cache and database in
        /// step only when the delete succeeds.
        /// </summary>
        protected void grvSubExists_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                switch (e.CommandName)
                {
                    case "cmd_DeleteSub":
                        var id = Convert.ToInt32(e.CommandArgument);
                        var lstmenu = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
                        var menu = lstmenu.FirstOrDefault(p => p.Id == id);
                        if (menu != null)
                        {
                            if (_menuMemberController.Delete(new List<long>() { menu.Id }))
                            {
                                lstmenu.Remove(menu);
                                _cache.Set("StaffMenu", lstmenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                LoadGrandRole(StaffId);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Fills "StaffMenu" with every menu-member record, for all staff, only when the key is
        /// absent. Filtering by staff happens in LoadGrandRole.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var menus = _menuMemberController.GetMenuMemberDataContracts();
                if (menus.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("StaffMenu", menus.ToList(), policy);
                }
            }
        }
        /// <summary>
        /// Same pattern as LoadStaffMenu for the full menu list: loads once, and caches nothing
        /// when the controller returns no rows.
        /// </summary>
        private void LoadMenu()
        {
            if (_cache["Menu"] == null)
            {
                var menus = _menuController.GetMenuDataContracts();
                if (menus.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Menu", menus.ToList(), policy);
                }
            }
        }
        /// <summary>
        /// Both cache loaders must run first, because the binding below reads only from the cache.
        /// </summary>
        private void LoadGrandRole(long id = 0)
        {
            LoadStaffMenu();
            LoadMenu();
            var lstmenu = (List<RelaxMenuDataContract>)_cache["Menu"];
            var staffmenu = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            if (staffmenu != null)
            {
                if (lstmenu != null)
                {
                    // Joins language-1, type-2 menus with this staff's member rows on menu Id.
                    // Distinct compares all five projected fields, because anonymous types compare
                    // by value. This list has no Parent filter, so granted child menus are shown
                    // too.
                    var existsmenu = (from menu in lstmenu.Where(m => m.Languagecode == 1 && m.Type == 2)
                                      join staff in staffmenu.Where(p => p.MemberId == id) on menu.Id equals staff.MenuId
                                      select new { staff.Id, staff.MenuId, staff.MemberId, menu.Name, staff.Active }).Distinct().ToList();
                    grvExists.DataSource = existsmenu;
                    grvExists.DataBind();
                    // Offers only top-level (Parent null) language-1, type-2 menus whose Id is not
                    // among the granted MenuIds. Example: top-level menus 5 and 7 with a grant for
                    // 5 put 5 in grvExists and 7 here.
                    var notmap = (from c in lstmenu.Where(
                                      m =>
                                      m.Languagecode == 1 && m.Parent == null &&
                                      m.Type == 2 && 
                                      !existsmenu.Select(s => s.MenuId).Contains(m.Id)
                                      )
                                  select new
                                  {
                                      c.Id,
                                      c.Name,
                                      c.Parent,
                                      c.Link,
                                      c.Tag,
                                      c.Target,
                                      c.Ord,
                                      c.Active,
                                      c.CategoryId,
                                      c.Type
                                  }).Distinct();

                    grvnotmap.DataSource = notmap.ToList();
                    grvnotmap.DataBind();
                }
            }
            else
            {
                // When no member records are cached at all, every qualifying top-level menu is
                // offered and grvExists is not rebound.
                var notmap = (from c in lstmenu.Where(
                                  m =>
                                  m.Languagecode == 1 && m.Parent == null &&
                                  m.Type == 2)
                              select new
                              {
                                  c.Id,
                                  c.Name,
                                  c.Parent,
                                  c.Link,
                                  c.Tag,
                                  c.Target,
                                  c.Ord,
                                  c.Active,
                                  c.CategoryId,
                                  c.Type
                              }).Distinct();

                grvnotmap.DataSource = notmap.ToList();
                grvnotmap.DataBind();
            }
        }
        /// <summary>
        /// Writes an inline script alert straight into the response stream, ahead of the page's
        /// rendered markup.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + str + "');</script>");
        }
        #endregion
    }
}
