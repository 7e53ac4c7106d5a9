/*
 * An ASP.NET admin page for reviewing videos: staff with session role 1 or 2 filter cached videos
 * by language, staff member and category, approve them, or delete them. Lookup lists for
 * languages, staff, client logins, menus, categories and videos are loaded through controllers on
 * first need. They are then kept in the process-wide MemoryCache (languages in the ASP.NET Cache),
 * so every user of the application shares them. The video selected from a grid row is held as an
 * id and language code in session state, and the detail, approve and delete actions act on that
 * pair. After each change the cached video list is updated by hand and the grid is rebound with
 * LoadData.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using Core.Contract.DataContract;
using System.Web.UI.WebControls;
using Controllerss;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using System.Runtime.Caching;

namespace www.Admin
{
    public partial class BrowerVideoAdmin : System.Web.UI.Page
    {
        /// <summary>
        /// Process-wide cache shared by every request and user; the lists stored here expire 27
        /// hours after they are set, and edits to them are seen by all sessions at once.
        /// </summary>
        readonly ObjectCache _cache =MemoryCache.Default;
        /// <summary>
        /// Each controller is created anew with every page instance, that is, once per request.
        /// </summary>
        readonly LanguageController _languageController = new LanguageController();
        readonly StaffController _staffController = new StaffController();
        readonly LoginController _loginController = new LoginController();
        readonly MenuMemberController _menuMemberController = new MenuMemberController();
        readonly MenuController _menuController = new MenuController();
        readonly CategoryController _categoryController = new CategoryController();
        readonly VideoController _videoController = new VideoController();
      
        /// <summary>
        /// Declared static, but backed by session state, so each user session keeps its own value.
        /// It reads 0 while the key is unset, because Convert.ToInt32(null) returns 0.
        /// </summary>
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["BrowerVideoAdmin.iLanguageCode"]); }
            set { HttpContext.Current.Session["BrowerVideoAdmin.iLanguageCode"] = value; }
        }
        /// <summary>
        /// Id of the video picked from the grid. It pairs with iLanguageCode to find one cached
        /// entry, and it reads 0 while unset or after a reset.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["BrowerVideoAdmin._id"]); }
            set { HttpContext.Current.Session["BrowerVideoAdmin._id"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)

        {
            // Only roles 1 and 2 may use the page; any other role, including a missing one (read
            // as 0), is sent back to Default.aspx.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // DateTime.MaxValue means no absolute expiry, so the language list stays cached until
            // 30 days pass without a read.
            if (Cache["Language"] == null)
            {
                var languageDataContracts = _languageController.GetLanguageDataContracts();
                if (languageDataContracts.Any()) Cache.Insert("Language", languageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }
            if (_cache["Employee"] == null)
            {
                var staffDataContracts = _staffController.GetStaffDataContracts();
                // Empty results are not cached, so the controller is asked again on the next load.
                if (staffDataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Employee", staffDataContracts.ToList(), policy);
                }
            }
            if (_cache["UserClient"] == null)
            {
                var rlLogins = _loginController.GetAllClientUser();
                if (rlLogins.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("UserClient", rlLogins.ToList(), policy);
                }
            }
            // Dropdowns are filled only on first load; on postbacks their items and selections
            // come back from view state.
            if (!IsPostBack)
            {
                var rLanguageDataContracts = (List<RelaxLanguageDataContract>)Cache["Language"];
                if (rLanguageDataContracts != null)
                {
                    // Only languages of Type 1 go into the language dropdown.
                    Addlist(rLanguageDataContracts.Where(l => l.Type == 1));
                }

                // LoadStaff must run before LoadData, because LoadData reads
                // ddlStaff.SelectedValue. On first load that value is the "0" placeholder.
                LoadStaff();
                LoadData();
            }
        }
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Changing the staff member rebuilds the category list only; the grid is refreshed by the
        /// other selection handlers or by refresh.
        /// </summary>
        protected void ddlStaff_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadCategory();
        }

        /// <summary>
        /// Like the other click handlers here, any exception is discarded, so the page simply
        /// renders again without a message.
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
        /// Deletes only the language version of the video currently held in session. It does
        /// nothing when no row has been chosen.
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
        /// Rebinding after setting PageIndex is required because the grid has no data source
        /// control; without it the new page would show stale rows.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                this.grid_PostConfide.PageIndex = e.NewPageIndex;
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
                // CommandArgument is expected as "id_language"; for example "15_2" gives _id 15
                // and iLanguageCode 2. An argument with no underscore returns early.
                var sPara = e.CommandArgument.ToString().Split('_');
                if (sPara.Length <= 1) return;
                // The session pair is set before the lookup, so it stays set even when no cached
                // video matches.
                _id = Convert.ToInt32(sPara[0]);
                iLanguageCode = Convert.ToInt32(sPara[1]);
                var rlVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                if (rlVideos == null) return;
                var rVideoDataContract = rlVideos.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (rVideoDataContract == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    // The single video is projected into a one-item list because FormView binds to
                    // an enumerable source.
                    frmDetail.DataSource =
                       new List<RelaxVideoDataContract> { rVideoDataContract }.Select(c =>
                           new { c.Active, c.CategoryId, c.CategoryName, c.Code, c.Date, c.Id, c.IsDefault, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.UserBrower, c.UserName, c.Userid })
                           .ToList();
                    frmDetail.DataBind();
                    // Swaps from the grid panel to the detail panel, where the save and back
                    // buttons work on the same session pair.
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    //xóa ngôn ngữ con
                    if (!DeleteLanguage(iLanguageCode)) return;

                    // The cached list is changed in place only after the controller delete
                    // succeeds, and is then set again to renew its 27-hour expiry.
                    rlVideos.Remove(rVideoDataContract);
                    _cache.Set("Video", rlVideos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    // Only _id is cleared here; iLanguageCode keeps its value.
                    _id = 0;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Makes sure menu memberships, menus and categories are cached before LoadCategory reads
        /// them.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var rlMenuMembers = _menuMemberController.GetMenuMemberDataContracts();
                if (rlMenuMembers.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", rlMenuMembers.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var rlMenus = _menuController.GetMenuDataContracts();
                if (rlMenus.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", rlMenus.ToList(), policy);
                }
            }
            if (_cache["Category"] == null)
            {
                // Unlike the other lists, categories are cached even when the result is empty.
                var rlCategorys = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", rlCategorys.ToList(), policy);
            }
        }
        private void LoadCategory()
        {

            LoadStaffMenu();
            var rlMenuMembers = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var rlMenus = (List<RelaxMenuDataContract>)_cache["Menu"];
            var rlCategorys = (List<RelaxCategoryDataContract>)_cache["Category"];
            // If any of the three lists is missing, the category dropdown is left as it was.
            if (rlMenus == null) return;
            if (rlMenuMembers == null) return;
            if (rlCategorys == null) return;
            // ddlStaff holds staff ids; menu memberships are kept by login id.
            var loginId = ((List<RelaxStaffDataContract>)_cache["Employee"]).Where(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue)).Select(p => p.LoginId).FirstOrDefault();
            // Joins active language-1 categories to active language-1 menus by category id. It
            // then keeps those whose menu has an active membership for this login, so a category
            // reached through several menus appears once per menu.
            var rlMenuCategories = ((from c in rlCategorys.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived)
                                     join m in rlMenus.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived)
                                         on c.Id equals m.CategoryId
                                     select new { c, m })
                                    .Join(rlMenuMembers.Where(p =>
                                    p.MemberId == loginId
                                    && p.Active == (int)ActiveType.Actived),
                                        a => a.m.Id,
                                        s => s.MenuId,
                                        (a, s) => new
                                        {
                                            Id = a.c.Id,
                                            Name = a.c.Name,
                                            Type = a.c.Type,

                                        })).ToList();

            // Iterates a snapshot because the loop removes from and adds to the list itself. For
            // rows A, B, A the first A pass removes both copies and appends one, giving B, A, and
            // later passes see a single A.
            var rlMenuCategoriesCopy = rlMenuCategories.ToList();
            foreach (var i in rlMenuCategoriesCopy)
            {

                //ds group bảng mẹ
                var duplicates = rlMenuCategories.Where(p => p.Id == i.Id).ToList();

                //  xử lý bảng mẹ
                if (duplicates.Count <= 1) continue;
                var first = duplicates.FirstOrDefault();
                foreach (var item in duplicates)
                {
                    // Anonymous types compare by value, so each Remove drops one equal entry until
                    // all copies are gone.
                    rlMenuCategories.Remove(item);
                }
                //add cái đầu ra
                rlMenuCategories.Add(first);
            }
            //add loại category
            ddlCategory1.Items.Clear();
            // The "0" placeholder value is what LoadData treats as no category chosen.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            // If any allowed category is of the Html menu type, only those are listed, each
            // followed by its subcategories. Otherwise every allowed category is listed flat.
            var rCategoryMains = rlMenuCategories.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (rCategoryMains.Any())
            {
                
                foreach (var item in rCategoryMains)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));

                    // Subcategories are matched by a Type equal to the parent's Id. They are taken
                    // from all language-1 categories, without the membership or active filters.
                    var rlSubCategorys = rlCategorys.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (rlSubCategorys.Any())
                    {
                        foreach (var rlSubCategory in rlSubCategorys)
                        {
                            // The "--" prefix marks a subcategory under its parent in the flat
                            // dropdown.
                            ddlCategory1.Items.Add(new ListItem("--" + rlSubCategory.Name, rlSubCategory.Id.ToString()));
                        }

                    }

                }

            }
            else
            {
                foreach (var item in rlMenuCategories)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }

        }
        /// <summary>
        /// Lists every cached staff member by Id after a "0" placeholder. If the Employee list is
        /// not cached, only the placeholder is shown.
        /// </summary>
        private void LoadStaff()
        {
            var rlStaffs = (List<RelaxStaffDataContract>)_cache["Employee"];
            ddlStaff.Items.Clear();
            ddlStaff.Items.Add(new ListItem("---Chọn---", "0"));
            if (rlStaffs != null)
            {
                foreach (var rlStaff in rlStaffs)
                {
                    ddlStaff.Items.Add(new ListItem(rlStaff.Name, rlStaff.Id.ToString()));
                }
            }

        }
        /// <summary>
        /// Value "0" is the placeholder, so the grid shows no language until a real one is chosen.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var list = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(list);
            }
        }
        /// <summary>
        /// Approves the video held in session. Any exception is shown as an alert rather than
        /// swallowed like in the click handlers.
        /// </summary>
        private void Save()
        {
            try
            {
                var rlVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                var rlVideoDs = new List<RelaxVideoDataContract>();
                // Returns quietly when the list is not cached or the pair no longer matches an
                // entry, so no message appears.
                if (rlVideos == null) return;
                var rVideo =
                    rlVideos.FirstOrDefault(
                        p =>
                            p.Id == _id &&
                            p.Languagecode == iLanguageCode);
                if (rVideo == null) return;
                // Active 1 marks the video as approved; Update is sent a copy, and the cached
                // object, which every request reads, is changed only once Update has succeeded.
                var copy = rVideo.Copy();
                copy.Active = (int)ActiveType.Actived;
                rlVideoDs.Add(copy);
                if (_videoController.Update(rlVideoDs))
                {
                    rVideo.Active = (int)ActiveType.Actived;
                    _cache.Set("Video", rlVideos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Duyệt Thành Công !");
                    // Clearing the session pair and switching back to the grid ends the detail
                    // view.
                    _id = 0;
                    iLanguageCode = 0;
                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                    LoadData();
                }
            }
            catch (Exception exception)
            {
                Message(exception.Message);
            }
        }
        /// <summary>
        /// Returns to the grid view and clears the selected pair, so later detail actions have
        /// nothing to act on until a row is chosen again.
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

            // A language code of 0 or below, or no selected video (_id 0), deletes nothing and gives false.
            if (iLanguagecode <= 0) return false;
            if (_id > 0)
            {
                // The acting staff id comes from session; it is 0 when the key is unset.
                return _videoController.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));
            }
            return false;
        }
        /// <summary>
        /// Deletes every checked grid row for the language chosen in ddlLanguage. The cache is
        /// updated only when the controller reports success.
        /// </summary>
        private void Delete()
        {
            try
            {
                //get chnages       
                if (grid_PostConfide.Rows.Count <= 0) return;
                //đêm xử lý xóa thành công
                var iSuccess = 0;
                var ids = new List<long>();
                for (var i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var chkCheck = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (!chkCheck) continue;
                    var lblId = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                    // Ids are read from each row's lblId label, so only rows on the current grid
                    // page can be selected.
                    ids.Add(Convert.ToInt32(lblId));
                }
                if (_videoController.Delete(ids, Convert.ToInt32(ddlLanguage.SelectedValue), Convert.ToInt32(Session["StaffId"])))
                {
                    var rlVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                    // If the cached list is missing, this line throws and the empty catch below
                    // ends the method.
                    if (rlVideos.Any())
                    {
                        foreach (var id in ids)
                        {
                            var rVideo =
                                rlVideos.FirstOrDefault(
                                    p =>
                                        p.Id == id &&
                                        p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                            //xóa ở cache
                            if (rVideo != null) rlVideos.Remove(rVideo);

                            // Counts each checked id once the controller call has succeeded; the
                            // count stays 0 when the cached list is empty.
                            iSuccess++;
                        }
                    }
                    //thông báo thành công
                    if (iSuccess != 0)
                    {
                        Message("Có " + iSuccess + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");
                    }
                    // Set again so the trimmed list gets a fresh 27-hour expiry before the grid is
                    // rebound.
                    _cache.Set("Video", rlVideos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    //load lai du lieu
                    LoadData();
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Fills the video cache when it is empty and binds the grid to the videos matching all
        /// three dropdowns.
        /// </summary>
        public void LoadData()
        {
            // A GridView cannot have both DataSourceID and DataSource set, so the ID is cleared
            // before a DataSource is assigned.
            grid_PostConfide.DataSourceID = null;
            if (_cache["Video"] == null)
            {
                var rlVideos = _videoController.GetVideoDataContracts();
                if (rlVideos.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Video", rlVideos.ToList(), policy);
                }
            }
            // Stays 0 when the selected staff member has no login, so only videos whose
            // UserBrower is 0 are shown.
            long userId = 0;
            var rlStaffs = (List<RelaxStaffDataContract>)_cache["Employee"];
            if (rlStaffs != null)
            {
                // Maps the selected staff Id to its login id, which is what UserBrower is compared
                // against.
                var rStaff = rlStaffs.FirstOrDefault(p => p.Id == Convert.ToInt32(ddlStaff.SelectedValue));
                if (rStaff != null) userId = rStaff.LoginId;
            }
            //đổ dữ liệu vào bảng
            var rlVideo = (List<RelaxVideoDataContract>)_cache["Video"];
            if (rlVideo != null)
            {
                // Rows must match the language, the reviewing login and the category exactly. A
                // category of 0, including an empty selection, matches only videos whose
                // CategoryId is 0.
                grid_PostConfide.DataSource = rlVideo.Where(p =>
                    p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                    p.UserBrower == userId && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue))
                    .Select(
                        c =>
                            new
                            {
                                c.Active,
                                c.Id,
                                c.Languagecode,
                                c.Name,
                                c.Priority,
                                c.Tag,
                                c.Date,
                                c.UserBrower,
                                c.Code
                            }).Distinct().ToList();
            }
            // Runs even when the video list is not cached, so the grid is rebound with whatever
            // data source it already has.
            grid_PostConfide.DataBind();
        }
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Looks up the staff member whose login id matches the label and writes their user
                // name into lblUserName.
                var userId = ((Label)e.Row.FindControl("lblUserId")).Text;
                if (string.IsNullOrEmpty(userId)) return;
                var rlStaffs = (List<RelaxStaffDataContract>)_cache["Employee"];
                if (rlStaffs == null) return;
                // The label holds a login Id; rows with no matching staff keep their template
                // text.
                var rStaff = rlStaffs.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                if (rStaff == null) return;
                var lblUserName = (Label)e.Row.FindControl("lblUserName");
                lblUserName.Text = rStaff.UserName;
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
        /// Writes an inline script that raises a browser alert. JavaScriptStringEncode escapes
        /// quotes and backslashes so the text stays inside the string literal.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
