/*
 * Manages categories for a user whose session role is 1. It lists the primary-language rows
 * (Languagecode 1) from a shared MemoryCache list, filtered by the category chosen in ddlType1,
 * and lets the user add, edit, toggle, delete and translate categories. The grid and button
 * handlers write edit state into the session: add or edit mode, the current Id, an overwrite flag
 * and the pending translation rows. InsertLanguageCode, EditLanguage and DeleteLanguage change the
 * pending translations, and Save sends the primary row plus those translations to
 * CategoryController. After a successful write, the handlers patch the cached "Category" list in
 * place and reset its 27-hour expiry instead of reloading it. LoadCategoryType is what first fills
 * that cache, so it runs on first load before LoadData reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Runtime.Caching;
 
using www.Core.Contract.DataContract;
using Core.Contract.DataContract;
using www.Controllerss;
using Controllerss;
 
 

namespace www.Admin
{
    /// <summary>
    /// The code-behind page; its controls are declared as protected fields and bound by name to the
    /// markup.
    /// </summary>
    public class Category : System.Web.UI.Page
    {
        /// <summary>
        /// The edit state kept between postbacks, in the user's session, so each user has their own.
        /// </summary>
        static bool _insert
        {
            // A missing or non-bool session value reads as false, so a new session starts outside
            // add mode.
            get { var value = HttpContext.Current.Session["Category._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["Category._insert"] = value; }
        }
        static int _id
        {
            // Convert.ToInt32 turns a missing (null) session value into 0, and 0 is what the
            // handlers treat as "no category selected".
            get { return Convert.ToInt32(HttpContext.Current.Session["Category._id"]); }
            set { HttpContext.Current.Session["Category._id"] = value; }
        }
        static bool _insertNew
        {
            // When true, the next add on the language tab overwrites the existing row for that
            // language instead of rejecting it; grvNgonngu's edit command sets it and btnThemValue
            // clears it.
            get { var value = HttpContext.Current.Session["Category._insertNew"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["Category._insertNew"] = value; }
        }
        /// <summary>
        /// MemoryCache.Default is one instance per process, so the "Category" list read and mutated
        /// here is shared by every user and request.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        readonly LanguageController _languageController = new LanguageController();
        readonly CategoryController _categoryController = new CategoryController();
        /// <summary>
        /// Translation rows (Languagecode other than 1) for the category being edited or added.
        /// They are kept here, in the user's session, until Save sends them with the primary row.
        /// </summary>
        private static List<RelaxCategoryDataContract> _translations
        {
            get { return HttpContext.Current.Session["Category._lAdvertiseValue"] as List<RelaxCategoryDataContract>; }
            set { HttpContext.Current.Session["Category._lAdvertiseValue"] = value; }
        }
        protected ScriptManager ScriptManager1;
        protected HtmlGenericControl pnviews;
        protected DropDownList ddlType1;
        protected LinkButton lbtinsert1;
        protected LinkButton lbtdel1;
        protected LinkButton lbtrefresh1;
        protected GridView grid_Category;
        protected LinkButton lbtinsert2;
        protected LinkButton lbtdel2;
        protected LinkButton lbtrefress2;
        protected HtmlGenericControl pncontrols;
        protected LinkButton lbtsave1;
        protected LinkButton lbtdonew1;
        protected LinkButton lbtback1;
        protected AjaxControlToolkit.TabContainer TabContainer2;
        protected AjaxControlToolkit.TabPanel TabBusiness;
        protected HtmlSelect ddlType;
        protected HtmlInputText txtname;
        protected HtmlInputText txtKeyword;
        protected HtmlTextArea txtdecription;
        protected HtmlInputText txtord;
        protected HtmlInputCheckBox chkactive;
        protected AjaxControlToolkit.TabPanel TabLanguage;
        protected UpdatePanel UpdatePanel1;
        protected HtmlSelect ddlLanguage;
        protected HtmlInputText txtName_Value;
        protected HtmlInputText txtKeywordValue;
        protected HtmlTextArea txtDecription_Value;
        protected HtmlInputButton btnThemValue;
        protected GridView grvNgonngu;
        protected LinkButton lbtsave2;
        protected LinkButton lbtdonew2;
        protected LinkButton lbtback2;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing role in the session converts to 0, so a user without a role is turned away
            // as well; Response.Redirect with one argument ends the request, so nothing below runs
            // for them.
            if (Convert.ToInt32(Session["role"]) != 1)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }
            // The language list goes into the ASP.NET Cache with a 30-day sliding expiry and no
            // absolute one; an empty result is not stored, so it is queried again on the next
            // request.
            if (Cache["Language"] == null)
            {
                var lLanguageDataContracts = _languageController.GetLanguageDataContracts();
                if (lLanguageDataContracts.Any())
                    Cache.Insert("Language", lLanguageDataContracts.ToList(), null, DateTime.MaxValue,
                                 TimeSpan.FromDays(30));
            }
            if (!IsPostBack)
            {
                var lLanguageDataContracts = (List<RelaxLanguageDataContract>) Cache["Language"];
                if (lLanguageDataContracts != null)
                {
                    // Language Id 1 is left out because the primary row is edited through the main
                    // fields; only languages with Type 1 are offered for translations.
                    var llanguage = lLanguageDataContracts.Where(l => l.Id != 1 && l.Type == 1);
                    Addlist(llanguage);
                }
                 
                // LoadCategoryType must come first: it fills the cache and ddlType1, and LoadData
                // filters on ddlType1's selected value.
                LoadCategoryType();
                LoadData();
            }
        }
        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            pnviews.Visible = false;
            pncontrols.Visible = true;
            // Add mode starts from Id 0 with no pending translations, so rows from a category
            // edited earlier are not carried into the new one.
            Donew(); _insert = true;
            _id = 0;
            _translations = null;
            grvNgonngu.DataSource = null;
            grvNgonngu.DataBind();
        }
        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from these handlers is dropped, so the page just re-renders as it
                // was.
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
                // The grid keeps no data between postbacks, so after the page index changes it
                // must be rebound from the cache.
                grid_Category.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
            }
        }
        protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument carries the category Id, and it is stored in the session before
                // the lookup, so _id keeps that value even if the lookup below returns early.
                _id = Convert.ToInt32(e.CommandArgument.ToString());
                var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
                if (lCategories == null) return;
                // Only the primary-language row is looked up; if the cache has expired or the row
                // is gone, every command silently does nothing.
                var dataContract = lCategories.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                if (dataContract == null) return;
                if (e.CommandName == "cmd_edit")
                {
                    txtname.Value = dataContract.Name;
                    txtdecription.Value = dataContract.Decription;
                    txtKeyword.Value = dataContract.Keyword;
                    txtord.Value = dataContract.Ord.ToString();
                    chkactive.Checked = dataContract.Active == 1;
                    ddlType.Value = dataContract.Type.ToString();
                    var translations = lCategories.Where(p => p.Id == _id && p.Languagecode != 1).Select(p => p.Copy()).ToList();
                    // Only the translation rows are kept for the language tab, as copies, so edits
                    // reach the cache only when saved. The primary row is edited through the main fields.
                    _translations = translations;
                    grvNgonngu.DataSource = translations;
                    grvNgonngu.DataBind();
                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                    _insert = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The category goes with every language (0) and its CATEGORY_REF row.
                    _categoryController.Delete(new List<long> { _id }, 0);
                    // All rows with this Id, whatever their language, leave the shared list, and
                    // Set stores it again with a fresh 27-hour expiry.
                    lCategories.RemoveAll(p => p.Id == _id);
                    _cache.Set("Category", lCategories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Xóa Thành Công");
                    _id = 0;
                    _translations = null;
                }
                else if (e.CommandName == "cmd_active")
                {
                    // Any value other than 1 becomes 1: Active 1 gives 0, and Active 0 or 2 gives
                    // 1. The cached object is changed before Update, and only this primary row is
                    // sent.
                    dataContract.Active = dataContract.Active == 1 ? 0 : 1;
                    if (_categoryController.Update(new List<RelaxCategoryDataContract> { dataContract }))
                    {
                        _cache.Set("Category", lCategories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Cập nhật Thành Công");
                        _id = 0;
                        _translations = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        protected void grvNgonngu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // In this grid the CommandArgument is a language code, not a category Id.
                var languageCode = e.CommandArgument.ToString();
                if (e.CommandName == "cmd_edit")
                {
                    EditLanguage(Convert.ToInt32(languageCode));
                    // Loading a translation into the inputs arms overwrite mode, so pressing
                    // btnThemValue afterwards replaces that language's row instead of reporting a
                    // duplicate.
                    _insertNew = true;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    DeleteLanguage(Convert.ToInt32(languageCode));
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
        protected void lbtdonew_Click(object sender, EventArgs e)
        {
            try
            {
                Donew();
            }
            catch (Exception)
            {
            }
        }
        protected void btnThemValue_Click(object sender, EventArgs e)
        {
            try
            {
                // The cached list is passed so InsertLanguageCode can build the pending
                // translations from it when editing before the list exists in the session.
                var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
                InsertLanguageCode(lCategories, _id);
                // The inputs are cleared and overwrite mode is reset even when InsertLanguageCode
                // refused the row or no language was chosen.
                txtName_Value.Value = txtDecription_Value.Value = txtKeywordValue.Value = string.Empty;
                _insertNew = false;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fills both type dropdowns with the "0" placeholder plus every primary row whose Type is
        /// 0 or less. Since Save stores the chosen dropdown Id in Type, these are the categories
        /// that point to no other category.
        /// </summary>
        void LoadCategoryType()
        {
            ddlType1.Items.Clear();
            ddlType1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlType.Items.Clear();
            ddlType.Items.Add(new ListItem("---Chọn---", "0"));
            // Only a non-empty result is cached, for an absolute 27 hours, matching the expiry the
            // other handlers use when they store the list again.
            if (_cache["Category"] == null)
            {
                var rs = _categoryController.GetCategoryDataContracts();
                if (rs.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Category", rs.ToList(), policy);
                }
            }
            List<RelaxCategoryDataContract> rsCatergory = (List<RelaxCategoryDataContract>)_cache["Category"];
            if (rsCatergory != null)
                foreach (RelaxCategoryDataContract item in rsCatergory.Where(p => p.Languagecode == 1 && p.Type <= 0))
                {
                    ddlType1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlType.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
        }
        /// <summary>
        /// The value of each item is the language Id, which InsertLanguageCode uses as
        /// Languagecode; "0" is the placeholder.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var item in lLanguageDataContracts)
            {
                var ls = new ListItem(item.Name, item.Id.ToString());
                ddlLanguage.Items.Add(ls);
            }
        }
        /// <summary>
        /// iD is the current _id. Above 0 means a stored category is being edited; 0 means add
        /// mode, where the list is simply created empty. Both branches then follow the same steps:
        /// a language that is already pending is rejected unless overwrite mode is on, in which
        /// case its row is rewritten; otherwise a new row is appended. A new row takes Id from _id,
        /// which is 0 in add mode until Save stamps the Id returned by Add.
        /// </summary>
        private void InsertLanguageCode(IEnumerable<RelaxCategoryDataContract> lData, int iD = 0)
        {
            // The "---Chọn---" item has the value "0": no language is chosen.
            if (!string.IsNullOrEmpty(ddlLanguage.Value) && Convert.ToInt32(ddlLanguage.Value) > 0)
            {
                if (iD > 0)
                {
                    if (_translations == null)
                    {
                        // Lazily built from copies of the cached rows when the translation list was never
                        // loaded. It excludes the primary language (1).
                        if (lData != null) _translations = lData.Where(p => p.Id == iD && p.Languagecode != 1).Select(p => p.Copy()).ToList();
                        else _translations = new List<RelaxCategoryDataContract>();
                    }
                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    // At most one pending row per language is expected; it is found by
                    // Languagecode.
                    var itemValue = _translations.Where(p => p.Languagecode == languageCode).ToList();
                    if (itemValue.Any())
                    {
                        if (_insertNew)
                        {
                            var item = itemValue.FirstOrDefault();
                            if (item != null)
                            {
                                item.Languagecode = languageCode;
                                item.Name = txtName_Value.Value;
                                // Tag is the name with spaces turned into hyphens, so "Tin moi"
                                // gives "Tin-moi"; no other characters are changed.
                                item.Tag = txtName_Value.Value.Replace(' ', '-');
                                item.Decription = txtDecription_Value.Value;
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
                        var item = new RelaxCategoryDataContract
                        {
                            Id = _id,
                            Languagecode = languageCode,
                            Name = txtName_Value.Value,
                            Tag = txtName_Value.Value.Replace(' ', '-'),
                            Decription = txtDecription_Value.Value,
                            Keyword = txtKeywordValue.Value
                        };
                        // The row exists only in the session until Save sends it.
                        _translations.Add(item);
                    }
                }
                else
                {
                    if (_translations == null) _translations = new List<RelaxCategoryDataContract>();
                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    // Same duplicate check as above, against a list that in add mode holds only
                    // rows typed on this page.
                    var itemValue = _translations.Where(p => p.Languagecode == languageCode).ToList();
                    if (itemValue.Any())
                    {
                        if (_insertNew)
                        {
                            var item = itemValue.FirstOrDefault();
                            if (item != null)
                            {
                                item.Languagecode = languageCode;
                                item.Name = txtName_Value.Value;
                                item.Tag = txtName_Value.Value.Replace(' ', '-');
                                item.Decription = txtDecription_Value.Value;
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
                        var item = new RelaxCategoryDataContract
                        {
                            Id = _id,
                            Languagecode = languageCode,
                            Name = txtName_Value.Value,
                            Tag = txtName_Value.Value.Replace(' ', '-'),
                            Decription = txtDecription_Value.Value,
                            Keyword = txtKeywordValue.Value
                        };
                        _translations.Add(item);
                    }
                }

                // The language grid is rebound to the session list after every add or overwrite.
                grvNgonngu.DataSource = _translations;
                grvNgonngu.DataBind();
            }
            else
            {
                Message("Bạn phải chọn ngôn ngữ.");
            }
        }
        /// <summary>
        /// Fills the translation inputs from the pending row and selects its language, so the next
        /// btnThemValue targets the same Languagecode.
        /// </summary>
        private void EditLanguage(int iLanguageCode)
        {
            if (iLanguageCode > 0)
            {
                // This assumes _translations has been loaded by an edit or an add. EditLanguage
                // itself does not create it.
                var item = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                if (item != null)
                {
                    txtName_Value.Value = item.Name;
                    txtDecription_Value.Value = item.Decription;
                    txtKeywordValue.Value = item.Keyword;
                    ddlLanguage.Value = item.Languagecode.ToString();
                }
            }
        }
        private void DeleteLanguage(int iLanguageCode)
        {
            if (iLanguageCode > 0)
            {
                // For a stored category, the translation is deleted in the data store and in the
                // shared cache right away, without waiting for Save; in add mode it only leaves
                // the pending list.
                if (_id > 0)
                {
                    _categoryController.Delete(new List<long> { _id }, iLanguageCode);
                    var lCache = (List<RelaxCategoryDataContract>)_cache["Category"];
                    if (lCache != null) lCache.RemoveAll(p => p.Id == _id && p.Languagecode == iLanguageCode);
                    if (_translations != null)
                    {
                        var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                        // Remove with a null argument, when no pending row has this language, just
                        // returns false.
                        _translations.Remove(translation);
                    }
                }
                else
                {
                    if (_translations != null)
                    {
                        var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                        _translations.Remove(translation);
                    }
                }
                // Rebinding shows the pending list without the removed language.
                grvNgonngu.DataSource = _translations;
                grvNgonngu.DataBind();
            }
        }
        private void Save()
        {
            try
            {
                // Name, order and description are required; the keyword may be empty. A
                // non-numeric order makes Convert.ToInt32 throw, and the catch below shows that
                // message.
                if (string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txtord.Value) ||
                    string.IsNullOrEmpty(txtdecription.Value))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
                int iActive = chkactive.Checked ? 1 : 0;
                if (!_insert)
                {
                    var lData = new List<RelaxCategoryDataContract>();
                    // Editing needs the category's primary row in the cache; if the cache has
                    // expired or the row is gone, nothing is saved.
                    if (lCategories == null) return;
                    var primary = lCategories.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                    if (primary == null) return;
                    {
                        var item = new RelaxCategoryDataContract
                                       {
                                           Id = _id,
                                           Active = iActive,
                                           Ord = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                                           Keyword = txtKeyword.Value,
                                           Name = txtname.Value,
                                           Tag = txtname.Value.Replace(' ', '-'),
                                           Decription = txtdecription.Value,
                                           Languagecode = 1
                                       };
                        // Type is set only when a real category is chosen; with the "0"
                        // placeholder it keeps the data contract's default.
                        if (!string.IsNullOrEmpty(ddlType.Value) && Convert.ToInt32(ddlType.Value) > 0)
                            item.Type = Convert.ToInt32(ddlType.Value);
                        lData.Add(item);
                    }
                    // Translations come after the primary row, so lData[0] is always the primary
                    // row, and the loop below copies Ord, Active and Type from it.
                    if (_translations.Count > 0)
                    {
                        lData.AddRange(_translations);
                    }
                    if (_categoryController.Update(lData))
                    {
                        // Rows already cached are updated in place; rows new to the cache are
                        // stamped with the primary's Id, Ord, Active and Type and appended. For
                        // example, saving Id 7 with pending codes 2 (cached) and 3 (new) updates
                        // (7,1) and (7,2) and adds (7,3).
                        foreach (RelaxCategoryDataContract item in lData)
                        {
                            var itemCache = lCategories.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                            if (itemCache != null)
                            {
                                itemCache.Name = item.Name;
                                itemCache.Tag = item.Tag;
                                itemCache.Ord = lData[0].Ord;
                                itemCache.Keyword = item.Keyword;
                                itemCache.Decription = item.Decription;
                                itemCache.Active = lData[0].Active;
                                primary.Type = lData[0].Type;
                            }
                            else
                            {
                                item.Id = lData[0].Id;
                                item.Ord = lData[0].Ord;
                                item.Active = lData[0].Active;
                                item.Type = lData[0].Type;
                                lCategories.Add(item);
                            }
                        }
                        // Storing the list again resets its 27-hour expiry. The type dropdowns are
                        // then reloaded because the saved name or Type may change which categories
                        // they list.
                        _cache.Set("Category", lCategories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Message("Sửa Thành Công !");
                        _id = 0;
                        _translations = null;
                        pncontrols.Visible = false; pnviews.Visible = true;
                        LoadCategoryType();
                        LoadData();
                    }
                }
                else
                {
                    // Same primary row as in the edit branch, but without an Id; the Id comes from
                    // Add.
                    var lData = new List<RelaxCategoryDataContract>();
                    var item = new RelaxCategoryDataContract
                                   {
                                       Active = iActive,
                                       Name = txtname.Value,
                                       Tag = txtname.Value.Replace(' ', '-'),
                                       Decription = txtdecription.Value,
                                       Ord = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                                       Keyword = txtKeyword.Value,
                                       Languagecode = 1
                                   };
                    if (!string.IsNullOrEmpty(ddlType.Value) && Convert.ToInt32(ddlType.Value) > 0)
                        item.Type = Convert.ToInt32(ddlType.Value);
                    lData.Add(item);
                    if (_translations != null && _translations.Count > 0){lData.AddRange(_translations);}
                    // Add receives the primary row and its translations together and returns the
                    // new category Id.
                    var categoryId = _categoryController.Add(lData);
                    // Every row, translations included, gets the new Id and the primary's Ord,
                    // Active and Type before going into the cache, so cached translations match
                    // their primary row.
                    foreach (RelaxCategoryDataContract dataItem in lData)
                    {
                        dataItem.Id = categoryId;
                        dataItem.Ord = lData[0].Ord;
                        dataItem.Active = lData[0].Active;
                        dataItem.Type = lData[0].Type;
                    }
                    // If the cache had expired, a fresh list holding only these rows is stored.
                    if (lCategories == null) lCategories = new List<RelaxCategoryDataContract>();
                    lCategories.AddRange(lData);
                    _cache.Set("Category", lCategories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Message("Thêm Thành Công !");
                    _insert = false;
                    _translations = null;
                    grvNgonngu.DataSource = null;
                    grvNgonngu.DataBind();
                    pncontrols.Visible = false; pnviews.Visible = true;
                    LoadCategoryType();
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Unlike the button handlers, Save shows the exception text to the user.
                Message(ex.Message);
            }
        }
        /// <summary>
        /// Leaving the form clears every piece of session edit state, so the next add or edit
        /// starts clean.
        /// </summary>
        private void Back()
        {
            pnviews.Visible = true;
            pncontrols.Visible = false;
            _insert = false;
            _id = 0;
            _translations = null;
            _insertNew = false;
            LoadData();
        }
        private void Delete()
        {
            try
            {
                // GridView.Rows holds only the rows of the current page, so only checked rows on
                // that page are deleted.
                if (grid_Category.Rows.Count <= 0) return;
                int num = 0;
                var ids = new List<long>();
                for (int i = 0; i < grid_Category.Rows.Count; i++)
                {
                    // Each row template is expected to contain a "chkselect" CheckBox and a
                    // "lblid" Label holding the category Id.
                    bool isCheck = ((CheckBox)grid_Category.Rows[i].FindControl("chkselect")).Checked;
                    if (isCheck)
                    {
                        string sid = ((Label)grid_Category.Rows[i].FindControl("lblid")).Text;
                        ids.Add(Convert.ToInt32(sid));
                    }
                }
                // The checked categories go with every language (0).
                _categoryController.Delete(ids, 0);
                var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
                if (lCategories.Any())
                {
                    foreach (var iId in ids)
                    {
                        // The deleted category's rows, in every language, are removed from the cache.
                        lCategories.RemoveAll(p => p.Id == iId);
                        // num counts checked Ids, not rows actually removed: three checked Ids
                        // report 3 even if some were no longer cached. When the cached list is
                        // empty nothing is counted, and the "none deleted" message is shown.
                        num++;
                    }
                }
                if (num != 0)
                {
                    Message("Có " + num + "bản ghi được Xóa Thành Công");
                }
                else
                {
                    Message("Không có bản ghi nào được xóa !");
                }
                LoadData();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Binds the primary rows whose Type equals ddlType1's value; with the "0" placeholder
        /// selected, that means rows with Type 0. DataSourceID is cleared first because a GridView
        /// cannot have both a DataSourceID and a DataSource set.
        /// </summary>
        public void LoadData()
        {
            grid_Category.DataSourceID = null;
            var lCategories = (List<RelaxCategoryDataContract>)_cache["Category"];
            if (lCategories != null)
            {
                // The selected value is converted again for each row; a non-numeric value would
                // throw here.
                var dataList = (from c in lCategories.Where(p => p.Languagecode == 1 && p.Type == Convert.ToInt32(ddlType1.SelectedValue))
                                select new
                                {
                                    // The rows are projected into an anonymous type, so the grid
                                    // binds to a snapshot of these values rather than the cached
                                    // objects.
                                    c.Active,
                                    c.Decription,
                                    c.Id,
                                    c.Keyword,
                                    c.Languagecode,
                                    c.Name,
                                    c.Ord,
                                    c.Tag,
                                    c.Type
                                });
                grid_Category.DataSource = dataList.ToList();
            }
            grid_Category.DataBind();
        }
        /// <summary>
        /// Only the text inputs and the active box are cleared; the dropdowns and the session edit
        /// state stay as they are, so during an edit this does not leave edit mode.
        /// </summary>
        private void Donew()
        {
            chkactive.Checked = false;
            txtdecription.Value = "";
            txtname.Value = "";
            txtName_Value.Value = "";
            txtDecription_Value.Value = "";
            txtord.Value = "";
            txtKeyword.Value = "";
            txtKeywordValue.Value = "";
            txtname.Focus();
        }
        private void Message(string str)
        {
            // JavaScriptStringEncode escapes quotes and line breaks so the text fits inside the
            // single-quoted alert argument; Response.Write puts the script ahead of the page's
            // markup.
            Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
