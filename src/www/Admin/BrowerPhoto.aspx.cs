/*
 * A staff review page for pending photos. It loads languages, client users, menus, categories and
 * photos into caches, and lists the photos whose Active value is NoAction in a grid filtered by
 * the language and category dropdowns. A row command stores the chosen photo's id and language in
 * Session. Save then approves that photo through PhotoController.Update and records its link, and
 * the single-row delete removes the database row, the image file and the cached entry. The
 * checkbox delete removes every checked row for the dropdown's language. Each change edits the
 * shared cached photo list in place and then calls LoadData, so the grid reflects it without a
 * fresh database read.
 */
namespace www.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Caching;
    using System.Web;
    using System.Web.UI.WebControls;
    using www.Controllerss;
    using www.Controllers;
    using www.Core.Contract.DataContract;
    using www.Core.Entity.Data;
    using global::Controllerss;
    using global::Core.Contract.DataContract;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public partial class BrowerPhoto : System.Web.UI.Page
    {
        /// <summary>
        /// MemoryCache.Default is one store for the whole process, so the lists kept under "Photo",
        /// "Menu", "StaffMenu", "Category" and "UserClient" are shared by every request, and
        /// in-place edits to them are seen by all users.
        /// </summary>
        readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// New controller instances are created for each page object, which means one set per
        /// request.
        /// </summary>
        readonly LanguageController _languageController = new LanguageController();
        readonly LoginController _loginController = new LoginController();
        readonly MenuMemberController _menuMemberController = new MenuMemberController();
        readonly MenuController _menuController = new MenuController();
        readonly CategoryController _categoryController = new CategoryController();
        readonly PhotoController _photoController = new PhotoController();
        readonly XMLClass _xmlClass = new XMLClass();
        /// <summary>
        /// Static, but backed by Session, so each staff member keeps the row they selected last.
        /// A missing key reads as 0, which Save and the delete command treat as nothing selected.
        /// </summary>
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["BrowerPhoto.iLanguageCode"]); }
            set { HttpContext.Current.Session["BrowerPhoto.iLanguageCode"] = value; }
        }
        /// <summary>
        /// Holds the photo id from the last row command, kept in Session like iLanguageCode. A
        /// missing key converts to 0, and DeleteLanguage treats 0 as no selection.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["BrowerPhoto._id"]); }
            set { HttpContext.Current.Session["BrowerPhoto._id"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Languages go in the page's ASP.NET Cache with a 30-day sliding expiration, while the
            // other lists use MemoryCache with a 27-hour absolute expiration. An empty query
            // stores nothing, so the query is retried on the next load.
            if (Cache["Language"] == null)
            {
                var lIQueryable = _languageController.GetLanguageDataContracts();
                if (lIQueryable.Any()) Cache.Insert("Language", lIQueryable.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            // This client-user list is what grid_PostConfide_RowDataBound reads to turn user ids
            // into names.
            if (_cache["UserClient"] == null)
            {
                var lIQueryable = _loginController.GetAllClientUser();
                if (lIQueryable.Any())
                {
                    var policy = new CacheItemPolicy();
                    policy.AbsoluteExpiration = DateTimeOffset.Now.AddHours(27);
                    _cache.Set("UserClient", lIQueryable.ToList(), policy);
                }
            }


            // The dropdowns are filled and the grid first bound only on the initial request. Later
            // postbacks leave that to the event handlers, so the items are not added twice.
            if (IsPostBack) return;
            var lLanguageDataContracts = (List<RelaxLanguageDataContract>)Cache["Language"];
            if (lLanguageDataContracts != null)
            {
                // Only languages whose Type is 1 are offered in ddlLanguage.
                var lList = lLanguageDataContracts.Where(l => l.Type == 1);
                Addlist(lList);
            }
            LoadCategory();
            // On the first request both dropdowns have their "0" item selected. The grid is
            // therefore filtered by language 0 and category 0 until the user picks values.
            LoadData();

        }

        /// <summary>
        /// Rebinds the grid with whatever the dropdowns now select, starting from the cached photo
        /// list.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Like the other click handlers, this one discards any exception, so a failure leaves the
        /// page as it was and shows no message.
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
        /// PageIndex must be set before LoadData, because DataBind renders whichever page index is
        /// current at that moment.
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
        /// <summary>
        /// CommandArgument has the form "id_language", so "42_2" selects id 42 in language 2. An
        /// argument with no underscore returns early and keeps the previous selection. The id and
        /// language are stored in Session before the cache lookup, so the selection changes even
        /// when no cached photo matches.
        /// </summary>
        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                var strs = e.CommandArgument.ToString().Split('_');
                if (strs.Length <= 1) return;
                _id = Convert.ToInt32(strs[0]);
                iLanguageCode = Convert.ToInt32(strs[1]);

                var lLisPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (lLisPhotoDataContracts == null) return;
                // The match uses both id and language code, because the same id can appear once
                // per language in the cached list.
                var oItem = lLisPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (oItem == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    // FormView binds to a collection, so the single photo is wrapped in a one-item
                    // list and projected to an anonymous object with the fields the detail view
                    // shows.
                    frmDetail.DataSource = new List<RelaxPhotoDataContract>()
                {
                    oItem
                }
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
                    // Switches from the grid panel to the detail panel. Save and Back switch back.
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                }
                else
                    if (e.CommandName == "cmd_delete")
                    {
                        // The database row is deleted first, then, once it is, the image file and
                        // the cached entry. The cache is edited in place, so the grid reloads
                        // without another database read.
                        if (!DeleteLanguage(iLanguageCode)) return;
                        Utilities.DeleteFile(Server.MapPath("~/" + oItem.Image));
                        lLisPhotoDataContracts.Remove(oItem);
                        _cache.Set("Photo", lLisPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Xóa Thành Công");
                        // Only the id is cleared here. iLanguageCode keeps the deleted row's
                        // language until the next row command or Back.
                        _id = 0;
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces each data row's user id with a user name taken from the cached client list. If
        /// the label is empty, the cache is empty or no user matches, the row keeps what was bound.
        /// </summary>
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                string lblID = ((Label)e.Row.FindControl("lblUserId")).Text;
                if (!String.IsNullOrEmpty(lblID))
                {
                    var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];
                    if (users != null)
                    {
                        var user = users.FirstOrDefault(p => p.Id == Convert.ToInt32(lblID));
                        if (user != null)
                        {
                            Label lbluserName = ((Label)e.Row.FindControl("lblUserName"));
                            lbluserName.Text = user.UserName;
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
        /// Fills the three lists LoadCategory needs when they are missing. StaffMenu and Menu are
        /// stored only when the query returns rows. Category is stored even when empty, so an empty
        /// result is not queried again until the entry expires.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var lIQueryable = _menuMemberController.GetMenuMemberDataContracts();
                if (lIQueryable.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", lIQueryable.ToList(), policy);
                }
            }

            if (_cache["Menu"] == null)
            {
                var lIQueryable = _menuController.GetMenuDataContracts();
                if (lIQueryable.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", lIQueryable.ToList(), policy);
                }
            }
            if (_cache["Category"] == null)
            {
                var lIQueryable = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", lIQueryable.ToList(), policy);
            }
        }

        /// <summary>
        /// Builds the category dropdown from what the logged-in staff member can reach. Active
        /// categories in language code 1 are joined to active menus on CategoryId, and then to the
        /// active menu-member rows for Session["StaffId"] on MenuId.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var lLisMenuMemberDataContracts = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var lLisMenuDataContracts = (List<RelaxMenuDataContract>)_cache["Menu"];
            var lLisCategoryDataContracts = (List<RelaxCategoryDataContract>)_cache["Category"];
            // If any of the three lists is unavailable, the dropdown stays empty, without even its
            // "0" item.
            if (lLisMenuDataContracts == null) return;
            if (lLisMenuMemberDataContracts == null) return;
            if (lLisCategoryDataContracts == null) return;

            var lLijs = ((from c in lLisCategoryDataContracts.Where(p => p.Languagecode == 1 && p.Active == ((int)ActiveType.Actived))
                          join m in lLisMenuDataContracts.Where(p => p.Languagecode == 1 && p.Active == ((int)ActiveType.Actived))
                              on c.Id equals m.CategoryId
                          select new { c, m })
                                .Join(
                                    lLisMenuMemberDataContracts.Where(
                                        p => p.MemberId == Convert.ToInt32(Session["StaffId"]) && p.Active == ((int)ActiveType.Actived)),
                                        a => a.m.Id,
                                        s => s.MenuId, (a, s) => new { a.c.Id, a.c.Name, a.c.Type })).ToList();
            // A category reached through several menus appears once per menu. The loop walks a
            // copy because lLijs is changed inside it. Each duplicate group is collapsed to its
            // first entry, which is moved to the end. For example, [A, B, A] becomes [B, A], and
            // when the copy reaches the second A only one remains.
            var lLijs1 = lLijs.ToList();
            foreach (var item in lLijs1)
            {
                var lLis = lLijs.Where(p => p.Id == item.Id).ToList();
                if (lLis.Count > 1)
                {
                    var olLi = lLis.FirstOrDefault();
                    foreach (var i in lLis)
                    {
                        lLijs.Remove(i);
                    }

                    lLijs.Add(olLi);
                }
            }

            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            // If any reachable category has Type MenuType.Html, only those are listed, each
            // followed by the categories whose Type equals its Id, prefixed with "--". Otherwise
            // every reachable category is listed without nesting.
            var oLiss = lLijs.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (oLiss.Any())
            {
                foreach (var item in oLiss)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    var lLisCategoryDataContracts1 = lLisCategoryDataContracts.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (!lLisCategoryDataContracts1.Any()) continue;

                    foreach (var category in lLisCategoryDataContracts1)
                    {
                        ddlCategory1.Items.Add(new ListItem("--" + category.Name, category.Id.ToString()));
                    }
                }
            }
            else
            {
                foreach (var item in lLijs)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Clears and refills the language list with the "0" placeholder first. Item values are
        /// language Ids, which LoadData and Delete compare with Languagecode.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var oItem in lLanguageDataContracts.Select(a => new ListItem(a.Name, a.Id.ToString())))
            {
                ddlLanguage.Items.Add(oItem);
            }
        }

        /// <summary>
        /// Approves the selected photo. It does nothing when the Photo cache is empty or no entry
        /// matches _id and iLanguageCode, for example after Back has reset both to 0.
        /// </summary>
        void Save()
        {
            try
            {
                var lIList = (List<RelaxPhotoDataContract>)_cache["Photo"];
                var lIList1 = new List<RelaxPhotoDataContract>();
                if (lIList == null) return;
                // Update is sent a copy of the first cached entry matching the selected id and
                // language, marked Active = 1 and approved by the login in Session["StaffId"] (as
                // BrowerConfide records it). The cached objects are shared by every request, so
                // they take the change only once Update has succeeded.
                var lGalleryDataContracts =
                    lIList.Where(p => p.Id == _id && p.Languagecode == iLanguageCode).ToList();
                if (!lGalleryDataContracts.Any()) return;
                var oFirst = lGalleryDataContracts.FirstOrDefault();
                var copy = oFirst.Copy();
                copy.Active = (int)ActiveType.Actived;
                copy.UserBrower = Convert.ToInt32(Session["StaffId"]);
                lIList1.Add(copy);
                if (_photoController.Update(lIList1))
                {
                    foreach (var oItem in lGalleryDataContracts)
                    {
                        oItem.Active = (int)ActiveType.Actived;
                        oItem.UserBrower = Convert.ToInt32(Session["StaffId"]);
                    }
                    var oPhotoDataContract = lGalleryDataContracts.FirstOrDefault();
                    var url = string.Empty;
                    // The link is built from the first approved entry. Language code 1 maps to
                    // "vi-VN", code 2 to "en-US" and any other code to "zh-CN", followed by the Id
                    // and the Tag. For example, language 2, Id 42 and Tag "sea" end the link with
                    // "/en-US/42/sea".
                    if (oPhotoDataContract != null)
                        url =
                            "http://photos.example/Home/PhotoDetail/" +
                            (oPhotoDataContract.Languagecode == 1 ? "vi-VN" :
                            oPhotoDataContract.Languagecode == 2 ? "en-US" : "zh-CN")
                            + "/" + oPhotoDataContract.Id + "/" + oPhotoDataContract.Tag;
                    // The link is HTML-encoded and appended to whatever lblMessageLink already
                    // holds.
                    lblMessageLink.InnerHtml += "<div>" + HttpUtility.HtmlEncode(url) + "</div>";
                    _xmlClass.WriteUrl(url, System.DateTime.Now.ToShortDateString(), "hourly", "1");
                    pnLink.Visible = true;
                    // Storing the edited list again restarts its 27-hour expiration.
                    _cache.Set("Photo", lIList, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Sửa Thành Công !");
                    _id = 0;
                    iLanguageCode = 0;
                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Unlike the click handlers, Save shows the exception text to the user in an
                // alert.
                Message(ex.Message);
            }
        }

        /// <summary>
        /// Leaves the detail view, clears the Session selection and rebinds the grid.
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
        /// The delete targets the id held in Session with the given language, and the staff id is
        /// passed along for the controller's own use.
        /// </summary>
        private bool DeleteLanguage(int iLanguagecode)
        {
            // Nothing is deleted, and false is returned, unless both a language and a selected id
            // have been set by a row command.
            if (iLanguagecode <= 0) return false;
            if (_id <= 0) return false;
            return _photoController.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));
        }

        /// <summary>
        /// Deletes every checked grid row in one call, using the language chosen in ddlLanguage
        /// rather than iLanguageCode. For example, checked ids 5 and 9 with language 2 call
        /// Delete([5, 9], 2, staffId).
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count <= 0) return;
                var iCount = 0;
                var iListId = new List<long>();
                for (var i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var isChecked = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (!isChecked) continue;

                    var id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                    // Only rows on the grid's current page exist in Rows, so checked rows on other
                    // pages are never collected.
                    iListId.Add(Convert.ToInt32(id));
                }

                if (_photoController.Delete(iListId, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var lLiPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                    if (lLiPhotoDataContracts.Any())
                    {
                        foreach (var id in iListId)
                        {
                            var oItem = lLiPhotoDataContracts.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                            if (oItem != null)
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + oItem.Image));
                                lLiPhotoDataContracts.Remove(oItem);
                            }
                            // iCount increases for every collected id once the cache holds any
                            // photo, whether or not that id was found in it.
                            iCount++;
                        }
                    }

                    if (iCount != 0)
                    {
                        Message("Có " + iCount + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }

                    // The cached list was edited in place above; setting it again restarts its
                    // expiration before the grid is rebound.
                    _cache.Set("Photo", lLiPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the grid to pending photos only, meaning those whose Active value is
        /// ActiveType.NoAction, in the selected language and category. An empty category selection
        /// counts as 0. Distinct over the nine projected fields drops rows that are identical in
        /// all of them.
        /// </summary>
        public void LoadData()
        {
            // GridView does not accept both DataSourceID and DataSource, so the ID is cleared
            // before DataSource is assigned.
            grid_PostConfide.DataSourceID = null;
            if (_cache["Photo"] == null)
            {
                var lIQueryable = _photoController.GetPhotoDataContracts();
                if (lIQueryable.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Photo", lIQueryable.ToList(), policy);
                }
            }

            var lLiPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
            // When the cache could not be filled, no DataSource is set, so on a fresh request
            // DataBind shows an empty grid.
            if (lLiPhotoDataContracts != null)
            {
                var lLiGalleryDataContracts =
                    lLiPhotoDataContracts.Where(
                        p => p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue) && p.Active == ((int)ActiveType.NoAction)).Select(c => new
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
                        }).Distinct().ToList();
                grid_PostConfide.DataSource = lLiGalleryDataContracts;
            }
            grid_PostConfide.DataBind();
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and backslashes, so the message stays inside the
        /// alert's string literal.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
