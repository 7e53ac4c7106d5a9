/*
 * Lists the public detail links of the active items in one category and language, and lets staff
 * download them as a spreadsheet. On first load, Page_Load fills the language dropdown from the
 * page cache and the category dropdown through LoadCategory, which reads staff menu, menu and
 * category lists from the shared memory cache; LoadData then binds the grid. Dropdown changes and
 * paging call LoadData again. LoadData picks the photo, video or story list by fixed category id
 * and builds one link per matching item. The export button calls GetListLink, which repeats that
 * filtering without paging but only reads the lists LoadData already put in the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.Caching;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using LoginController = Controllerss.LoginController;
using MenuMemberController = Controllerss.MenuMemberController;
using MenuController = Controllerss.MenuController;
using CategoryController = Controllerss.CategoryController;
using RelaxMenuMemberDataContract = Core.Contract.DataContract.RelaxMenuMemberDataContract;
using RelaxMenuDataContract = Core.Contract.DataContract.RelaxMenuDataContract;
using RelaxCategoryDataContract = Core.Contract.DataContract.RelaxCategoryDataContract;
using RelaxStoryDataContract = Core.Contract.DataContract.RelaxStoryDataContract;

namespace www.Admin
{
    public partial class ExportLink : Page
    {
        /// <summary>
        /// MemoryCache.Default is one store for the whole process, so the entries set through this
        /// field (UserClient, StaffMenu, Menu, Category, Photo, Video, News) are shared by every
        /// request until they expire. The language list goes into the page's Cache property
        /// instead, which is a separate store.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// ASP.NET creates a new Page object for each request, so these controllers are created
        /// anew on every request and hold no state between postbacks.
        /// </summary>
        private readonly StoryController _storyControllers = new StoryController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly LanguageController _languageController = new LanguageController();
        private readonly LoginController _loginController = new LoginController();
        private readonly VideoController _videoController = new VideoController();
        private readonly PhotoController _photoController = new PhotoController();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The language list is stored with no absolute expiry and a 30-day sliding expiry, so
            // it stays as long as it is read at least once every 30 days. An empty result is not
            // stored, so the lookup runs again on the next request.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue,
                        TimeSpan.FromDays(30));
            }

            // Client users are kept for 27 hours from when the entry is set. When the lookup
            // returns nothing, no entry is stored and the query repeats on the next load.
            if (_cache["UserClient"] == null)
            {
                var lRelaxLoginDataContracts = _loginController.GetAllClientUser();
                if (lRelaxLoginDataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("UserClient", lRelaxLoginDataContracts.ToList(), policy);
                }
            }
            // Dropdown items, selections and the grid are built only on the first request. On
            // postbacks they come back from view state, and the event handlers rebind the grid
            // themselves.
            if (!IsPostBack)
            {
                // May be null if the language lookup returned nothing. In that case the language
                // dropdown holds only its placeholder.
                var languages = (List<RelaxLanguageDataContract>)Cache["Language"];
                if (languages != null)
                {
                    // Only languages whose Type is 1 are offered in the dropdown.
                    var lLanguages = languages.Where(l => l.Type == 1);
                    Addlist(lLanguages);
                }
                else Addlist(new List<RelaxLanguageDataContract>());
                // LoadCategory must run before LoadData because LoadData reads
                // ddlCategory1.SelectedValue. If the order were reversed, the dropdown would have
                // no items and the value could not be parsed.
                LoadCategory();
                LoadData();
            }
        }

        /// <summary>
        /// Rebinds the grid with the current language and category selections. The grid's page
        /// index is kept as it is.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Sends every link for the current selection as a downloadable .xls file. The emptiness
        /// check counts only the rows on the grid's current page, but the file is built from
        /// GetListLink, which returns all matching links without paging.
        /// </summary>
        protected void lbtPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid_PostConfide.Rows.Count > 0)
                {
                    // Clearing and buffering the response drops the page markup gathered so far,
                    // so only the style block and the rendered table reach the client.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.AddHeader("content-disposition", "attachment;filename=DanhsachLink.xls");
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.ms-excel";
                    System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                    System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                    // A separate GridView with paging turned off is used so that every link
                    // becomes a row, not just the rows on the page the grid is showing.
                    GridView DG = new GridView();
                    DG.AllowPaging = false;
                    DG.DataSource = GetListLink();
                    DG.DataBind();

                    DG.RenderControl(htmlWrite);
                    // The mso-number-format rule marks cells with class textmode as text when
                    // Excel opens the HTML as a sheet.
                    string style = @"<style> .textmode { mso-number-format:\@; } </style>";
                    Response.Write(style);
                    Response.Output.Write(stringWrite.ToString());
                    Response.Flush();
                    // Response.End stops page processing after the flush, so no page markup is
                    // appended to the downloaded file.
                    Response.End();
                }
                else
                {
                    // Shows the alert "there is no data to print" when the grid has no rows on its
                    // current page.
                    Message("Không có dữ liệu để in.");
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// DataSource is not kept between requests, so the grid must be rebound after the new page
        /// index is set. Without the rebind it would render with no rows.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grid_PostConfide.PageIndex = e.NewPageIndex;
            LoadData();
        }

        /// <summary>
        /// Fills three memory-cache entries if they are missing, each with a 27-hour absolute
        /// expiry. StaffMenu and Menu are stored only when their lookup returns items; otherwise
        /// the lookup repeats on the next call.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var lMenuMemberDataContracts = _menuMemberController.GetMenuMemberDataContracts();
                if (lMenuMemberDataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", lMenuMemberDataContracts.ToList(), policy);
                }
            }
            if (_cache["Menu"] == null)
            {
                var lMenuDataContracts = _menuController.GetMenuDataContracts();
                if (lMenuDataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", lMenuDataContracts.ToList(), policy);
                }
            }
            // The category list is stored even when it is empty. An empty category list therefore
            // stays cached for the full 27 hours and is not looked up again before then.
            if (_cache["Category"] == null)
            {
                var lCategoryDataContracts = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", lCategoryDataContracts.ToList(), policy);
            }
        }
        /// <summary>
        /// Builds the category dropdown from categories the logged-in staff member may manage. A
        /// category qualifies if it is active and in language 1, has an active menu in language 1,
        /// and that menu is assigned to the staff member in active state. If any of the three lists
        /// is missing, the dropdown holds only its placeholder.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var lMenuMemberDataContracts = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var lMenuDataContracts = (List<RelaxMenuDataContract>)_cache["Menu"];
            var lCategoryDataContracts = (List<RelaxCategoryDataContract>)_cache["Category"];
            // The "0" placeholder is selected by default, so no branch in LoadData matches and the
            // grid binds empty. It is there even when a list below is missing.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            if (lMenuDataContracts == null)
                return;
            if (lMenuMemberDataContracts == null)
                return;
            if (lCategoryDataContracts == null)
                return;
            // Joins category to menu on CategoryId, then menu to the staff member's assignments on
            // MenuId. A category reached through two assigned menus gives two rows with the same
            // Id. Session["StaffId"] is converted for every assignment checked, and a missing
            // session value converts to 0.
            var menudata = (from c in lCategoryDataContracts.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived)
                            join m in lMenuDataContracts.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived) on c.Id equals m.CategoryId
                            select new { c, m } into a
                            join s in lMenuMemberDataContracts.Where(p => p.MemberId == Convert.ToInt32(Session["StaffId"]) && p.Active == (int)ActiveType.Actived) on a.m.Id equals s.MenuId
                            select new { a.c.Id, a.c.Name, a.c.Type }).ToList();
            // Removes duplicate ids while looping over a copy, because menudata changes inside the
            // loop. For each Id that appears more than once, all its rows are removed and the
            // first one is added again at the end. Example: rows A(5), B(7), A(5) become B(7),
            // A(5). When the loop reaches the second A, only one row with Id 5 is left, so nothing
            // else changes.
            var listnew = menudata.ToList();
            foreach (var item in listnew)
            {
                var listremove = menudata.Where(p => p.Id == item.Id).ToList();
                if (listremove.Count > 1)
                {
                    var getitem = listremove.FirstOrDefault();
                    foreach (var r in listremove)
                    {
                        menudata.Remove(r);
                    }
                    menudata.Add(getitem);
                }
            }
            // If any remaining category has the Html menu type, only those become top-level
            // entries. Each is followed by the categories whose Type equals its Id, prefixed with
            // "--". Those child rows are filtered only by language 1. When no Html-type category
            // remains, every remaining category is listed flat in its deduplicated order.
            var lst = menudata.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (lst.Any())
            {
                foreach (var item in lst)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    var lstchuyenmuc =
                        lCategoryDataContracts.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (lstchuyenmuc.Any())
                    {
                        foreach (var cat in lstchuyenmuc)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + cat.Name, cat.Id.ToString()));
                        }
                    }
                }
            }
            else
            {
                foreach (var item in menudata)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Rebuilds the language dropdown from scratch: it clears the list, adds the "0"
        /// placeholder first, then one item per language with its Id as the value. An empty input
        /// leaves only the placeholder.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var l in lLanguageDataContracts)
            {
                var item = new ListItem(l.Name, l.Id.ToString());
                ddlLanguage.Items.Add(item);
            }
        }
        /// <summary>
        /// Binds the grid with links for the selected category and language. The culture segment is
        /// vi-VN for language value 1, zh-CN for 3, and en-US for any other value, including the 0
        /// placeholder. The category id chooses both the source list and the link route: 6 or 7 use
        /// photos, 8 uses videos, and 9 to 19 use stories under three routes. The id sets do not
        /// overlap, so at most one branch assigns DataSource.
        /// </summary>
        private void LoadData()
        {
            // DataSourceID is cleared because GridView refuses to bind when DataSource and
            // DataSourceID are both set.
            grid_PostConfide.DataSourceID = null;
            var culture = Convert.ToInt32(ddlLanguage.SelectedValue) == 1
                ? "vi-VN"
                : (Convert.ToInt32(ddlLanguage.SelectedValue) == 3 ? "zh-CN" : "en-US");
            // Keeps photos that are active and whose language and CategoryId match the selections,
            // and builds each link from culture, Id and Tag. Distinct on the anonymous type
            // compares the Link value, so a repeated link appears once. Example: language 3,
            // category 7, photo Id 42 with Tag "abc" gives a link ending in
            // /PhotoDetail/zh-CN/42/abc.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 6 || Convert.ToInt32(ddlCategory1.SelectedValue) == 7)
            {
                if (_cache["Photo"] == null)
                {
                    var lPhotoDataContracts = _photoController.GetPhotoDataContracts();
                    if (lPhotoDataContracts.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("Photo", lPhotoDataContracts.ToList(), policy);
                    }
                }
                // The cast gives null when no photos were found and stored. DataSource then stays
                // unset and the grid binds with no rows.
                var lPhoto = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (lPhoto != null)
                {
                    var lPhotoCharactor =
                        lPhoto.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new { Link = "http://media-portal.example/Home/PhotoDetail/" + culture + "/" + c.Id + "/" + c.Tag }).Distinct();
                    grid_PostConfide.DataSource = lPhotoCharactor.ToList();
                }
            }
            // Same caching, filter and Distinct as the photo branch, but it reads the Video entry
            // and uses the VideoDetail route with culture, Id and Tag.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 8)
            {
                if (_cache["Video"] == null)
                {
                    var lVideoDataContracts = _videoController.GetVideoDataContracts();
                    if (lVideoDataContracts.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("Video", lVideoDataContracts.ToList(), policy);
                    }
                }
                var lVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lVideo != null)
                {
                    var lVideoCharactor =
                        lVideo.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new { Link = "http://media-portal.example/Home/VideoDetail/" + culture + "/" + c.Id + "/" + c.Tag }).Distinct();
                    grid_PostConfide.DataSource = lVideoCharactor.ToList();
                }
            }
            // Story links put CategoryId before Id. Example: language 1, category 9, story Id 100
            // with Tag "t" gives a link ending in /NewsDetail/vi-VN/9/100/t. All three story
            // branches read and fill the same "News" entry, so whichever runs first loads it for
            // the others.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 9 || Convert.ToInt32(ddlCategory1.SelectedValue) == 10)
            {
                if (_cache["News"] == null)
                {
                    var lNewsDataContracts = _storyControllers.GetStoryDataContract();
                    if (lNewsDataContracts.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lNewsDataContracts.ToList(), policy);
                    }
                }
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews != null)
                {
                    var lNewsCharactor =
                        lNews.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new { Link = "http://media-portal.example/Home/NewsDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).Distinct();
                    grid_PostConfide.DataSource = lNewsCharactor.ToList();
                }
            }
            // Category ids 11 to 15 use the same story list and filter as the branch above, with
            // the StoryDetail route.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 11 || Convert.ToInt32(ddlCategory1.SelectedValue) == 12 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 13 || Convert.ToInt32(ddlCategory1.SelectedValue) == 14 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 15)
            {
                if (_cache["News"] == null)
                {
                    var lNewsDataContracts = _storyControllers.GetStoryDataContract();
                    if (lNewsDataContracts.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lNewsDataContracts.ToList(), policy);
                    }
                }
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews != null)
                {
                    var lNewsCharactor =
                        lNews.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new { Link = "http://media-portal.example/Home/StoryDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).
                            Distinct();
                    grid_PostConfide.DataSource = lNewsCharactor.ToList();
                }
            }
            // Category ids 16 to 19 use the same story list and filter, with the AngleSaidDetail
            // route.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 16 || Convert.ToInt32(ddlCategory1.SelectedValue) == 17 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 18 || Convert.ToInt32(ddlCategory1.SelectedValue) == 19)
            {
                if (_cache["News"] == null)
                {
                    var lStorysDataContracts = _storyControllers.GetStoryDataContract();
                    if (lStorysDataContracts.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lStorysDataContracts.ToList(), policy);
                    }
                }
                var lStorys = (List<RelaxStoryDataContract>)_cache["News"];
                if (lStorys != null)
                {
                    var lNewsCharactor =
                        lStorys.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new { Link = "http://media-portal.example/Home/AngleSaidDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).
                            Distinct();
                    grid_PostConfide.DataSource = lNewsCharactor.ToList();
                }
            }
            // Binding runs even when no branch matched. DataSource is then unset for this request,
            // so the grid shows no rows, for example while the "0" placeholder is selected.
            grid_PostConfide.DataBind();
        }
        /// <summary>
        /// Returns, as plain strings for the export, the same selection of links that LoadData
        /// binds, with no paging. It only reads the Photo, Video and News cache entries and never
        /// fills them. If an entry has expired since LoadData last ran, that branch adds nothing.
        /// The host part of these links is a separate literal from the one in LoadData, so changing
        /// one does not change the other.
        /// </summary>
        private List<string> GetListLink()
        {
            // Same language-to-culture mapping as LoadData: 1 gives vi-VN, 3 gives zh-CN, and
            // anything else gives en-US.
            var culture = Convert.ToInt32(ddlLanguage.SelectedValue) == 1
                ? "vi-VN"
                : (Convert.ToInt32(ddlLanguage.SelectedValue) == 3 ? "zh-CN" : "en-US");
            var lList = new List<string>();
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 6 || Convert.ToInt32(ddlCategory1.SelectedValue) == 7)
            {
                var lPhoto = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (lPhoto != null)
                {
                    var lPhotoCharactor =
                        lPhoto.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new ExportExcel { Link = "http://media-portal-net.example/Home/PhotoDetail/" + culture + "/" + c.Id + "/" + c.Tag }).Distinct();

                    // Copies each projected Link into the result list in query order.
                    var lstPhoto = lPhotoCharactor.ToList();
                    foreach (var p in lstPhoto)
                    {
                        lList.Add(p.Link);
                    }
                }
            }
            // Video links come from the Video entry with the same language, category and active
            // filter, using the VideoDetail route.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 8)
            {
                var lVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lVideo != null)
                {
                    var lVideoCharactor =
                        lVideo.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new ExportExcel { Link = "http://media-portal-net.example/Home/VideoDetail/" + culture + "/" + c.Id + "/" + c.Tag }).Distinct();

                    var lstVideo = lVideoCharactor.ToList();
                    foreach (var p in lstVideo)
                    {
                        lList.Add(p.Link);
                    }
                }
            }
            // Category ids 9 and 10 read the News entry and build NewsDetail links with culture,
            // CategoryId, Id and Tag.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 9 || Convert.ToInt32(ddlCategory1.SelectedValue) == 10)
            {
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews != null)
                {
                    var lNewsCharactor =
                        lNews.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new ExportExcel { Link = "http://media-portal-net.example/Home/NewsDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).Distinct();

                    var lvalueNews = lNewsCharactor.ToList();
                    foreach (var p in lvalueNews)
                    {
                        lList.Add(p.Link);
                    }
                }
            }
            // Category ids 11 to 15 build StoryDetail links from the News entry in the same
            // segment order.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 11 || Convert.ToInt32(ddlCategory1.SelectedValue) == 12 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 13 || Convert.ToInt32(ddlCategory1.SelectedValue) == 14 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 15)
            {
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews != null)
                {
                    var lNewsCharactor =
                        lNews.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new ExportExcel { Link = "http://media-portal-net.example/Home/StoryDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).
                            Distinct();

                    var lvalueNews = lNewsCharactor.ToList();
                    foreach (var p in lvalueNews)
                    {
                        lList.Add(p.Link);
                    }
                }
            }
            // Category ids 16 to 19 build AngleSaidDetail links from the News entry in the same
            // segment order.
            if (Convert.ToInt32(ddlCategory1.SelectedValue) == 16 || Convert.ToInt32(ddlCategory1.SelectedValue) == 17 ||
                Convert.ToInt32(ddlCategory1.SelectedValue) == 18 || Convert.ToInt32(ddlCategory1.SelectedValue) == 19)
            {
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews != null)
                {
                    var lNewsCharactor =
                        lNews.Where(
                            p =>
                                p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) &&
                                p.CategoryId ==
                                Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue)
                                    ? "0"
                                    : ddlCategory1.SelectedValue) &&
                                p.Active == (int)ActiveType.Actived).
                            Select(c => new ExportExcel { Link = "http://media-portal-net.example/Home/AngleSaidDetail/" + culture + "/" + c.CategoryId + "/" + c.Id + "/" + c.Tag }).
                            Distinct();

                    var lvalueNews = lNewsCharactor.ToList();
                    foreach (var p in lvalueNews)
                    {
                        lList.Add(p.Link);
                    }
                }
            }
            // Returns an empty list when the selected category id matches no branch or the needed
            // cache entry is missing.
            return lList;
        }
        /// <summary>
        /// Holds one link string; GetListLink projects each matching item into one of these before
        /// copying out the Link value.
        /// </summary>
        public class ExportExcel
        {
            public string Link;
        }
        /// <summary>
        /// Writes a script block straight into the response so the browser shows the text in an
        /// alert when the response loads.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + str + "');</script>");
        }
    }
}
