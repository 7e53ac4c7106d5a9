/*
 * An admin page for reviewing videos. It lists videos filtered by the chosen language and
 * category, shows one video in a detail form, and then approves or deletes it. Lists from the
 * controllers are kept in the process-wide MemoryCache under "Video", "UserClient", "StaffMenu",
 * "Menu" and "Category" with a 27-hour absolute expiry, and the languages are kept in the page
 * Cache. The grid always binds from the cached "Video" list, so each approve or delete edits that
 * list in place and sets it again. The chosen video's id and language code are held in session
 * from the row command that picks it until Save or Back clears them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using www.Controllerss;
using www.Controllers;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;

namespace www.Admin
{
    public partial class BrowerVideo : Page
    {
        /// <summary>
        /// Reads and writes a session entry keyed to this page, so the static property still holds
        /// per-user state through HttpContext.Current. A missing entry converts to 0, which is the
        /// "nothing selected" value that Back and Save reset to.
        /// </summary>
        private static int iLanguageCode
        {
            get { return System.Convert.ToInt32(System.Web.HttpContext.Current.Session["BrowerVideo.iLanguageCode"]); }
            set { System.Web.HttpContext.Current.Session["BrowerVideo.iLanguageCode"] = value; }
        }
        /// <summary>
        /// Holds the id of the video chosen in the grid. It is stored in session like
        /// iLanguageCode, reads 0 when unset, and DeleteLanguage treats 0 as no selection.
        /// </summary>
        private static long _id
        {
            get { return System.Convert.ToInt64(System.Web.HttpContext.Current.Session["BrowerVideo._id"]); }
            set { System.Web.HttpContext.Current.Session["BrowerVideo._id"] = value; }
        }

        /// <summary>
        /// MemoryCache.Default is one instance for the whole process, so every list stored here is
        /// shared by all users and requests. Changes made to a cached list in place are seen by
        /// everyone until the entry expires.
        /// </summary>
        private readonly System.Runtime.Caching.ObjectCache _cache =
            System.Runtime.Caching.MemoryCache.Default;

        private readonly LanguageController _languageController = new LanguageController();
        private readonly global::Controllerss.LoginController _loginController = new global::Controllerss.LoginController();
        private readonly global::Controllerss.MenuMemberController _menuMemberController = new global::Controllerss.MenuMemberController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.CategoryController _categoryController = new global::Controllerss.CategoryController();
        private readonly VideoController _videoController = new VideoController();
        private readonly XMLClass _xmlClass = new XMLClass();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region Cache Cấu hình ngôn ngữ

            // The languages go into the ASP.NET Cache with a 30-day sliding expiry. They are
            // inserted only when the controller returns at least one, so an empty result is
            // fetched again on every load.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();

                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, System.DateTime.MaxValue,
                        System.TimeSpan.FromDays(30));
            }

            #endregion

            // The client user list is cached only so that RowDataBound can turn a user id into a
            // user name.
            if (_cache["UserClient"] == null)
            {
                var lstLoginss = _loginController.GetAllClientUser();
                if (lstLoginss.Any())
                {
                    System.Runtime.Caching.CacheItemPolicy cachepoli = new System.Runtime.Caching.CacheItemPolicy();
                    cachepoli.AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27);

                    _cache.Set("UserClient", lstLoginss.ToList(), cachepoli);
                }
            }

            // The dropdowns are built only on the first request. On a postback they keep their
            // items and selection from the previous render, and LoadData filters by what the user
            // picked.
            if (!IsPostBack)
            {
                var languages = (List<RelaxLanguageDataContract>)Cache["Language"];

                if (languages != null)
                {
                    // Only languages with Type 1 are offered in the language dropdown.
                    var lLanguages = languages.Where(l => l.Type == 1);
                    Addlist(lLanguages);
                }

                LoadCategory();
                LoadData();

            }
        }

        protected void ddlgroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadData();
        }

        protected void lbtback_Click(object sender, System.EventArgs e)
        {
            try
            {
                Back();
            }
            catch (System.Exception exx)
            {
            }
        }

        protected void lbtrefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (System.Exception exx)
            {
            }
        }

        protected void lbtdel_Click(object sender, System.EventArgs e)
        {
            try
            {
                Delete();
            }
            catch (System.Exception exx)
            {
            }
        }

        /// <summary>
        /// The grid's DataSource is set in code, so after the page index changes the data must be
        /// bound again for the new page to show.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            try
            {
                // set evidence page in gridview  
                grid_PostConfide.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (System.Exception ec)
            {

            }
        }

        protected void grid_advertise_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is expected as "id_language". For example "42_2" sets _id to 42
                // and iLanguageCode to 2. With no underscore the method returns and the session
                // selection is left unchanged.
                var str = e.CommandArgument.ToString().Split('_');

                if (str.Length <= 1) return;
                _id = System.Convert.ToInt32(str[0]);
                iLanguageCode = System.Convert.ToInt32(str[1]);

                // Both values are already in session at this point, so they stay set even when the
                // cache has expired or holds no matching video.
                var lstVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lstVideos == null) return;
                var video = lstVideos.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (video == null) return;
                if (e.CommandName == "cmd_Detail")
                {
                    // The one video is wrapped in a list and projected, because the FormView binds
                    // to an enumerable source.
                    frmDetail.DataSource = new List<RelaxVideoDataContract> { video }.Select(c => new
                    {
                        c.Active,
                        c.CategoryId,
                        c.CategoryName,
                        c.Code,
                        c.Date,
                        c.Id,
                        c.IsDefault,
                        c.Languagecode,
                        c.Name,
                        c.Priority,
                        c.Report,
                        c.Tag,
                        c.UserBrower,
                        c.UserName,
                        c.Userid

                    }).ToList();

                    frmDetail.DataBind();

                    // Switches from the list panel to the detail panel. Back and a successful Save
                    // switch back.
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The row is deleted in storage first, then removed from the cached list. The
                    // cached list is the only source the grid reads until it expires after 27
                    // hours. A delete that did not happen leaves the list as it is.
                    if (!DeleteLanguage(iLanguageCode)) return;
                    // Only the one matched cached object is removed. Setting the list again
                    // restarts its 27-hour expiry from now.
                    lstVideos.Remove(video);
                    _cache.Set("Video", lstVideos, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27) });
                    LoadData(); Message("Xóa Thành Công");
                    _id = 0;
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// For each data row, fills lblUserName from the cached client users by matching lblUserId.
        /// If the id is empty, the cache has expired or no user matches, the label keeps its
        /// rendered text.
        /// </summary>
        protected void grid_PostConfide_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                var userId = ((System.Web.UI.WebControls.Label)e.Row.FindControl("lblUserId")).Text;

                if (!string.IsNullOrEmpty(userId))
                {
                    var lstLogins = (List<global::Core.Contract.DataContract.RelaxLoginsDataContract>)_cache["UserClient"];

                    if (lstLogins != null)
                    {
                        var login = lstLogins.FirstOrDefault(p => p.Id == System.Convert.ToInt32(userId));

                        if (login != null)
                        {
                            var lblUserName = ((System.Web.UI.WebControls.Label)e.Row.FindControl("lblUserName"));
                            lblUserName.Text = login.UserName;
                        }
                    }
                }
            }
        }

        protected void lbtsave_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
            }
            catch (System.Exception exx)
            {
            }
        }

        /// <summary>
        /// Fills three cache entries when they are missing. "StaffMenu" and "Menu" are stored only
        /// when non-empty, but "Category" is stored even when the controller returns nothing.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var lstMenuMember = _menuMemberController.GetMenuMemberDataContracts();
                if (lstMenuMember.Any())
                {
                    var cachepoli = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("StaffMenu", lstMenuMember.ToList(), cachepoli);
                }
            }

            if (_cache["Menu"] == null)
            {
                var lstMenu = _menuController.GetMenuDataContracts();
                if (lstMenu.Any())
                {
                    var cachepoli = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Menu", lstMenu.ToList(), cachepoli);
                }
            }

            if (_cache["Category"] == null)
            {
                var lstCategory = _categoryController.GetCategoryDataContracts();
                var cachepoli = new System.Runtime.Caching.CacheItemPolicy
                {
                    AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27)
                };

                _cache.Set("Category", lstCategory.ToList(), cachepoli);
            }
        }

        /// <summary>
        /// Builds the category dropdown from what the logged-in staff member (Session["StaffId"])
        /// can reach. Active language-1 categories are joined to active language-1 menus by
        /// CategoryId, then to that member's active staff-menu rows by MenuId.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();

            var lstMenuStaff = (List<global::Core.Contract.DataContract.RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var lstMenu = (List<global::Core.Contract.DataContract.RelaxMenuDataContract>)_cache["Menu"];
            var lstCategory = (List<global::Core.Contract.DataContract.RelaxCategoryDataContract>)_cache["Category"];

            // If any of the three cached lists is missing, the method returns before the
            // placeholder is added, so the dropdown stays empty.
            if (lstMenu == null) return;

            if (lstMenuStaff == null) return;
            if (lstCategory == null) return;

            var s = lstCategory.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived)
                .Join(lstMenu.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived), c => c.Id, m => m.CategoryId,
                    (c, m) => new { c, m })
                .Join(
                    lstMenuStaff.Where(
                        p => p.MemberId == System.Convert.ToInt32(Session["StaffId"]) && p.Active == (int)ActiveType.Actived), a => a.m.Id,
                    s => s.MenuId, (a, s) => new { a.c.Id, a.c.Name, a.c.Type }).ToList();

            // A category reached through several menus appears once per menu, so duplicates are
            // collapsed. The loop walks the snapshot ss1 because s is changed inside it. For
            // example, [A, B, A] becomes [B, A]: both A entries are removed and the first is added
            // back at the end. The later visit to A then finds only one entry.
            var ss1 = s.ToList();

            foreach (var item in ss1)
            {
                var newss = s.Where(p => p.Id == item.Id).ToList();

                if (newss.Count > 1)
                {
                    var someItem = newss.FirstOrDefault();
                    foreach (var ss in newss)
                    {
                        s.Remove(ss);
                    }
                    s.Add(someItem);
                }
            }

            // The placeholder has value "0", and LoadData compares that value with CategoryId.
            ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));
            // When any entries are Html menus, only those are listed, each followed by the
            // language-1 categories whose Type equals its Id, prefixed with "--". That child
            // lookup does not filter on Active or on the staff member's menus. Otherwise every
            // entry is listed flat.
            var ssMenu = s.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (ssMenu.Any())
            {
                foreach (var item in ssMenu)
                {
                    ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem(item.Name, item.Id.ToString()));
                    var ga =
                       lstCategory.Where(p => p.Type == item.Id && p.Languagecode == 1)
                           .ToList();
                    if (ga.Any())
                    {
                        foreach (var category in ga)
                        {
                            ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem("--" + category.Name, category.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var item in s)
                {
                    ddlCategory1.Items.Add(new System.Web.UI.WebControls.ListItem(item.Name, item.Id.ToString()));
                }

            }
        }

        /// <summary>
        /// The list is cleared first so that the items are not doubled. Each item's value is the
        /// language Id, which LoadData compares with the video's Languagecode.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new System.Web.UI.WebControls.ListItem("---Chọn---", "0"));
            foreach (var itemb in lLanguageDataContracts)
            {
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(itemb.Name,
                    itemb.Id.ToString());

                ddlLanguage.Items.Add(item);
            }
        }

        /// <summary>
        /// Approves the video chosen through the row command, using the session id and language
        /// code. If the cache has expired or nothing matches, the method returns with no message
        /// and the detail panel stays open.
        /// </summary>
        private void Save()
        {
            try
            {
                var lstVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                var lstVideoss = new List<RelaxVideoDataContract>();
                if (lstVideos == null) return;
                var video =
                    lstVideos.Where(p => p.Id == _id && p.Languagecode == iLanguageCode)
                        .ToList();
                if (!video.Any()) return;
                // Update is sent a copy of the first match, marked Active = 1 and approved by the
                // login in Session["StaffId"]; the cached objects, which every request reads, take
                // the change only once Update has succeeded.
                var oVideo = video.FirstOrDefault();
                var copy = oVideo.Copy();
                copy.Active = (int)ActiveType.Actived;
                copy.UserBrower = System.Convert.ToInt32(Session["StaffId"]);
                lstVideoss.Add(copy);

                if (_videoController.Update(lstVideoss))
                {
                    // Every cached entry with that id and language is updated, not only the one
                    // sent to Update.
                    foreach (var item in video)
                    {
                        item.Active = (int)ActiveType.Actived;
                        item.UserBrower = System.Convert.ToInt32(Session["StaffId"]);

                    }
                    var first = video.FirstOrDefault();
                    var link = string.Empty;
                    if (first != null)
                        link = "http://videohub.example/Home/VideoDetail/" +
                               (first.Languagecode == 1 ? "vi-VN" : first.Languagecode == 2 ? "en-US" : "zh-CN") +
                               "/" + first.Id + "/" + first.Tag;

                    // Appends to whatever the control already holds, HTML-encoding the link. The
                    // same link is also passed to WriteUrl with today's short date, "hourly" and
                    // "1".
                    lblMessageLink.InnerHtml = lblMessageLink.InnerHtml + "<div>" + System.Web.HttpUtility.HtmlEncode(link) + "</div>";
                    _xmlClass.WriteUrl(link, System.DateTime.Now.ToShortDateString(), "hourly", "1");
                    pnLink.Visible = true;

                    // Stores the edited list again, which also restarts its 27-hour expiry.
                    _cache.Set("Video", lstVideos, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27) });

                    Message("Duyệt Thành Công !");
                    _id = 0;
                    iLanguageCode = 0;

                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                    LoadData();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception thrown while approving is shown to the user as an alert.
                Message(ex.Message);
            }
        }

        /// <summary>
        /// Clears the session selection and returns to the list view.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _id = 0;
            iLanguageCode = 0;

            LoadData();
        }

        private bool DeleteLanguage(int iLanguageCode)
        {
            // A language code of 0 or less, or no selected video, skips the delete and gives false.
            if (iLanguageCode <= 0) return false;
            if (_id > 0)
            {
                return _videoController.Delete(new List<long> { _id }, iLanguageCode, System.Convert.ToInt32(Session["StaffId"]));
            }
            return false;
        }

        /// <summary>
        /// Deletes in bulk the rows checked on the current grid page. It uses the id in each row's
        /// lblId and the language chosen in the dropdown, not the session selection.
        /// </summary>
        private void Delete()
        {
            try
            {

                // An empty grid returns at once. With rows but no box checked, the controller is
                // still called with an empty id list.
                if (grid_PostConfide.Rows.Count <= 0) return;
                var de = 0;
                var lstIds = new List<long>();
                for (var i = 0; i < grid_PostConfide.Rows.Count; i++)
                {
                    var chkselect = ((System.Web.UI.WebControls.CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                    if (chkselect)
                    {
                        var lblId = ((System.Web.UI.WebControls.Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                        lstIds.Add(System.Convert.ToInt32(lblId));

                    }
                }

                // The cache is changed only when the controller reports success. The removal uses
                // the same language code that was sent to Delete.
                if (_videoController.Delete(lstIds, System.Convert.ToInt32(ddlLanguage.SelectedValue), System.Convert.ToInt32(Session["StaffId"])))
                {
                    var lstVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                    if (lstVideos.Any())
                    {
                        // de counts each selected id once the cached list is non-empty, and that
                        // count is shown in the message.
                        foreach (var item in lstIds)
                        {
                            var video =
                                          lstVideos.FirstOrDefault(
                                              p =>
                                                  p.Id == item &&
                                                  p.Languagecode == System.Convert.ToInt32(ddlLanguage.SelectedValue));
                            if (video != null) lstVideos.Remove(video);
                            de = de + 1;
                        }
                    }


                    if (de != 0)
                    {
                        Message("Có " + de + "bản ghi được Xóa Thành Công");
                    }
                    else
                    {
                        Message("Không có bản ghi nào được xóa !");

                    }
                    _cache.Set("Video", lstVideos, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// DataSourceID is cleared because a GridView cannot have both DataSourceID and DataSource
        /// set.
        /// </summary>
        public void LoadData()
        {
            grid_PostConfide.DataSourceID = null;

            // The videos are loaded from the controller only when the cache entry is missing and
            // the result is non-empty. If the entry is still missing, the grid binds with no data
            // source set in this request.
            if (_cache["Video"] == null)
            {
                var lstVideos = _videoController.GetVideoDataContracts();

                if (lstVideos.Any())
                {
                    var cachepoli = new System.Runtime.Caching.CacheItemPolicy();
                    cachepoli.AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27);

                    _cache.Set("Video", lstVideos.ToList(), cachepoli);
                }
            }
            var lst = (List<RelaxVideoDataContract>)_cache["Video"];
            if (lst != null)
            {
                // An empty category selection counts as "0". The projection keeps nine fields, and
                // Distinct compares the anonymous objects by value. So cached entries that differ
                // only in fields outside these nine show as one row.
                var videos = lst.Where(p => p.Languagecode == System.Convert.ToInt32(ddlLanguage.SelectedValue) && p.CategoryId == System.Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue))
                    .Select(c => new
                    {
                        c.Active,
                        c.Id,
                        c.Languagecode,
                        c.Name,
                        c.Priority,
                        c.Tag,
                        c.Date,
                        c.Userid,
                        c.Code
                    }).Distinct().ToList();

                grid_PostConfide.DataSource = videos;

            }
            grid_PostConfide.DataBind();
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and backslashes, so the text stays inside the
        /// quoted alert argument. The script is written straight into the response.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
