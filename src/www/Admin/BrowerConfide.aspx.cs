/*
 * Lets staff review stories whose Active value is ActiveType.NoAction, filtered by a chosen
 * language and category: they can edit one story, delete one language version from a grid row, or
 * delete checked rows in bulk. Story, user, menu and category lists are kept in the process-wide
 * MemoryCache and are reloaded from the controllers only when an entry is missing, while the
 * language list lives in the page Cache. Every write goes to storage first, then the same cached
 * list object is changed in place and stored again so its 27-hour expiry starts over. The selected
 * story's Id and language code are kept in Session by the row command, and a later Save postback
 * reads them back. On the first request Page_Load must build the language and category dropdowns
 * before LoadData, because LoadData filters on their selected values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using www.Controllers;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using Controllerss;
using Core.Contract.DataContract;

namespace www.Admin
{
    public partial class BrowerConfide : Page
    {

        // Static, but backed by Session, so each user keeps their own selection; a missing key reads as 0.
        private static int iLanguageCode
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["BrowerConfide.iLanguageCode"]); }
            set { HttpContext.Current.Session["BrowerConfide.iLanguageCode"] = value; }
        }
        /// <summary>
        /// MemoryCache.Default is one store for the whole process, so every session reads and
        /// changes the same cached lists.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
      
        /// <summary>
        /// ASP.NET builds a new page object for each request, so these controllers are created
        /// again on every request.
        /// </summary>
        private readonly StoryController _storyControllers = new StoryController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        private readonly MenuController _menuController = new MenuController();
        private readonly CategoryController _categoryController = new CategoryController();
        private readonly LanguageController _languageController = new LanguageController();
        private readonly LoginController _loginController = new LoginController();
        private readonly XMLClass _xmlClass=new XMLClass();

        protected void Page_Load(object sender, EventArgs e)
        {
             
            // The language list uses the page Cache with a 30-day sliding expiry and no absolute
            // expiry, because DateTime.MaxValue means none. An empty result is not stored, so the
            // query runs again on the next load.
            if (Cache["Language"] == null)
            {
                var data = _languageController.GetLanguageDataContracts();
                if (data.Any()) Cache.Insert("Language", data.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            // RowDataBound uses the user list to turn the user id in each row into a user name. An
            // empty result is not cached.
            if (_cache["UserClient"] == null)
            {
                var data = _loginController.GetAllClientUser();
                if (data.Any())
                {
                    var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("UserClient", data.ToList(), cacheItemPolicy);
                }
            }

            // The dropdowns are filled only on the first request, because LoadCategory adds items
            // without clearing them and ViewState keeps them across postbacks. Filling them again
            // would duplicate every entry.
            if (!IsPostBack)
            {
                var lists = (List<RelaxLanguageDataContract>)Cache["Language"];
                if (lists != null)
                {
                    // Only languages with Type 1 are offered. The value of each item is the
                    // language Id, and LoadData compares it with a story's Languagecode.
                    var languages = lists.Where(l => l.Type == 1);
                    Addlist(languages);
                }
                LoadCategory();
                // On the first request ddlLanguage still shows the placeholder "0", so the grid
                // lists only stories whose Languagecode is 0.
                LoadData();
            }

        }

        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Binds the grid again so it reads the current selections in ddlLanguage and
            // ddlCategory1.
            LoadData();
        }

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

        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // The new page index has to be set before LoadData, because DataBind decides which
                // rows to show from it. The data source is not kept between postbacks, so it must
                // be bound again.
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
                // The argument has the form "id_languagecode". For example, "42_2" sets _id to 42
                // and iLanguageCode to 2. Any argument without an underscore is ignored. Both
                // values go to Session, so a later Save postback edits the same story.
                var arr = e.CommandArgument.ToString().Split('_');
                if (arr.Length > 1)
                {
                    _id = Convert.ToInt32(arr[0]);
                    iLanguageCode = Convert.ToInt32(arr[1]);
                    var lstCat = (List<RelaxStoryDataContract>)_cache["News"];
                    if (lstCat == null) return;
                    // A story is found by the pair Id and Languagecode, because one Id can appear
                    // once for each language.
                    var item = lstCat.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                    if (item == null) return;
                    if (e.CommandName == "cmd_Detail")
                    {
                        txtname.Value = item.Name;
                        txtdecription.Value = item.Decription;
                        txtKeyword.Value = item.Keyword;
                        txtord.Value = item.Priority.ToString();
                        chkactive.Checked = (item.Active == 1);
                        ddlCategory.Value = item.CategoryId.ToString();
                        // Save stores Detail HTML-encoded, so it is decoded here before it goes
                        // into the editor.
                        txtDetail.Value = Server.HtmlDecode(item.Detail);
                        pncontrols.Visible = true;
                        pnviews.Visible = false;
                    }
                    else if (e.CommandName == "cmd_delete")
                    { 
                        // The row is deleted in storage first, then removed from the shared cached
                        // list.
                        DeleteLanguage(iLanguageCode);
                        lstCat.Remove(item);
                        // The image file is deleted only when no cached entry with the same Id is
                        // left in any language, so other language versions that may use that path
                        // keep it.
                        if (!lstCat.Any(p => p.Id == item.Id)) Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                        // Storing the list again keeps the same list object and starts its 27-hour
                        // expiry over.
                        _cache.Set("News", lstCat, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Xóa Thành Công");
                        // Clearing the Session id stops a later Save from aiming at the story that
                        // was just deleted.
                        _id = 0;
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows have the labels. For each one, the user id text is looked up in the
            // cached user list. If the cache is empty or has no match, the name label stays blank.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var userId = ((Label)e.Row.FindControl("lblUserId")).Text;
                if (!string.IsNullOrEmpty(userId))
                {
                    var lblUserName = (Label)e.Row.FindControl("lblUserName");
                    var user = (List<RelaxLoginsDataContract>)_cache["UserClient"];
                    if (user != null)
                    {
                        var item = user.FirstOrDefault(p => p.Id == Convert.ToInt32(userId));
                        if (item != null)
                        {
                            lblUserName.Text = item.UserName;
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
        /// Fills the staff-menu, menu and category cache entries if they are missing. Unlike the
        /// first two, categories are cached even when the result is empty.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var datas = _menuMemberController.GetMenuMemberDataContracts();
                if(datas.Any())
                {
                   var cacheItemPolicy = new CacheItemPolicy {AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)};
                  _cache.Set("StaffMenu", datas.ToList(), cacheItemPolicy);
                }              
            }

            if (_cache["Menu"] == null)
            {
                var datas = _menuController.GetMenuDataContracts();
                if (datas.Any())
                {
                    var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", datas.ToList(), cacheItemPolicy);
                }
            }

            if (_cache["Category"] == null)
            {
                var datas = _categoryController.GetCategoryDataContracts();
                var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                _cache.Set("Category", datas.ToList(), cacheItemPolicy);


            }
        }

        /// <summary>
        /// Builds both category dropdowns from language-1 categories that are active, are linked to
        /// an active language-1 menu, and whose menu is actively assigned to the staff member in
        /// Session["StaffId"]. If any of the three cached lists is missing, the method returns
        /// before adding even the placeholder.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();
            var liststaff = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var listmenu = (List<RelaxMenuDataContract>)_cache["Menu"];
            var lstCategory = (List<RelaxCategoryDataContract>)_cache["Category"];
           
            if (listmenu == null) return;
            if (liststaff == null) return;
            if (lstCategory == null) return;
            var lstcate = (from c in lstCategory
                           where c.Languagecode == 1 && c.Active==(int)ActiveType.Actived
                           join m in listmenu.Where(p => p.Languagecode==1 && p.Active==(int)ActiveType.Actived) on c.Id equals m.CategoryId
                           select new { c, m }
                into a
                           join s in liststaff.Where(p => p.MemberId == Convert.ToInt32(Session["StaffId"]) && p.Active == (int)ActiveType.Actived) on a.m.Id equals s.MenuId
                           select new { a.c.Id, a.c.Name, a.c.Type }).ToList();
            // The joins can return the same category more than once, for example through two
            // menus. The loop runs over a copy so that items can be removed from lstcate. With [A,
            // B, A], reaching A removes both copies and adds one back, giving [B, A]. Later checks
            // find only one A and change nothing.
            var listLoop = lstcate.ToList();
            foreach (var item in listLoop)
            {
                var arr = lstcate.Where(p => p.Id == item.Id).ToList();
                if (arr.Count > 1)
                {
                    var first = arr.FirstOrDefault();
                    foreach (var a in arr)
                    {
                        lstcate.Remove(a);
                    }
                    lstcate.Add(first);
                }
            }
            // The placeholder has the value "0". Save rejects it through its check that the value
            // is greater than zero.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));
            // When there are categories of type MenuType.Html, only those are listed at the top
            // level. Their children are categories whose Type equals the parent's Id and are shown
            // with a "--" prefix. Children are taken from the full language-1 list without
            // checking Active or staff rights. If there are no such categories, a flat list is
            // shown instead.
            var lstParent = lstcate.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (lstParent.Any())
            {
                foreach (var item in lstParent)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    var lstChild = lstCategory.Where(p => p.Type == item.Id && p.Languagecode==1 ).ToList();
                    if (lstChild.Any())
                    {
                        foreach (var smalls in lstChild)
                        {
                            ddlCategory1.Items.Add(new ListItem("--" + smalls.Name, smalls.Id.ToString()));
                            ddlCategory.Items.Add(new ListItem("--" + smalls.Name, smalls.Id.ToString()));

                        }
                    }
                }
            }
            else
            {
                foreach (var item in lstcate)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }

        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            // The list is cleared first, so calling this again replaces the items instead of
            // adding more.
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var li = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(li);
            }
        }

        private void Save()
        {
            try
            {

                // All six fields are required. If any one is empty, the user gets a message and
                // nothing is saved.
                if (string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txtord.Value) || string.IsNullOrEmpty(ddlCategory.Value) || string.IsNullOrEmpty(txtdecription.Value) || string.IsNullOrEmpty(txtDetail.Value) || string.IsNullOrEmpty(txtKeyword.Value))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                // A value that is not a number throws here, and the catch below shows that
                // exception's message.
                if (Convert.ToInt32(ddlCategory.Value) <= 0)
                {
                    Message("Bạn phải chọn Danh mục.");
                    return;
                }
                var lListStory = (List<RelaxStoryDataContract>)_cache["News"];
                var check = chkactive.Checked ? 1 : 0;
                var filepath = "Images/News/";
                var file = fuUpload.PostedFile;
                if (file != null)
                {
                    var fileName = System.IO.Path.GetFileName(file.FileName);
                    // The image check runs only when a file name was sent. The extension comes
                    // from the client's file name, and PostConfide.IsImageFile makes the decision.
                    if (!string.IsNullOrEmpty(fileName) && !PostConfide.IsImageFile(file, new System.IO.FileInfo(fileName).Extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                    List<RelaxStoryDataContract> lists = new List<RelaxStoryDataContract>();
                    if (lListStory == null) return;
                    // The story being edited is the one the row command stored in Session. If the
                    // cache is missing or the story is no longer in it, the method returns without
                    // a message.
                    var first = lListStory.FirstOrDefault(p => p.Id == _id && p.Languagecode == iLanguageCode);
                    if (first == null) return;
                    var lastImage = first.Image;
                    // An upload named "a.jpg" gives "Images/News/a.jpg". With no file name, the
                    // story keeps its current image path.
                    filepath = string.IsNullOrEmpty(fileName) ? first.Image : filepath + fileName;
                    // Userid, Date, View, Report and Like are copied from the cached story so the
                    // update keeps them. UserBrower records the current staff member. Tag is built
                    // from ConvertToUnSign of the name, with apostrophes and dots removed and
                    // spaces turned into hyphens.
                    var model = new RelaxStoryDataContract
                    {
                        Id = _id,
                        Active = check,
                        Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                        Keyword = txtKeyword.Value,
                        Name = txtname.Value,
                        Tag = Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                        Decription = txtdecription.Value,
                        Languagecode = iLanguageCode,
                        Detail = Server.HtmlEncode(txtDetail.Value),
                        IsDefault = 0,
                        Image = filepath,
                        CategoryId = Convert.ToInt32(ddlCategory.Value),
                        Userid = first.Userid,
                        UserBrower = Convert.ToInt32(Session["StaffId"]),
                        Date = first.Date,
                        View=first.View,
                        Report=first.Report,
                        Like=first.Like                                  
                    };
                    lists.Add(model);
                    // File changes happen only after the update succeeds. The old image is deleted
                    // before the new one is saved, so an upload with the same path replaces it. If
                    // the update returns false, nothing else happens and no message is shown.
                    if (_storyControllers.Update(lists))
                    {
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            Utilities.DeleteFile(Server.MapPath("~/" + lastImage));
                            file.SaveAs(Server.MapPath("~/" + filepath));
                        }
                        var url = string.Empty;
                        // lists holds exactly one model, so lists[0] is the current item. If the
                        // cached story is found it is updated in place, otherwise the model is
                        // appended. Either way the change lands in the shared cached list.
                        foreach (var item in lists)
                        {
                            
                            var userListStory = lListStory.FirstOrDefault(p => p.Id == item.Id && p.Languagecode==item.Languagecode);
                            if (userListStory!=null)
                            {
                                userListStory.Name = item.Name;                                                                
                                userListStory.Tag = item.Tag;
                                userListStory.Priority = lists[0].Priority;                               
                                userListStory.Keyword = item.Keyword;
                                userListStory.Decription = item.Decription;
                                userListStory.Active = lists[0].Active;
                                userListStory.Image = lists[0].Image;
                                userListStory.Detail = item.Detail;
                                userListStory.Userid = lists[0].Userid;
                                userListStory.IsDefault = lists[0].IsDefault;
                                userListStory.CategoryId = lists[0].CategoryId;
                                userListStory.UserBrower = lists[0].UserBrower;
                            }
                            else
                            {
                                item.Priority = lists[0].Priority;
                                item.Active = lists[0].Active;
                                item.Image = lists[0].Image;
                                item.Userid = lists[0].Userid;
                                item.IsDefault = lists[0].IsDefault;
                                item.CategoryId = lists[0].CategoryId;
                                item.UserBrower = lists[0].UserBrower;
                                item.View=lists[0].View;
                                item.Report=lists[0].Report;
                                lListStory.Add(item);     
                               
                            }                          
                            // CategoryId 9–10, 11–15 and 16–19 choose three different detail
                            // routes. The language segment is vi-VN for code 1, en-US for code 2
                            // and zh-CN otherwise. For example, language 2, category 12, id 42 and
                            // tag "a-b" end in "StoryDetail/en-US/12/42/a-b". For any other
                            // category, url stays empty.
                            if ( lists[0].CategoryId == 9 ||  lists[0].CategoryId == 10)
                            {
                                url = "http://www.site.example/Home/NewsDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                            }
                            if ( lists[0].CategoryId == 11 ||  lists[0].CategoryId == 12 ||  lists[0].CategoryId == 13 ||  lists[0].CategoryId == 14 || lists[0].CategoryId == 15)
                            {
                                url = "http://www.site.example/Home/StoryDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                            }
                            if (lists[0].CategoryId == 16 || lists[0].CategoryId == 17 || lists[0].CategoryId == 18 || lists[0].CategoryId == 19)
                            {
                                url = "http://www.site.example/Home/AngleSaidDetail/" + (item.Languagecode == 1 ? "vi-VN" : item.Languagecode == 2 ? "en-US" : "zh-CN") + "/" + item.CategoryId + "/" + item.Id + "/" + item.Tag;
                            }

                            lblMessageLink.InnerHtml += "<div>" + url + "</div>";
                            // Passes the URL to the XML writer together with today's short date
                            // and the fixed strings "hourly" and "1".
                            _xmlClass.WriteUrl(url, DateTime.Now.ToShortDateString(), "hourly", "1");
                            pnLink.Visible = true;
                        }
                       
                     
                        // Storing the list again starts its 27-hour expiry over. The object was
                        // already changed in place above.
                        _cache.Set("News", lListStory, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });

                        Message("Sửa Thành Công !");
                        // Clears the selection, returns to the list panel and binds again. The
                        // edited story stays in the grid only while its Active value is still
                        // NoAction.
                        _id = 0;
                        pncontrols.Visible = false;
                        pnviews.Visible = true;
                        LoadData();

                    }
                   
                }
                else
                {
                    // This branch runs only when there is no posted file object at all.
                    Message("Bạn phải chọn ảnh !");
                }

            }
            
            catch (Exception ex)
            {
                // Exceptions from Save itself appear as an alert with the exception text.
                Message(ex.Message);
            }
        }

        private void Back()
        {
            // Shows the list again and clears the Session id, so a later Save does not reuse the
            // old selection.
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _id = 0;
            LoadData();
        }

        /// <summary>
        /// Like iLanguageCode, this value is stored per user in Session. A missing key reads as 0,
        /// which DeleteLanguage treats as no selection.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["BrowerConfide._id"]); }
            set { HttpContext.Current.Session["BrowerConfide._id"] = value; }
        }
        /// <summary>
        /// Deletes one language version of the selected story, and only when both the language code
        /// and _id are positive. The current staff id is passed along with it.
        /// </summary>
        private void DeleteLanguage(int iLanguagecode)
        {
            if (iLanguagecode > 0)
            {
                if (_id > 0)
                {
                    _storyControllers.Delete(new List<long> { _id }, iLanguagecode, Convert.ToInt32(Session["StaffId"]));                   
                }
            }
        }

        /// <summary>
        /// Collects the ids of the checked rows on the current grid page only, then deletes those
        /// ids for the language selected in ddlLanguage. The delete call is made even if no row is
        /// checked.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_PostConfide.Rows.Count > 0)
                {
                    var count = 0;
                    var ids = new List<long>();
                    for (int i = 0; i < grid_PostConfide.Rows.Count; i++)
                    {
                        var chkselect = ((CheckBox)grid_PostConfide.Rows[i].FindControl("chkselect")).Checked;
                        if (chkselect)
                        {
                            var id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                            // Each row id is parsed as an int and then widened to long for the id
                            // list.
                            ids.Add(Convert.ToInt32(id));
                        }
                    }
                    if (_storyControllers.Delete(ids, Convert.ToInt32(ddlLanguage.SelectedValue),Convert.ToInt32( Session["StaffId"])))
                    {
                        var stories = (List<RelaxStoryDataContract>)_cache["News"];
                        if (stories.Any())
                        {
                            foreach (var i in ids)
                            {
                                // Cache entries are matched on Id and the selected language, the
                                // same key the storage delete used.
                                var item = stories.FirstOrDefault(p => p.Id == i && p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue));
                                if (item != null)
                                {
                                    stories.Remove(item);
                                    // As in the row delete, the image file goes only when no
                                    // cached entry of that Id is left in any language.
                                    if (!stories.Any(p => p.Id == i)) Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                                }
                                // count goes up for every selected id, whether or not a cached
                                // entry was found, as long as the cached list is not empty.
                                count ++;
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
                        // Stores the shared list again to restart its expiry, then binds the grid
                        // again.
                        _cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();

                    }
                }
            }
            catch
            {
            }

        }

        public void LoadData()
        {
            // DataSourceID is cleared because a GridView cannot have both DataSourceID and
            // DataSource set.
            grid_PostConfide.DataSourceID = null;
            if (_cache["News"] == null)
            {
                var dt = _storyControllers.GetStoryDataContract();
                if (dt.Any())
                {
                    var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("News", dt.ToList(), cacheItemPolicy);
                }
            }
            var lList = (List<RelaxStoryDataContract>)_cache["News"];
            if (lList != null)
            {
                // Keeps stories in the selected language, in the category from ddlCategory1 (an
                // empty value counts as "0"), and whose Active equals ActiveType.NoAction.
                var lListFiltered = lList.Where(p => p.Languagecode == Convert.ToInt32(ddlLanguage.SelectedValue) && p.CategoryId == Convert.ToInt32(string.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue) && p.Active == (int)ActiveType.NoAction);
                // The projection leaves out Detail and the other fields the grid does not use.
                // Distinct then removes rows that are equal on every projected field.
                var data = lListFiltered.Select(c => new { c.Active, c.Decription, c.Id, c.Keyword, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Date, c.Userid }).Distinct().ToList();
                grid_PostConfide.DataSource = data;
            }


            // When the cache is still empty, the grid is bound without new data.
            grid_PostConfide.DataBind();
        }

        private void Message(string str)
        { 
            // The script is written straight into the response. JavaScriptStringEncode escapes
            // quotes and backslashes, so text such as O'Neil stays inside the single-quoted
            // string.
            Response.Write("<script>alert('"+HttpUtility.JavaScriptStringEncode(str)+"');</script>");
        }
    }
}
