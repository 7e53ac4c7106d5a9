/*
 * Runs the admin screen where users with role 1 or 2 list, reorder, create and edit menus and
 * their translations. Menu, category and language lists are read from caches filled on first use,
 * so edits update the store through the controllers and then patch the cached lists in place.
 * Per-user editing state (insert flag, edited Id, translation rows, edit-language flag) lives in
 * Session, and the panel shown is switched by toggling the Visible flags on pnwrapView, pnview,
 * pnposition and pnControl. A typical edit runs as follows: a grid command fills the form and the
 * translation list, translations are added or changed in Session, and SaveMenu sends the primary
 * row plus translations and then merges them into the cached "Menu" list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;
using www.Controllerss;
using www.Core.Entity.Data;
using System.Runtime.Caching;

namespace www.Admin
{
    /// <summary>
    /// Only one of the view, reorder and form panels is shown at a time. Every handler reads shared
    /// lists from the caches and per-user state from Session, so each postback rebuilds what it
    /// needs from those two places.
    /// </summary>
    public class Menu : Page
    {
        private readonly LanguageController _languageController = new LanguageController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.CategoryController _categoryController = new global::Controllerss.CategoryController();
        /// <summary>
        /// MemoryCache.Default is process-wide, so the "Menu" and "Category" lists kept here are
        /// shared by every user and request, and changing a cached row is seen by all sessions at
        /// once. The "Language" list is kept in the page's own Cache instead.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// Although static, this reads and writes Session on every access, so each user keeps a
        /// separate value. It holds the translation rows (language code other than 1) being edited
        /// before save, and null means they have not been loaded yet.
        /// </summary>
        private static List<RelaxMenuDataContract> _lmMenuDataContracts
        {
            get { return HttpContext.Current.Session["Admin.Menu.LanguageItems"] as List<RelaxMenuDataContract>; }
            set { HttpContext.Current.Session["Admin.Menu.LanguageItems"] = value; }
        }
        /// <summary>
        /// True while the form is creating a new menu. A missing or non-bool session value reads as
        /// false.
        /// </summary>
        private static bool _insert
        {
            get
            {
                var value = HttpContext.Current.Session["Admin.Menu.InsertNewMenu"];
                return value is bool && (bool)value;
            }
            set { HttpContext.Current.Session["Admin.Menu.InsertNewMenu"] = value; }
        }
        /// <summary>
        /// Id of the menu being edited, or 0 when none. The setter boxes a long, so the `is long`
        /// test matches, and anything else reads as 0.
        /// </summary>
        private static long _id
        {
            get
            {
                var value = HttpContext.Current.Session["Admin.Menu.Id"];
                return value is long ? (long)value : 0;
            }
            set { HttpContext.Current.Session["Admin.Menu.Id"] = value; }
        }
        /// <summary>
        /// When true, adding a translation for a language already in the list overwrites that row.
        /// When false, the add is rejected.
        /// </summary>
        private static bool _editLanguage
        {
            get
            {
                var value = HttpContext.Current.Session["Admin.Menu.EditLanguage"];
                return value is bool && (bool)value;
            }
            set { HttpContext.Current.Session["Admin.Menu.EditLanguage"] = value; }
        }

        /// <summary>
        /// Controls declared in the markup, matched to these fields by ID.
        /// </summary>
        protected ScriptManager ScriptManager1;
        protected HtmlGenericControl pnwrapView;
        protected DropDownList ddlTypeMenu;
        protected HtmlGenericControl pnview;
        protected LinkButton lbtinsert1;
        protected LinkButton lbtord1;
        protected LinkButton lbtrefresh1;
        protected GridView grid_menu;
        protected LinkButton lbtInsert2;
        protected LinkButton lbtord2;
        protected LinkButton lbtrefress2;
        protected HtmlGenericControl pnposition;
        protected LinkButton lbtsave3;
        protected LinkButton lbtback3;
        protected HtmlSelect ddlmenu;
        protected HtmlInputText txtord2;
        protected LinkButton lbtsave4;
        protected LinkButton lbtback4;
        protected HtmlGenericControl pnControl;
        protected LinkButton lbtSave5;
        protected LinkButton lbtdonew1;
        protected LinkButton lbtback5;
        protected AjaxControlToolkit.TabContainer TabContainer1;
        protected AjaxControlToolkit.TabPanel tabmmenuinfo;
        protected DropDownList ddlCategory;
        protected DropDownList ddlType;
        protected HtmlInputText txtName;
        protected DropDownList ddlParent;
        protected HtmlInputText txtLink;
        protected DropDownList ddlTarget;
        protected HtmlInputText txtKeyword;
        protected HtmlTextArea txtDecription;
        protected HtmlInputText txtOrd;
        protected HtmlInputCheckBox chkActive;
        protected AjaxControlToolkit.TabPanel tabLanguageOther;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList ddlLanguage;
        protected HtmlInputText txtNameValue;
        protected HtmlInputText txtKeywordValue;
        protected HtmlTextArea txtDecriptionValue;
        protected HtmlInputButton btnThem;
        protected GridView grvNgonngu;
        protected LinkButton lbtSave6;
        protected LinkButton lbtdonew2;
        protected LinkButton lbtback6;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns a missing role into 0, so an unauthenticated session fails
            // this check. Response.Redirect ends the response, so the rest of the load does not
            // run.
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // Cached with no absolute expiry and a 30-day sliding expiry. An empty result is not
            // cached, so the next load asks the controller again.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any()) Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            if (!IsPostBack)
            {
                var lLanguageDataContracts = (List<RelaxLanguageDataContract>)Cache["Language"];
                IEnumerable<RelaxLanguageDataContract> lData;
                if (lLanguageDataContracts != null)
                {
                    // Language 1 is the primary language, edited in the main form fields, so only
                    // the other languages with Type 1 are offered for translations.
                    lData = lLanguageDataContracts.Where(l => l.Id != 1 && l.Type == 1);
                    Addlist(lData);
                }
                LoadCategory();
                // LoadData must run first: it fills the "Menu" cache when empty. Without it lMenu
                // could be null and both dropdowns would hold only the placeholder.
                LoadData();
                var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                // AddListMenu filters by the current ddlType value, so on first load the parent
                // list matches the default type.
                AddListMenu(lMenu);
                AddList(lMenu);
            }
        }

        /// <summary>
        /// Opens the form in insert mode and clears any translation rows left in Session. Donew
        /// runs before the clear and also rebuilds the parent list.
        /// </summary>
        protected void lbtInsert_Click(object sender, EventArgs e)
        {
            try
            {
                pnwrapView.Visible = false;
                pnview.Visible = false;
                pnposition.Visible = false;
                pnControl.Visible = true;
                _insert = true;
                _editLanguage = false;
                Donew();
                _lmMenuDataContracts = null;
                grvNgonngu.DataSource = null;
                grvNgonngu.DataBind();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Back resets all Session editing state and returns to the grid.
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


        /// <summary>
        /// Rebinds the grid from the cache, which triggers no reload from the store unless the
        /// cache has expired.
        /// </summary>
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

        /// <summary>
        /// Switches from the grid to the reorder panel.
        /// </summary>
        protected void lbtOrder_Click(object sender, EventArgs e)
        {
            try
            {
                Order();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the order typed on the reorder panel.
        /// </summary>
        protected void lbtSave_Click(object sender, EventArgs e)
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
        /// Unlike the other handlers, this one shows the exception text to the user.
        /// </summary>
        protected void lbtSaveMenu_Click(object sender, EventArgs e)
        {
            try
            {
                SaveMenu();
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }
        /// <summary>
        /// The grid has no stored data source, so paging must rebind through LoadData.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                grid_menu.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CommandArgument carries the menu Id for both commands.
        /// </summary>
        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                switch (e.CommandName)
                {
                    case "cmd_active":
                        var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                        if (lMenu == null) return;
                        // Only the language-1 row is toggled. Active 1 becomes 0, and any other
                        // value becomes 1.
                        var item = lMenu.FirstOrDefault(p => p.Id == Convert.ToInt32(e.CommandArgument) && p.Languagecode == 1);
                        if (item == null) return;
                        item.Active = item.Active == 1 ? 0 : 1;
                        // The cache is set again only when the store accepts the change. Setting
                        // the same list renews its 27-hour expiry.
                        if (_menuController.Update(new List<RelaxMenuDataContract> { item }))
                        {
                            _cache.Set("Menu", lMenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            LoadData();
                            Message("Cập nhật Thành Công");
                        }
                        break;
                    case "cmd_edit":
                        // Kept in Session so that later translation edits and SaveMenu know which
                        // menu is open.
                        _id = Convert.ToInt32(e.CommandArgument);
                        var lMenus = (List<RelaxMenuDataContract>)_cache["Menu"];
                        if (lMenus == null) return;
                        var menu = lMenus.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                        if (menu == null) return;
                        txtDecription.Value = menu.Decription;
                        txtKeyword.Value = menu.Keyword;
                        txtLink.Value = menu.Link;
                        txtName.Value = menu.Name;
                        txtOrd.Value = menu.Ord.ToString();
                        // a category or parent missing from the lists (inactive, or another type's) leaves "---Chọn---"
                        ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(menu.CategoryId.ToString()));
                        // The type must be set before AddListMenu, because the parent list is
                        // filtered by ddlType.
                        ddlType.SelectedValue = menu.Type.ToString();
                        AddListMenu(lMenus);
                        // A null Parent maps to "0", the placeholder, which marks a root menu.
                        ddlParent.SelectedIndex = ddlParent.Items.IndexOf(ddlParent.Items.FindByValue(menu.Parent ?? "0"));
                        ddlParent.Enabled = (menu.Type != 2);
                        ddlTarget.SelectedValue = menu.Target;
                        chkActive.Checked = (menu.Active == 1);

                        // copies, so that translation edits reach the cache only when saved
                        var liMenuDataContracts = lMenus.Where(p => p.Id == _id && p.Languagecode != 1).Select(p => p.Copy()).ToList();
                        _lmMenuDataContracts = liMenuDataContracts;
                        grvNgonngu.DataSource = _lmMenuDataContracts;
                        grvNgonngu.DataBind();
                        pnControl.Visible = true;
                        pnposition.Visible = false;
                        pnview.Visible = false;
                        pnwrapView.Visible = false;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A type change in the grid filter rebuilds both the grid and the reorder dropdown from
        /// the cached list.
        /// </summary>
        protected void ddlTypeMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadData();
                //Add List Menu.
                var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                AddList(lMenu);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Menus of type 2 take no parent, so the parent dropdown is disabled. In either case the
        /// list is rebuilt so that it shows only menus of the newly chosen type.
        /// </summary>
        protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                if (Convert.ToInt32(ddlType.SelectedValue) == 2)
                {
                    ddlParent.Enabled = false;
                    AddListMenu(lMenu);
                }
                else
                {
                    ddlParent.Enabled = true;
                    AddListMenu(lMenu);
                }
            }
            catch (Exception)
            {
            }
        }

        protected void lbtDonew_Click(object sender, EventArgs e)
        {
            try
            {
                Donew();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// _id is 0 when inserting, which sends InsertLanguageCode down its new-menu path. The edit
        /// flag is cleared afterwards, so adding the same language again is rejected until a row is
        /// picked for edit.
        /// </summary>
        protected void btnThemValue_Click(object sender, EventArgs e)
        {
            try
            {
                var lMenu = (List<RelaxMenuDataContract>) _cache["Menu"];
                InsertLanguageCode(lMenu, _id);
                txtKeywordValue.Value = txtNameValue.Value = txtDecriptionValue.Value = string.Empty;
                _editLanguage = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CommandArgument is a language code. A code with no row in the Session list is ignored.
        /// </summary>
        protected void grvNgonngu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                var item = _lmMenuDataContracts.FirstOrDefault(p => p.Languagecode == Convert.ToInt32(e.CommandArgument));
                if (item == null) return;
                if (e.CommandName == "cmd_edit")
                {
                    EditLanguage(Convert.ToInt32(e.CommandArgument));
                    _editLanguage = true;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    DeleteLanguage(Convert.ToInt32(e.CommandArgument));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the parent Id and category Id shown in each row with their names taken from the
        /// caches.
        /// </summary>
        protected void grid_menu_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    var menuId = ((Label)e.Row.FindControl("lblParent")).Text;
                    var catId = ((Label)e.Row.FindControl("lblCategoryId")).Text;
                    if (!string.IsNullOrEmpty(menuId) && Convert.ToInt32(menuId) > 0)
                    {
                        var lstMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                        // Takes the first cached row with that Id, whatever its language.
                        var item = lstMenu.FirstOrDefault(p => p.Id == Convert.ToInt32(menuId));
                        if (item != null)
                        {
                            var lblParent = (Label)e.Row.FindControl("lblParentDisplay");
                            lblParent.Text = item.Name;
                        }
                    }
                    if (!string.IsNullOrEmpty(catId) && Convert.ToInt32(catId) > 0)
                    {
                        var lstCategory = (List<RelaxCategoryDataContract>)_cache["Category"];
                        if (lstCategory != null)
                        {
                            var item = lstCategory.FirstOrDefault(p => p.Id == Convert.ToInt32(catId));
                            if (item != null)
                            {
                                var lblCategoryName = (Label)e.Row.FindControl("lblCategoryName");
                                lblCategoryName.Text = item.Name;
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fills the category dropdown from the shared cache, loading it from the store on a miss.
        /// An empty store result is not cached.
        /// </summary>
        private void LoadCategory()
        {
            if (_cache["Category"] == null)
            {
                var lstCategory = _categoryController.GetCategoryDataContracts();
                if (lstCategory.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Category", lstCategory.ToList(), policy);
                }
            }
            ddlCategory.Items.Clear();
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));
            var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
            if (lCategories != null)
            {
                // Builds a two-level tree: categories with Type <= 0 are roots, and a child's Type
                // equals its parent's Id. For example, Id 5 with Type 0 is listed as "Name", and
                // Id 9 with Type 5 follows it as "--Name". Deeper levels and inactive or
                // non-primary-language rows are not listed.
                List<RelaxCategoryDataContract> lActiveCategories = lCategories.Where(p => p.Languagecode == 1 && p.Active == (int)ActiveType.Actived).ToList();
                foreach (var item in lActiveCategories.Where(p => p.Type <= 0).ToList())
                {
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    var lCat = lActiveCategories.Where(p => p.Type == item.Id).ToList();
                    if (lCat.Any())
                    {
                        foreach (var item1 in lCat)
                        {

                            ddlCategory.Items.Add(new ListItem("--" + item1.Name, item1.Id.ToString()));
                        }
                    }
                }
            }
        }
        private void Save()
        {
            // The placeholder value is "0", not empty, so it passes this check. It then matches no
            // menu below, and nothing is saved and no message shows.
            if (string.IsNullOrEmpty(ddlmenu.Value))
            {
                Message("bạn phải chọn menu cần sắp xếp.");
            }
            else if (string.IsNullOrEmpty(txtord2.Value))
            {
                Message("Nhập vào thứ tự của menu bạn muốn sắp xếp lại.");
            }
            else
            {
                int iOrd;
                if (!int.TryParse(txtord2.Value, out iOrd))
                {
                    Message("bạn phải nhập vào là số nguyên.");
                }
                else
                {
                    var lstMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                    var item =
                        lstMenu.FirstOrDefault(
                            p =>
                            p.Id == Convert.ToInt32(string.IsNullOrEmpty(ddlmenu.Value) ? "0" : ddlmenu.Value));
                    if (item != null)
                    {
                        // the order is the menu's, so each language's cached row takes it
                        foreach (var row in lstMenu.Where(p => p.Id == item.Id)) row.Ord = iOrd;
                        if (_menuController.Update(new List<RelaxMenuDataContract> { item }))
                        {
                            _cache.Set("Menu", lstMenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            Message("Sắp xếp thành công.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the form and then either creates the menu with its translations or updates an
        /// existing one, keeping the cached "Menu" list in step. Validation order: all text fields,
        /// then the category (type 1 only), then a numeric order, then the parent when the parent
        /// list is enabled.
        /// </summary>
        private void SaveMenu()
        {
            if (string.IsNullOrEmpty(txtName.Value) || string.IsNullOrEmpty(txtLink.Value) ||
                string.IsNullOrEmpty(txtKeyword.Value) || string.IsNullOrEmpty(txtDecription.Value) ||
                string.IsNullOrEmpty(txtOrd.Value))
            {
                Message("bạn phải nhập đầy đủ các gợi ý trên.");
            }
            else
            {
                // Only type 1 menus must have a category. For other types the value may stay 0.
                if (Convert.ToInt32(ddlType.SelectedValue) == 1)
                {
                    if (Convert.ToInt32(ddlCategory.SelectedValue) <= 0)
                    {
                        Message("bạn phải chưa chọn danh mục.");
                        return;
                    }
                }
                int iOrd;
                if (!int.TryParse(txtOrd.Value, out iOrd))
                {
                    Message("Thứ tự nhập vào phải là số.");
                }
                else if (ddlParent.Enabled && Convert.ToInt32(ddlParent.SelectedValue) <= 0)
                {
                    Message("bạn phải chọn menu cha.");
                }
                else
                {
                    var lstMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                    // The insert path. The primary row uses language code 1, and any translation
                    // rows from Session are appended after it, so lDataContracts[0] is always the
                    // primary row.
                    if (_insert)
                    {
                        var lDataContracts = new List<RelaxMenuDataContract>();
                        // Tag is the name with spaces turned into hyphens, so "About us" becomes
                        // "About-us".
                        var item = new RelaxMenuDataContract
                        {
                            Name = txtName.Value,
                            Tag = txtName.Value.Replace(' ', '-'),
                            Keyword = txtKeyword.Value,
                            Decription = txtDecription.Value,
                            Ord = iOrd,
                            Active = chkActive.Checked ? 1 : 0,
                            Target = ddlTarget.SelectedValue,
                            Link = txtLink.Value,
                            CategoryId = Convert.ToInt32(ddlCategory.SelectedValue),
                            Languagecode = 1,
                            Type = Convert.ToInt32(ddlType.SelectedValue)
                        };
                        // Parent is stored only when the list is enabled and a real menu is
                        // chosen. Otherwise it stays null, which AddListMenu treats as a root.
                        if (!string.IsNullOrEmpty(ddlParent.SelectedValue) && Convert.ToInt32(ddlParent.SelectedValue) > 0 && ddlParent.Enabled) item.Parent = ddlParent.SelectedValue;
                        lDataContracts.Add(item);
                        if (_lmMenuDataContracts != null)
                        {
                            lDataContracts.AddRange(_lmMenuDataContracts);
                        }
                        // Add returns one Id for the whole set. The loop then gives every row that
                        // Id plus the primary row's shared fields, so the cached translation rows
                        // match the primary.
                        var iResult = _menuController.Add(lDataContracts);
                        foreach (var ite in lDataContracts)
                        {
                            ite.Id = iResult;
                            ite.Link = lDataContracts[0].Link;
                            ite.Ord = lDataContracts[0].Ord;
                            ite.Parent = lDataContracts[0].Parent;
                            ite.Target = lDataContracts[0].Target;
                            ite.CategoryId = lDataContracts[0].CategoryId;
                            ite.Active = lDataContracts[0].Active;
                            ite.Type = lDataContracts[0].Type;
                        }
                        // The cache may have expired or held nothing, so a new list is started
                        // before appending.
                        if (lstMenu == null) lstMenu = new List<RelaxMenuDataContract>();
                        lstMenu.AddRange(lDataContracts);
                        _cache.Set("Menu", lstMenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Message("Thêm thành công !");
                        // Clears insert mode and the Session translations so the next form starts
                        // empty.
                        _insert = false;
                        LoadData();
                        _lmMenuDataContracts = null;
                        grvNgonngu.DataSource = null;
                        grvNgonngu.DataBind();
                        pnControl.Visible = false;
                        pnwrapView.Visible = true;
                        pnview.Visible = true;
                    }
                    else
                    {
                        // The edit path. It builds the same rows as insert, but uses the stored
                        // _id.
                        var lDataContracts = new List<RelaxMenuDataContract>();
                        var item = new RelaxMenuDataContract
                        {
                            Id = _id,
                            Name = txtName.Value,
                            Tag = txtName.Value.Replace(' ', '-'),
                            Keyword = txtKeyword.Value,
                            Decription = txtDecription.Value,
                            Ord = iOrd,
                            Active = chkActive.Checked ? 1 : 0,
                            Target = ddlTarget.SelectedValue,
                            Link = txtLink.Value,
                            CategoryId = Convert.ToInt32(ddlCategory.SelectedValue),
                            Languagecode = 1,
                            Type = Convert.ToInt32(ddlType.SelectedValue)
                        };
                        if (!string.IsNullOrEmpty(ddlParent.SelectedValue) && Convert.ToInt32(ddlParent.SelectedValue) > 0 && ddlParent.Enabled) item.Parent = ddlParent.SelectedValue;
                        lDataContracts.Add(item);
                        if (_lmMenuDataContracts != null)
                        {
                            lDataContracts.AddRange(_lmMenuDataContracts);
                        }
                        // The cache is merged only after the store accepts the update.
                        if (_menuController.Update(lDataContracts))
                        {
                            foreach (var it in lDataContracts)
                            {
                                // Rows are matched on the pair (Id, language). Text fields come
                                // from each row, and shared fields always come from the primary
                                // row.
                                var itemBeUpdate = lstMenu.FirstOrDefault(p => p.Id == it.Id && p.Languagecode == it.Languagecode);
                                if (itemBeUpdate != null)
                                {
                                    itemBeUpdate.Keyword = it.Keyword;
                                    itemBeUpdate.Decription = it.Decription;
                                    itemBeUpdate.Link = lDataContracts[0].Link;
                                    itemBeUpdate.Name = it.Name;
                                    itemBeUpdate.Ord = lDataContracts[0].Ord;
                                    itemBeUpdate.Parent = lDataContracts[0].Parent; 
                                    itemBeUpdate.Tag = it.Tag;
                                    itemBeUpdate.Target = lDataContracts[0].Target;
                                    itemBeUpdate.CategoryId = lDataContracts[0].CategoryId;
                                    itemBeUpdate.Active = lDataContracts[0].Active;
                                    itemBeUpdate.Type = lDataContracts[0].Type;
                                }
                                else
                                {
                                    // A translation added during this edit has no cached row yet.
                                    // It takes the menu Id and shared fields from the primary row
                                    // and is appended.
                                    it.Id = lDataContracts[0].Id;
                                    it.Link = lDataContracts[0].Link;
                                    it.Ord = lDataContracts[0].Ord;
                                    it.Parent = lDataContracts[0].Parent;
                                    it.Target = lDataContracts[0].Target;
                                    it.CategoryId = lDataContracts[0].CategoryId;
                                    it.Active = lDataContracts[0].Active;
                                    it.Type = lDataContracts[0].Type;
                                    lstMenu.Add(it);
                                }
                            }
                            Message("Sửa thành công !");
                            _cache.Set("Menu", lstMenu, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            LoadData();
                            // Dropping the Session list means the rows just added to the cache are
                            // no longer referenced from Session.
                            _lmMenuDataContracts = null;
                            grvNgonngu.DataSource = null;
                            grvNgonngu.DataBind();
                            pnControl.Visible = false;
                            pnposition.Visible = false;
                            pnwrapView.Visible = true;
                            pnview.Visible = true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Adds or updates one translation row in the Session list from the translation inputs,
        /// then rebinds grvNgonngu. Nothing reaches the store until SaveMenu runs.
        /// </summary>
        private void InsertLanguageCode(IEnumerable<RelaxMenuDataContract> lData, long iD = 0)
        {
            // Value 0 is the placeholder, so a language must actually be chosen.
            if (!string.IsNullOrEmpty(ddlLanguage.SelectedValue) && Convert.ToInt32(ddlLanguage.SelectedValue) > 0)
            {
                if (iD > 0)
                {
                    // For an existing menu, the list is loaded lazily as copies of its cached
                    // non-primary rows, so typing here never changes the shared cache.
                    if (_lmMenuDataContracts == null)
                    {
                        if (lData != null)
                        {
                            var liLanguageDataContracts = lData.Where(p => p.Id == iD && p.Languagecode != 1).Select(p => p.Copy()).ToList();
                            if (!liLanguageDataContracts.Any())
                                liLanguageDataContracts = new List<RelaxMenuDataContract>();
                            _lmMenuDataContracts = liLanguageDataContracts;
                        }
                        else _lmMenuDataContracts = new List<RelaxMenuDataContract>();
                    }
                    var languageCode = Convert.ToInt32(ddlLanguage.SelectedValue);
                    var liDataContracts = _lmMenuDataContracts.Where(p => p.Languagecode == languageCode).ToList();
                    // One row per language: an existing language is overwritten only while
                    // _editLanguage is set. Otherwise a message is shown and the grid is left
                    // unchanged.
                    if (liDataContracts.Any())
                    {
                        if (_editLanguage)
                        {
                            var item = liDataContracts.FirstOrDefault();
                            if (item != null)
                            {
                                item.Languagecode = languageCode;
                                item.Name = txtNameValue.Value;
                                item.Tag = txtNameValue.Value.Replace(' ', '-');
                                item.Decription = txtDecriptionValue.Value;
                                item.Keyword = txtKeywordValue.Value;
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else
                    {
                        // Uses _id directly. Callers pass _id as iD, so both values are the same.
                        var item = new RelaxMenuDataContract
                        {
                            Id = _id, 
                            Languagecode = languageCode,
                            Name = txtNameValue.Value,
                            Tag = txtNameValue.Value.Replace(' ', '-'),
                            Decription = txtDecriptionValue.Value,
                            Keyword = txtKeywordValue.Value
                        };
                        _lmMenuDataContracts.Add(item);
                    }
                }
                else
                {
                    // For a new menu the rows carry no Id. SaveMenu assigns one after Add.
                    if (_lmMenuDataContracts == null) _lmMenuDataContracts = new List<RelaxMenuDataContract>();
                    var languageCode = Convert.ToInt32(ddlLanguage.SelectedValue);
                    var liDataContracts = _lmMenuDataContracts.Where(p => p.Languagecode == languageCode).ToList();
                    if (liDataContracts.Any())
                    {
                        if (_editLanguage)
                        {
                            var item = liDataContracts.FirstOrDefault();
                            if (item != null)
                            {
                                item.Languagecode = languageCode;
                                item.Name = txtNameValue.Value;
                                item.Tag = txtNameValue.Value.Replace(' ', '-');
                                item.Decription = txtDecriptionValue.Value;
                                item.Keyword = txtKeywordValue.Value;
                            }
                        }
                        else
                        {
                            Message("Ngôn ngữ này đã tồn tại.");
                            return;
                        }
                    }
                    else
                    {
                        var item = new RelaxMenuDataContract
                        {
                            Languagecode = languageCode,
                            Name = txtNameValue.Value,
                            Tag = txtNameValue.Value.Replace(' ', '-'),
                            Decription = txtDecriptionValue.Value,
                            Keyword = txtKeywordValue.Value
                        };
                        _lmMenuDataContracts.Add(item);
                    }
                }
                // Both paths end here, except the rejected duplicate, which returns early.
                grvNgonngu.DataSource = _lmMenuDataContracts;
                grvNgonngu.DataBind();
            }
            else
            {
                Message("Bạn phải chọn ngôn ngữ.");
            }
        }

        /// <summary>
        /// Copies the row for this language into the translation inputs and selects its language.
        /// The caller then sets _editLanguage, so the next add overwrites this row.
        /// </summary>
        private void EditLanguage(int iLanguageCode)
        {
            if (iLanguageCode <= 0) return;
            var item = _lmMenuDataContracts.FirstOrDefault(p => p.Languagecode == iLanguageCode);
            if (item != null)
            {
                txtNameValue.Value = item.Name;
                txtDecriptionValue.Value = item.Decription;
                txtKeywordValue.Value = item.Keyword;
                ddlLanguage.SelectedValue = item.Languagecode.ToString();
            }
        }

        /// <summary>
        /// For a saved menu the translation is deleted from the store at once, without waiting for
        /// SaveMenu. It is then removed from the shared cache and from the Session list. For a new
        /// menu only the Session list changes.
        /// </summary>
        private void DeleteLanguage(int iLanguageCode)
        {
            if (iLanguageCode <= 0) return;
            RelaxMenuDataContract item;
            if (_id > 0)
            {
                _menuController.Delete(new List<long> { _id },iLanguageCode);
                var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                if (lMenu != null) lMenu.RemoveAll(p => p.Id == _id && p.Languagecode == iLanguageCode);
                if (_lmMenuDataContracts != null)
                {
                    item = _lmMenuDataContracts.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    _lmMenuDataContracts.Remove(item);
                }
            }
            else
            {
                if (_lmMenuDataContracts != null)
                {
                    item = _lmMenuDataContracts.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                    _lmMenuDataContracts.Remove(item);
                }
            }
            grvNgonngu.DataSource = _lmMenuDataContracts;
            grvNgonngu.DataBind();
        }

        /// <summary>
        /// Fills the translation language dropdown, with the placeholder "0" first.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var beanlistItem = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(beanlistItem);
            }
        }

        /// <summary>
        /// Fills the reorder dropdown with the language-1 rows of every type, listed by menu Id.
        /// </summary>
        private void AddList(IEnumerable<RelaxMenuDataContract> lMenuDataContracts)
        {
            ddlmenu.Items.Clear();
            ddlmenu.Items.Add(new ListItem("---Chọn---", "0"));
            if (lMenuDataContracts != null)
            {
                var lData = lMenuDataContracts.Where(p => p.Languagecode == 1);
                foreach (var item in lData)
                {
                    ddlmenu.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Rebuilds the parent dropdown as an indented tree of the language-1 menus whose type
        /// matches ddlType. Callers must set ddlType before calling.
        /// </summary>
        private void AddListMenu(IEnumerable<RelaxMenuDataContract> lMenuDataContracts)
        {
            ddlParent.Items.Clear();
            ddlParent.Items.Add(new ListItem("---Chọn---", "0"));
            if (lMenuDataContracts != null)
            {
                var lData = lMenuDataContracts.Where(p => p.Languagecode == 1 && p.Type == Convert.ToInt32(ddlType.SelectedValue)).ToList();
                // Roots are rows with a null Parent. Each root is listed plainly and followed by
                // its descendants.
                foreach (var item in lData.Where(p=>p.Parent==null))
                {
                    ddlParent.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    // Sub Level 1. 
                    // Lay tat ca menu con 
                    AddMenu(lData, item.Id, 1);
                }
            }
        }
        /// <summary>
        /// Adds the direct children of Id at depth i, and hands deeper levels to AddMenu1. Parent
        /// holds the parent's Id as a string, so it is compared with Convert.ToString(Id).
        /// </summary>
        private void AddMenu(IEnumerable<RelaxMenuDataContract> lData, long Id, int i)
        {
            if (lData == null) return;
            var subData = lData.Where(p => p.Parent == Convert.ToString(Id));
            foreach (var item in subData)
            {
                // PadLeft to Length + i adds exactly i dashes. With root "Home" (Id 3), child
                // "News" (Parent "3") shows as "-News", and its child "Sport" shows as "--Sport".
                ddlParent.Items.Add(new ListItem(item.Name.PadLeft(item.Name.Length + i, '-'),item.Id.ToString()));
                //Check xem co lap het menu chua. 
                var subDataCheck = lData.Where(p => p.Parent == Convert.ToString(item.Id));
                if (subDataCheck.Any())
                {
                    AddMenu1(lData, item.Id, i + 1);
                }
            }
        }
        /// <summary>
        /// Same walk as AddMenu, recursing one level deeper for each child that has children.
        /// </summary>
        private void AddMenu1(IEnumerable<RelaxMenuDataContract> lData, long id, int i)
        {
            if (lData == null) return;
            var subData = lData.Where(p => p.Parent == Convert.ToString(id));
            foreach (var item in subData)
            {
                ddlParent.Items.Add(new ListItem(item.Name.PadLeft(item.Name.Length + i, '-'), item.Id.ToString()));
                //Check xem co lap het menu chua. 
                var subDataCheck = lData.Where(p => p.Parent == Convert.ToString(item.Id));
                if (subDataCheck.Any())
                {
                    AddMenu1(lData, item.Id, i + 1);
                }
            }
        }
        /// <summary>
        /// Shows only the reorder panel. pnwrapView stays as it was.
        /// </summary>
        private void Order()
        {
            pnview.Visible = false;
            pnposition.Visible = true;
        }

        /// <summary>
        /// Returns to the grid and clears all Session editing state, including _id, so the next
        /// form starts as a fresh insert or edit.
        /// </summary>
        private void Back()
        {
            pnview.Visible = true;
            pnposition.Visible = false;
            pnwrapView.Visible = true;
            pnControl.Visible = false;
            _insert = false;
            _editLanguage = false;
            _lmMenuDataContracts = null;
            _id = 0;
            LoadData();
        }

        /// <summary>
        /// Binds the grid to the language-1 menus of the type chosen in ddlTypeMenu. It loads and
        /// caches the menus first when the cache is empty. If the store returns nothing, the grid
        /// is not rebound.
        /// </summary>
        private void LoadData()
        {
            // Clearing DataSourceID lets DataSource be set directly.
            grid_menu.DataSourceID = null;
            if (_cache["Menu"] == null)
            {
                var lMenu = _menuController.GetMenuDataContracts();
                if (lMenu.Any())
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", lMenu.ToList(), policy);
                    // This filter runs on the controller's result, not on the cached list.
                    var liMenu = lMenu.Where(p => p.Languagecode == 1 && p.Type == Convert.ToInt32(ddlTypeMenu.SelectedValue));
                    var iMenu = liMenu.Select(
                        m => new
                        {
                            m.Active,
                            m.Decription,
                            m.Id,
                            m.Keyword,
                            m.Languagecode,
                            m.Link,
                            m.Name,
                            m.Ord,
                            m.Parent,
                            m.Tag,
                            m.Target,
                            m.CategoryId,
                            m.Type
                        }).Distinct();
                    grid_menu.DataSource = iMenu.ToList();
                    grid_menu.DataBind();
                }
            }
            else
            {
                var lMenu = (List<RelaxMenuDataContract>)_cache["Menu"];
                // Projecting to an anonymous type lets Distinct compare rows by value, so two
                // cached rows that are identical in all these fields appear once.
                var liMenu = lMenu.Where(p => p.Languagecode == 1 && p.Type == Convert.ToInt32(ddlTypeMenu.SelectedValue)).Select(
                    m => new
                    {
                        m.Active,
                        m.Decription,
                        m.Id,
                        m.Keyword,
                        m.Languagecode,
                        m.Link,
                        m.Name,
                        m.Ord,
                        m.Parent,
                        m.Tag,
                        m.Target,
                        m.CategoryId,
                        m.Type
                    }).Distinct();
                grid_menu.DataSource = liMenu.ToList();
                grid_menu.DataBind();
            }
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and control characters, so the text stays inside
        /// the alert string.
        /// </summary>
        private void Message(string str)
        {
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }

        /// <summary>
        /// Clears the main and translation inputs and resets the language and category dropdowns.
        /// The parent list is rebuilt for the current ddlType, which itself is not reset.
        /// </summary>
        private void Donew()
        {
            txtName.Value = txtLink.Value = txtDecription.Value = txtDecriptionValue.Value = txtKeyword.Value = txtKeywordValue.Value = txtNameValue.Value = txtOrd.Value = string.Empty;
            ddlLanguage.SelectedIndex = 0;
            ddlCategory.SelectedIndex = 0;
            AddListMenu((List<RelaxMenuDataContract>)_cache["Menu"]);
            grvNgonngu.DataSource = null;
            grvNgonngu.DataBind();
        }
    }
}
