/*
 * Runs an admin page where the signed-in staff member lists, adds, edits, activates and deletes
 * photo posts and their per-language translations. Page_Load fills shared caches for languages,
 * staff, menus, categories and photos, and on the first request builds the language and category
 * dropdowns before binding the list grid. All photos live in one cached list: the row with
 * language code 1 is the main record, and rows with other codes are translations that share its
 * Id. Edits go to the photo controller first and only then patch that cached list in place. Insert
 * mode, the selected Id and the pending translations survive postbacks through Session, so grid
 * commands must set _id and _translations before Save, InsertLanguageCode or DeleteLanguage run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.IO;
using System.Runtime.Caching;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using www;
using www.Controllers;
namespace www.Admin
{
    /// <summary>
    /// Handlers move between the list (pnviews), the edit form (pncontrols) and the read-only view
    /// (pnDetail) by switching the visibility of these three panels.
    /// </summary>
    public class PostPhoto : System.Web.UI.Page
    {
        /// <summary>
        /// These fields mirror server controls declared in the markup by ID. Those ending in Value,
        /// or placed on TabLanguage, edit one translation. ddlCategory1 filters the list, and the
        /// remaining inputs edit the main record.
        /// </summary>
        protected ScriptManager ScriptManager1;
        protected HtmlGenericControl pnviews;
        protected DropDownList ddlCategory1;
        protected LinkButton lbtinsert1;
        protected LinkButton lbtdel1;
        protected LinkButton lbtrefresh1;
        protected GridView grid_PostConfide;
        protected LinkButton lbtinsert2;
        protected LinkButton lbtdel2;
        protected LinkButton lbtrefress2;
        protected HtmlGenericControl pncontrols;
        protected LinkButton lbtsave1;
        protected LinkButton lbtdonew1;
        protected LinkButton lbtback1;
        protected AjaxControlToolkit.TabContainer TabContainer2;
        protected AjaxControlToolkit.TabPanel TabBusiness;
        protected HtmlSelect ddlCategory;
        protected HtmlInputText txtname;
        protected RadioButton radSingleSelect;
        protected RadioButton radMultiSelect;
        protected HtmlGenericControl selectSingle;
        protected HtmlInputFile fuUpload;
        protected HtmlGenericControl selectMulti;
        protected FredCK.FCKeditorV2.FCKeditor txtDetail;
        protected HtmlInputText txtord;
        protected HtmlInputCheckBox chkactive;
        protected AjaxControlToolkit.TabPanel TabLanguage;
        protected UpdatePanel UpdatePanel1;
        protected HtmlSelect ddlLanguage;
        protected HtmlInputText txtName_Value;
        protected RadioButton radSingleSelectValue;
        protected RadioButton radMultiSelectValue;
        protected HtmlGenericControl imgSingleValue;
        protected HtmlInputFile fuUploadValue;
        protected HtmlGenericControl imgMultiValue;
        protected FredCK.FCKeditorV2.FCKeditor txtDetailValue;
        protected HtmlInputButton btnThemValue;
        protected GridView grvNgonngu;
        protected LinkButton lbtsave2;
        protected LinkButton lbtdonew2;
        protected LinkButton lbtback2;
        protected HtmlGenericControl pnDetail;
        protected LinkButton LinkButton3;
        protected FormView frmDetail;
        protected LinkButton LinkButton1;
        protected HtmlGenericControl pnLink;
        protected HtmlGenericControl lblMessageLink;

        /// <summary>
        /// MemoryCache.Default is shared by every request in the process. Lists read from it are
        /// the same objects all users see, so changing an item in place is visible to everyone at
        /// once.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LanguageController _languageController = new LanguageController();
        private readonly global::Controllerss.StaffController _staffController = new global::Controllerss.StaffController();
        private readonly global::Controllerss.MenuMemberController _menuMemberController = new global::Controllerss.MenuMemberController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.CategoryController _categoryController = new global::Controllerss.CategoryController();
        private readonly PhotoController _photoController = new PhotoController();
        /// <summary>
        /// Used only to record the public link of newly stored photo rows through WriteUrl.
        /// </summary>
        private XMLClass _xmlClass = new XMLClass();
        // Static, but backed by Session, so each user keeps their own edit state; a missing key
        // reads as false, 0 or null.
        private static bool _insert
        {
            get { var value = HttpContext.Current.Session["PostPhoto._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostPhoto._insert"] = value; }
        }
        /// <summary>
        /// A missing key converts to 0, which the page treats as no saved photo selected. A
        /// positive value is the Id of the photo being edited, or of the photo targeted by a grid
        /// command.
        /// </summary>
        private static int _id
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["PostPhoto._id"]); }
            set { HttpContext.Current.Session["PostPhoto._id"] = value; }
        }
        /// <summary>
        /// Holds pending non-main-language rows for the current photo. Null means not loaded yet,
        /// and InsertLanguageCode then seeds it from the cache. Save sends the rows after the main
        /// row, then resets this to null.
        /// </summary>
        private static List<RelaxPhotoDataContract> _translations
        {
            get { return HttpContext.Current.Session["PostPhoto._lAdvertiseValue"] as List<RelaxPhotoDataContract>; }
            set { HttpContext.Current.Session["PostPhoto._lAdvertiseValue"] = value; }
        }

        /// <summary>
        /// Set when a translation row is opened for edit. While it is true, adding that language
        /// again overwrites the existing entry instead of being refused. btnThemValue_Click and
        /// Back clear it.
        /// </summary>
        private static bool _insertNew
        {
            get { var value = HttpContext.Current.Session["PostPhoto._insertNew"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["PostPhoto._insertNew"] = value; }
        }
        /// <summary>
        /// Runs on every request. The caches are refilled when empty before any handler reads them,
        /// and the dropdowns and grid are built only on the first request, so postbacks keep the
        /// user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Languages go to the ASP.NET Cache with no absolute expiry and a 30-day sliding
            // window. An empty result is not cached, so the query repeats on each request until
            // rows exist.
            if (Cache["Language"] == null)
            {
                var lLanguage = _languageController.GetLanguageDataContracts();
                if (lLanguage.Any()) Cache.Insert("Language", lLanguage.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            // The staff list is kept for 27 hours. It is only read by
            // grid_PostConfide_RowDataBound, to turn user ids into names.
            if (_cache["Employee"] == null)
            {
                var lEmployees = _staffController.GetStaffDataContracts();
                if (lEmployees.Any())
                {
                    var policy = new CacheItemPolicy
                             {
                                 AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                             };
                    _cache.Set("Employee", lEmployees.ToList(), policy);
                }
            }

            if (!IsPostBack)
            {
                var lLanguageDataContracts = (List<RelaxLanguageDataContract>)Cache["Language"];
                if (lLanguageDataContracts != null)
                {
                    // Language id 1 is the code the main record uses, so it is left out, along
                    // with languages whose Type is not 1. For example, ids 1, 2 and 3, all of type
                    // 1, give the choices 2 and 3 after the placeholder.
                    var lLanguageNoVi = from l in lLanguageDataContracts where l.Id != 1 && l.Type == 1 select l;
                    Addlist(lLanguageNoVi);
                }
                
                // LoadCategory must run before LoadData, because LoadData filters on
                // ddlCategory1's value. On first load that value is the placeholder 0, so the grid
                // shows only photos whose CategoryId is 0.
                LoadCategory();
                LoadData();
            }
        }

        /// <summary>
        /// Changing the category filter rebinds the grid from the cache. It does not reset paging
        /// or edit state.
        /// </summary>
        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Load content
            LoadData();
        }

        /// <summary>
        /// Opens a blank form in insert mode. Clearing _id and _translations makes the next Save
        /// add a new photo and the next translation add start from an empty list.
        /// </summary>
        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            this.pnviews.Visible = false;
            this.pncontrols.Visible = true;
            Donew();
            _insert = true;
            _id = 0;
            _translations = null;
            grvNgonngu.DataSource = null;
            grvNgonngu.DataBind();
        }

        /// <summary>
        /// Back resets Session edit state and reloads the grid. Any exception from it is swallowed,
        /// and the page stays as rendered.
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
        /// Paging only changes PageIndex, because LoadData rebuilds the rows from the cache on
        /// every call.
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
        /// CommandArgument must hold the photo Id. Every command works on the cached language-1
        /// row, and returns silently if the cache has expired or the Id is missing. Exceptions are
        /// swallowed, so a failed command shows no message.
        /// </summary>
        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                // _id is written to Session before the lookup, so it stays set even when the
                // handler returns early.
                _id = Convert.ToInt32(e.CommandArgument);
                var lPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (lPhotoDataContracts == null) return;
                var photoDataContract = lPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);
                if (photoDataContract == null) return;
                if (e.CommandName == "cmd_edit")
                {
                    txtname.Value = photoDataContract.Name;
                    txtord.Value = photoDataContract.Priority.ToString();
                    chkactive.Checked = photoDataContract.Active == 1;
                    ddlCategory.Value = photoDataContract.CategoryId.ToString();
                    txtDetail.Value = HttpUtility.HtmlDecode(photoDataContract.Detail);
                    // The radio buttons reflect which content is present: an image checks single,
                    // and a non-empty detail checks multi. So both, or neither, may end up
                    // checked, and both panels may show or hide together.
                    radSingleSelect.Checked = !string.IsNullOrEmpty(photoDataContract.Image);
                    radMultiSelect.Checked = !string.IsNullOrEmpty(txtDetail.Value);
                    selectSingle.Visible = radSingleSelect.Checked;
                    selectMulti.Visible = radMultiSelect.Checked;

                    // Every non-main row with this Id becomes the pending translation list, so
                    // Save later resends them all alongside the edited main row.
                    var lTranslations = (from p in lPhotoDataContracts where p.Id == _id && p.Languagecode != 1 select p).ToList();
                    _translations = lTranslations;
                    // Projecting to an anonymous type binds only the listed fields to the language
                    // grid.
                    var translationRows = from c in lTranslations select new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Detail, c.Userid };
                    grvNgonngu.DataSource = translationRows.ToList();
                    grvNgonngu.DataBind();

                    pncontrols.Visible = true;
                    pnviews.Visible = false;
                    _insert = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    //Xóa hình ảnh
                    this.DeleteLanguage(1);

                    // DeleteLanguage(1) has just asked the controller to delete language code 1
                    // for the current _id. The cached main row is then removed here, and
                    // re-setting the list restarts its one-hour absolute expiry.
                    lPhotoDataContracts.Remove(photoDataContract);
                    _cache.Set("Photo", lPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                    LoadData();
                    Message("Xóa Thành Công");
                    _id = 0;
                    _translations = null;
                }
                else if (e.CommandName == "cmd_active")
                {
                    // Update is sent a copy with the flag switched (it throws when it fails), so the
                    // cached object, which every request reads, changes only after it succeeds.
                    var toggled = photoDataContract.Copy();
                    // Any value other than 1 becomes 1, and 1 becomes 0. For example, 0 becomes 1,
                    // 1 becomes 0 and 2 becomes 1.
                    toggled.Active = (photoDataContract.Active == 1) ? 0 : 1;
                    _photoController.Update(new List<RelaxPhotoDataContract> { toggled });
                    photoDataContract.Active = toggled.Active;
                    _cache.Set("Photo", lPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                    LoadData();
                    Message("Cập nhật Thành Công");
                    // Clearing the selection afterwards keeps a later Save or translation add from
                    // targeting this row.
                    _id = 0;
                    _translations = null;
                }
                else if (e.CommandName == "cmd_Detail")
                {
                    // Wrapping the single row in a list lets the FormView bind it as its only data
                    // item.
                    frmDetail.DataSource = (from c in new List<RelaxPhotoDataContract>{photoDataContract} 
                                            select new { c.Active, c.CategoryId, c.CategoryName, c.Date, c.Detail, c.Id, c.Image, c.IsDefault, c.Languagecode, c.Name, c.Priority, c.Report, c.Tag, c.Type, c.UserBrower, c.UserName, c.Userid }).ToList();
                    frmDetail.DataBind();
                    pnDetail.Visible = true;
                    pnviews.Visible = false;
                    pncontrols.Visible = false;
                }
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Here CommandArgument is a language code, not a photo Id. A non-numeric value throws in
        /// Convert.ToInt32, and the catch swallows it.
        /// </summary>
        protected void grvNgonngu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                var iLanguageCode = e.CommandArgument.ToString();
                if (e.CommandName == "cmd_edit")
                {
                    EditLanguage(Convert.ToInt32(iLanguageCode));

                    // _insertNew is set after the fields are loaded, so the next add of this
                    // language overwrites the translation instead of being refused as a duplicate.
                    _insertNew = true;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // For a saved photo this removes the language row through the controller at
                    // once; for an unsaved one it only drops the pending entry.
                    DeleteLanguage(Convert.ToInt32(iLanguageCode));
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Fills each data row's user-name label from the cached staff list; header, footer and
        /// pager rows are skipped. An empty lblUserId, an expired staff cache or an unknown id
        /// leaves the label as bound.
        /// </summary>
        protected void grid_PostConfide_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            var userId = ((Label)(e.Row.FindControl("lblUserId"))).Text;
            if (!string.IsNullOrEmpty(userId))
            {
                var labelUserName = (Label)(e.Row.FindControl("lblUserName"));
                var lEmployeeDataContracts = (List<global::Core.Contract.DataContract.RelaxStaffDataContract>)_cache["Employee"];
                if (lEmployeeDataContracts != null)
                {
                    // Staff are matched on LoginId, so the photo's Userid is compared against
                    // login ids, not staff record ids.
                    var employeeDataContract = lEmployeeDataContracts.FirstOrDefault(p => p.LoginId == Convert.ToInt32(userId));
                    if (employeeDataContract != null)
                    {
                        labelUserName.Text = employeeDataContract.Name;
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

        /// <summary>
        /// Adds or updates one pending translation for the current _id, then clears the name and
        /// detail inputs. It also clears _insertNew, so adding an existing language is refused
        /// again until a row is reopened for edit.
        /// </summary>
        protected void btnThemValue_Click(object sender, EventArgs e)
        {
            try
            {
                var lPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
                this.InsertLanguageCode(lPhotoDataContracts, _id);
                txtName_Value.Value = txtDetailValue.Value = string.Empty;
                _insertNew = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Shows either the image upload block or the rich-text block for the main record;
        /// afterwards exactly one of them is visible.
        /// </summary>
        protected void radSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (radSingleSelect.Checked)
            {
                selectSingle.Visible = true;
                selectMulti.Visible = false;
            }
            else
            {
                selectSingle.Visible = false;
                selectMulti.Visible = true;
            }
        }
        /// <summary>
        /// Does the same for the translation tab: the image block shows when single is checked,
        /// otherwise the text block.
        /// </summary>
        protected void radSelectValue_CheckedChanged(object sender, EventArgs e)
        {
            if (radSingleSelectValue.Checked)
            {
                imgSingleValue.Visible = true;
                imgMultiValue.Visible = false;
            }
            else
            {
                imgSingleValue.Visible = false;
                imgMultiValue.Visible = true;
            }
        }


        /// <summary>
        /// Fills the StaffMenu, Menu and Category caches for 27 hours when they are missing. The
        /// first two are not stored when empty, but Category is stored even as an empty list, so an
        /// empty category table is not queried again until expiry.
        /// </summary>
        private void LoadStaffMenu()
        {
            if (_cache["StaffMenu"] == null)
            {
                var lMenuMember = _menuMemberController.GetMenuMemberDataContracts();
                if (lMenuMember.Any())
                {
                    var policy = new CacheItemPolicy
                                     {
                                         AbsoluteExpiration =
                                             DateTimeOffset.Now.AddHours(27)
                                     };
                    _cache.Set("StaffMenu", lMenuMember.ToList(), policy);
                }
            }

            if (_cache["Menu"] == null)
            {
                var lMenu = _menuController.GetMenuDataContracts();
                if (lMenu.Any())
                {
                    var policy = new CacheItemPolicy
                                     {
                                         AbsoluteExpiration =
                                             DateTimeOffset.Now.AddHours(27)
                                     };
                    _cache.Set("Menu", lMenu.ToList(), policy);
                }
            }

            if (_cache["Category"] == null)
            {
                var lCategory = _categoryController.GetCategoryDataContracts();
                var policy = new CacheItemPolicy
                {
                    AbsoluteExpiration =
                        DateTimeOffset.Now.AddHours(27)
                };
                _cache.Set("Category", lCategory.ToList(), policy);
            }
        }

        /// <summary>
        /// Builds both category dropdowns from the categories the current staff member can reach.
        /// That set is the active language-1 categories, joined to active language-1 menus on
        /// CategoryId, then joined to this member's active menu grants on MenuId. If any of the
        /// three caches is null, it returns before adding anything, even the placeholder.
        /// </summary>
        private void LoadCategory()
        {
            LoadStaffMenu();

            var lStaffMenu = (List<global::Core.Contract.DataContract.RelaxMenuMemberDataContract>)_cache["StaffMenu"];
            var lMenuParent = (List<global::Core.Contract.DataContract.RelaxMenuDataContract>)_cache["Menu"];
            var lCategories = (List<global::Core.Contract.DataContract.RelaxCategoryDataContract>)_cache["Category"];

            if (lMenuParent == null) return;
            if (lStaffMenu == null) return;
            if (lCategories == null) return;

            // A category reached through several menus yields several entries. For example,
            // category 5 under menus 10 and 11, with grants for both, gives two rows with Id 5.
            var lCategoriesIntersect = (from c in lCategories where c.Languagecode == 1 && c.Active == (int)ActiveType.Actived select c).Join(from m in lMenuParent where m.Languagecode == 1 && m.Active == (int)ActiveType.Actived select m, c => c.Id, m => m.CategoryId, (c, m) => new { c, m }).Join(from s in lStaffMenu where s.MemberId == Convert.ToInt32(Session["StaffId"]) && s.Active == (int)ActiveType.Actived select s, a => a.m.Id, s => s.MenuId, (a, s) => new { a.c.Id, a.c.Name, a.c.Type }).ToList();

            // The loop walks a copy because it edits lCategoriesIntersect. For the two Id 5 rows,
            // both are removed and one is appended at the end, so deduplicated categories move to
            // the end. Later visits to Id 5 then find a single entry and skip it.
            var upLstItem = lCategoriesIntersect.ToList();
            foreach (var item in upLstItem)
            {
                var lCategoryTmp = lCategoriesIntersect.Where(p => p.Id == item.Id).ToList();
                if (lCategoryTmp.Count <= 1) continue;
                var lItem = lCategoryTmp.FirstOrDefault();
                foreach (var tmp in lCategoryTmp)
                {
                    lCategoriesIntersect.Remove(tmp);
                }
                lCategoriesIntersect.Add(lItem);
            }

            // The placeholder's value 0 is what Save rejects as no category chosen.
            ddlCategory1.Items.Add(new ListItem("---Chọn---", "0"));
            ddlCategory.Items.Add(new ListItem("---Chọn---", "0"));

            // If any reachable category has Type equal to MenuType.Html, only those are listed as
            // parents. Each is followed by the categories whose Type equals its Id, prefixed with
            // "--". Children come from the full language-1 list, so they are not filtered by
            // grants or Active. With no such parents, every reachable category is listed flat.
            var lCategoriesParent = lCategoriesIntersect.Where(p => p.Type == (int)MenuType.Html).ToList();
            if (lCategoriesParent.Any())
            {
                foreach (var item in lCategoriesParent)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));

                    var lCategoriesChild = lCategories.Where(p => p.Type == item.Id && p.Languagecode == 1).ToList();
                    if (!lCategoriesChild.Any()) continue;

                    foreach (var itemChild in lCategoriesChild)
                    {
                        ddlCategory1.Items.Add(new ListItem("--" + itemChild.Name, itemChild.Id.ToString()));
                        ddlCategory.Items.Add(new ListItem("--" + itemChild.Name, itemChild.Id.ToString()));
                    }
                }
            }
            else
            {
                foreach (var item in lCategoriesIntersect)
                {
                    ddlCategory1.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                    ddlCategory.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                }
            }
        }
        /// <summary>
        /// Rebuilds the translation language dropdown: it clears the list, adds placeholder 0, then
        /// adds one item per language with its Id as the value.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("---Chọn---", "0"));
            foreach (var lLanguageDataContract in lLanguageDataContracts)
            {
                var li = new ListItem(lLanguageDataContract.Name, lLanguageDataContract.Id.ToString());
                ddlLanguage.Items.Add(li);
            }
        }

        /// <summary>
        /// Adds or updates one entry in _translations from the translation inputs. Nothing goes to
        /// the controller here; Save sends the list later. When iD is above 0 the photo exists, and
        /// _translations is first seeded from lData. When iD is 0 the photo is new and only pending
        /// rows exist. Uploaded images are written to disk immediately.
        /// </summary>
        private void InsertLanguageCode(IEnumerable<RelaxPhotoDataContract> lData, int iD = 0)
        {
            // An empty value or the placeholder 0 means no language was chosen, so only a message
            // is shown and nothing changes.
            if (!string.IsNullOrEmpty(ddlLanguage.Value) && ddlLanguage.Value != "0")
            {
                var file = fuUploadValue.PostedFile;
                // Only a non-image upload is refused. With no file, Image is left unset on new
                // entries and unchanged on existing ones.
                if (file != null && !string.IsNullOrEmpty(file.FileName) && !PostConfide.IsImageFile(file, new FileInfo(Path.GetFileName(file.FileName)).Extension))
                {
                    Message("Bạn phải chọn ảnh !");
                    return;
                }
                // A folder relative to the application root, mapped to disk with Server.MapPath
                // when a file is saved.
                var path = "Images/ImgComic/";
                if (iD > 0)
                {
                    //Nếu là update, nếu _translations == null hoặc _translations rỗng
                    if (_translations == null)
                    {
                        //Kiểm tra lại hiện tại trong csdl, có đa ngôn ngữ hay ko
                        if (lData != null)
                        {
                            // Rows with this Id whose language is not 1 are its stored
                            // translations. An empty match still becomes an empty list, so
                            // _translations is no longer null after this.
                            var lStored = lData.Where(p => p.Id == iD && !(p.Languagecode == 1)).ToList();
                            if (!lStored.Any())
                                lStored = new List<RelaxPhotoDataContract>();

                            _translations = lStored;
                        }
                        else _translations = new List<RelaxPhotoDataContract>();
                    }

                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    // Finds a pending entry for the chosen language; at most one is used, through
                    // FirstOrDefault.
                    var lTranslations = _translations.Where(p => p.Languagecode == languageCode).ToList();

                    //Nếu ngôn ngữ đã tồn tại thì hiển thị thông tin lên
                    if (lTranslations.Any())
                    {
                        // A language already present is updated only when its row was opened
                        // through the edit command; otherwise the add is refused with a message.
                        if (_insertNew)
                        {
                            var translation = lTranslations.FirstOrDefault();
                            if (translation != null)
                            {
                                //Xóa hình lưu trên server.
                                if (file != null && !string.IsNullOrEmpty(file.FileName))
                                {
                                    // The previous image path is kept so that file can be deleted
                                    // once the replacement has been saved.
                                    var imageDel = translation.Image;
                                    // The stored name joins the staff id, the current ticks and
                                    // the original file name with underscores. For example, staff
                                    // 7 uploading a.png gets Images/ImgComic/7_<ticks>_a.png, so
                                    // repeated uploads of one name do not clash.
                                    path += Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Ticks + "_" + Path.GetFileName(file.FileName);
                                    translation.Image = path;
                                    file.SaveAs(Server.MapPath("~/" + path));
                                    Utilities.DeleteFile(Server.MapPath("~/" + imageDel));
                                }
                                translation.Languagecode = languageCode;
                                translation.Name = txtName_Value.Value.Replace("'", "");
                                // After Utility.ConvertToUnSign, the tag drops apostrophes and
                                // turns spaces into hyphens. Unlike the other tag builders here,
                                // it keeps dots.
                                translation.Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(' ', '-');
                                translation.Detail = HttpUtility.HtmlEncode(txtDetailValue.Value);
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
                        // The new translation takes _id rather than the iD parameter; they match
                        // because btnThemValue_Click passes _id.
                        var translation = new RelaxPhotoDataContract
                                                    {
                                                        Id = _id,
                                                        Languagecode = languageCode,
                                                        Name = txtName_Value.Value.Replace("'", ""),
                                                        Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                                                        Detail = HttpUtility.HtmlEncode(txtDetailValue.Value),
                                                        Report = 0,
                                                        Like = 0
                                                    };

                        if (file != null && !string.IsNullOrEmpty(file.FileName))
                        {
                            path += Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Ticks + "_" + Path.GetFileName(file.FileName);
                            translation.Image = path;
                            file.SaveAs(Server.MapPath("~/" + path));
                        }
                        // The new entry joins the pending list only; the cache and the controller
                        // see it after Save.
                        _translations.Add(translation);
                    }

                }
                else
                {
                    // A new photo has nothing stored to seed from, so the list simply starts
                    // empty. Id stays 0 until Save assigns the inserted Id to every row.
                    if (_translations == null) _translations = new List<RelaxPhotoDataContract>();
                    var languageCode = Convert.ToInt32(ddlLanguage.Value);
                    var lTranslations = _translations.Where(p => p.Languagecode == languageCode).ToList();
                    //Nếu ngôn ngữ đã tồn tại thì hiển thị thông tin lên
                    if (lTranslations.Any())
                    {
                        if (_insertNew)
                        {
                            var translation = lTranslations.FirstOrDefault();
                            if (translation != null)
                            {
                                translation.Languagecode = languageCode;
                                translation.Name = txtName_Value.Value.Replace("'", "");
                                // The tag here removes dots as well as apostrophes, turning spaces
                                // into hyphens.
                                translation.Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-');
                                translation.Detail = HttpUtility.HtmlEncode(txtDetailValue.Value);
                                //Xóa hình lưu trên server.
                                if (file != null && !string.IsNullOrEmpty(file.FileName))
                                {
                                    // The old image is deleted only after the new file has been
                                    // written.
                                    var imageDel = translation.Image;
                                    path += Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Ticks + "_" + Path.GetFileName(file.FileName);
                                    translation.Image = path;
                                    file.SaveAs(Server.MapPath("~/" + path));
                                    Utilities.DeleteFile(Server.MapPath("~/" + imageDel));
                                }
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
                        var translation = new RelaxPhotoDataContract
                                                    {

                                                        Languagecode = languageCode,
                                                        Name = txtName_Value.Value.Replace("'", ""),
                                                        Tag = Utility.ConvertToUnSign(txtName_Value.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                                                        Detail = HttpUtility.HtmlEncode(txtDetailValue.Value),
                                                        Report = 0,
                                                        Like = 0
                                                    };

                        if (file != null && !string.IsNullOrEmpty(file.FileName))
                        {
                            path += Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Ticks + "_" + Path.GetFileName(file.FileName);
                            translation.Image = path;
                            file.SaveAs(Server.MapPath("~/" + path));
                        }
                        _translations.Add(translation);
                    }
                }
                // Rebinds the language grid from the whole pending list, so it always matches
                // _translations after an add or update.
                grvNgonngu.DataSource = (from c in _translations select new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Detail, c.Userid }).ToList();
                grvNgonngu.DataBind();
            }
            else
            {
                Message("Bạn phải chọn ngôn ngữ.");
            }
        }

        /// <summary>
        /// Loads the pending translation for a language code into the translation inputs and
        /// selects that language in the dropdown. A null _translations throws here, and the
        /// caller's catch swallows it, leaving the inputs unchanged.
        /// </summary>
        private void EditLanguage(int iLanguageCode)
        {
            if (iLanguageCode > 0)
            {
                var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                if (translation != null)
                {
                    txtName_Value.Value = translation.Name;
                    txtDetailValue.Value = HttpUtility.HtmlDecode(translation.Detail);
                    radSingleSelectValue.Checked = !string.IsNullOrEmpty(translation.Image);
                    radMultiSelectValue.Checked = !string.IsNullOrEmpty(txtDetailValue.Value);
                    imgSingleValue.Visible = radSingleSelectValue.Checked;
                    imgMultiValue.Visible = radMultiSelectValue.Checked;
                    ddlLanguage.Value = translation.Languagecode.ToString();
                }
            }
        }

        /// <summary>
        /// For a saved photo (_id above 0), the controller deletes that language row first. The
        /// pending entry and its image file are removed only if the delete returns true. For an
        /// unsaved photo, they are dropped locally. The language grid is rebound either way, and
        /// shows empty when _translations is null.
        /// </summary>
        private void DeleteLanguage(int iLanguageCode)
        {
            if (iLanguageCode > 0)
            {
                if (_id > 0)
                {
                    if (_photoController.Delete(new List<long> { _id }, iLanguageCode, Convert.ToInt32(Session["StaffId"])))
                    {
                        if (_translations != null)
                        {
                            var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                            if (translation != null)
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                                _translations.Remove(translation);
                            }
                        }
                    }
                }
                else
                {
                    if (_translations != null)
                    {
                        var translation = _translations.FirstOrDefault(p => p.Languagecode == iLanguageCode);
                        if (translation != null)
                        {
                            Utilities.DeleteFile(Server.MapPath("~/" + translation.Image));
                            _translations.Remove(translation);
                        }
                    }

                }
                grvNgonngu.DataSource = (_translations ?? new List<RelaxPhotoDataContract>()).Select(c => new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Detail, c.Userid }).ToList();
                grvNgonngu.DataBind();
            }
        }

        /// <summary>
        /// Validates the main inputs, then updates the selected photo when _insert is false or adds
        /// a new one when it is true. Either way it sends the language-1 row followed by any
        /// pending translations in one list. Afterwards it patches the shared Photo cache instead
        /// of reloading, and lists each row's public link in lblMessageLink. Any exception is shown
        /// as an alert with its message.
        /// </summary>
        private void Save()
        {
            try
            {
                // Name, priority and category are required; an empty one stops the save with an
                // alert.
                if (string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txtord.Value) || string.IsNullOrEmpty(ddlCategory.Value))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                // A non-numeric category throws here and the outer catch reports it. A value of 0
                // or below means the placeholder is still selected.
                if (Convert.ToInt32(ddlCategory.Value) <= 0)
                {
                    Message("Bạn phải chọn Danh mục.");
                    return;
                }
                var lPhotoDataContracts = (List<RelaxPhotoDataContract>)_cache["Photo"];

                var active = chkactive.Checked ? 1 : 0;

                var path = "Images/ImgComic/";
                var file = fuUpload.PostedFile;

                if (!_insert)
                {
                    var lAdd = new List<RelaxPhotoDataContract>();
                    // Editing needs the cached main row for _id. If the cache has expired or the
                    // row is gone, Save returns without a message.
                    if (lPhotoDataContracts == null) return;
                    var photoDataContract = lPhotoDataContracts.FirstOrDefault(p => p.Id == _id && p.Languagecode == 1);

                    if (photoDataContract == null) return;
                    var image = photoDataContract.Image;

                    // With no file chosen, path falls back to the current image, so Image is kept.
                    // With a file, only the new name is built here; the file is written after the
                    // controller accepts the update.
                    if (file != null)
                    {
                        if (string.IsNullOrEmpty(file.FileName)) path = photoDataContract.Image;
                        else
                        {
                            var fileName = Path.GetFileName(file.FileName);
                            var extImg = new FileInfo(fileName).Extension;
                            if (!PostConfide.IsImageFile(file, extImg)) { Message("Bạn phải chọn ảnh !"); return; }
                            // The file's base name is replaced by the staff id and the current
                            // time parts. For example, staff 7 uploading cat.jpg becomes
                            // 7_Y_M_D_h_m_s_ticks.jpg, with each part taken from DateTime.Now and
                            // the extension kept.
                            var lstr = fileName.Substring(0, fileName.IndexOf(extImg, StringComparison.Ordinal));
                            var lstrnew = Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                            lstr = fileName.Replace(lstr, lstrnew);
                            path += lstr;
                        }
                    }
                    // The rebuilt main row keeps Date, View, Report, UserBrower and Like from the
                    // cached row, and sets Userid to the current session's StaffId.
                    var photoDataContractNew = new RelaxPhotoDataContract
                                               {
                                                   Id = _id,
                                                   Active = active,
                                                   Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                                                   Name = txtname.Value.Replace("'", ""),
                                                   Tag = Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                                                   Languagecode = 1,
                                                   Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                                                   IsDefault = 0,
                                                   Image = path,
                                                   CategoryId = Convert.ToInt32(ddlCategory.Value),
                                                   Userid = Convert.ToInt32(Session["StaffId"]),
                                                   Date = photoDataContract.Date,
                                                   View = photoDataContract.View,
                                                   Report = photoDataContract.Report,
                                                   UserBrower = photoDataContract.UserBrower,
                                                   Like = photoDataContract.Like
                                               };
                    lAdd.Add(photoDataContractNew);

                    // Translations are appended after the main row, so lAdd[0] is always the main
                    // row; the loops below copy shared fields from it.
                    if (_translations != null && _translations.Count > 0)
                    {
                        lAdd.AddRange(_translations);
                    }

                    // If Update returns false, the cache, the files and the form are left as they
                    // were and no message is shown.
                    if (_photoController.Update(lAdd))
                    {
                        //nếu có truyền file thì xóa đi và load lại
                        if (file != null && !string.IsNullOrEmpty(file.FileName)) 
                        {
                            // The old image is deleted and the new upload saved only once the
                            // controller has accepted the update.
                            Utilities.DeleteFile(Server.MapPath("~/" + image));
                            file.SaveAs(Server.MapPath("~/" + path));
                        }

                        var lSrt = string.Empty;
                        var isInsert = false;
                        foreach (var item in lAdd)
                        {
                            // Each sent row is matched in the cache by Id and language. A match is
                            // overwritten, taking shared fields such as Priority, Active and
                            // CategoryId from the main row so every language agrees. A translation
                            // with no match is appended to the cached list.
                            var cached = lPhotoDataContracts.FirstOrDefault(p => p.Id == item.Id && p.Languagecode == item.Languagecode);
                            isInsert = false;
                            if (cached != null)
                            {
                                cached.Name = item.Name;
                                cached.Tag = item.Tag;
                                cached.Image = item.Image;
                                cached.Priority = lAdd[0].Priority;
                                cached.Active = lAdd[0].Active;
                                cached.Detail = item.Detail;
                                cached.Userid = lAdd[0].Userid;
                                cached.IsDefault = lAdd[0].IsDefault;
                                cached.CategoryId = lAdd[0].CategoryId;
                                cached.Date = lAdd[0].Date;
                                cached.View = lAdd[0].View;
                                cached.UserBrower = lAdd[0].UserBrower;
                                cached.Report = item.Report;
                            }
                            else
                            {
                                item.Priority = lAdd[0].Priority;
                                item.Active = lAdd[0].Active;
                                item.Userid = lAdd[0].Userid;
                                item.IsDefault = lAdd[0].IsDefault;
                                item.CategoryId = lAdd[0].CategoryId;
                                item.Date = lAdd[0].Date;
                                item.View = lAdd[0].View;
                                item.UserBrower = lAdd[0].UserBrower;
                                lPhotoDataContracts.Add(item);
                                isInsert = true;
                            }
                            // Language 1 maps to vi-VN, 2 to en-US and any other code to zh-CN;
                            // the link ends with the row's Id and Tag.
                            lSrt = "http://photos.example/Home/PhotoDetail/" + (item.Languagecode == 1 ? "vi-VN" : (item.Languagecode == 2 ? "en-US" : "zh-CN")) + "/" + item.Id + "/" + item.Tag;
                            lblMessageLink.InnerHtml += "<div>" + lSrt + "</div>";
                            if (isInsert)
                            {
                                // Only rows that were newly added to the cache have their link
                                // passed to WriteUrl.
                                _xmlClass.WriteUrl(lSrt, DateTime.Now.ToShortDateString(), "hourly", "1");
                            }
                        }
                        // The patched list is stored again, which restarts its one-hour expiry.
                        _cache.Set("Photo", lPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                        Message("Sửa Thành Công !");
                        grvNgonngu.DataSource = null;
                        grvNgonngu.DataBind();
                        LoadData();
                        // After a successful edit the selection and pending translations are
                        // cleared, and the list panel is shown again.
                        _id = 0;
                        _translations = null;
                        pncontrols.Visible = false;
                        pnDetail.Visible = false;
                        pnviews.Visible = true;
                    }
                }
                else
                {
                    var lAdd = new List<RelaxPhotoDataContract>();
                    var photoDataContractNew = new RelaxPhotoDataContract
                                               {
                                                   Active = active,
                                                   Name = txtname.Value.Replace("'", ""),
                                                   Tag = Utility.ConvertToUnSign(txtname.Value).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                                                   Priority = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),

                                                   Languagecode = 1,
                                                   Detail = HttpUtility.HtmlEncode(txtDetail.Value),
                                                   IsDefault = 0,
                                                   View = 0,
                                                   Date = DateTime.Now,
                                                   CategoryId = Convert.ToInt32(ddlCategory.Value),
                                                   Userid = Convert.ToInt32(Session["StaffId"]),
                                                   Report = 0,
                                                   UserBrower = 0,
                                                   Like = 0,
                                               };
                    // A non-image upload stops the insert before anything is stored; no upload
                    // leaves Image unset.
                    if (file != null && !string.IsNullOrEmpty(file.FileName))
                    {
                        var fileName = Path.GetFileName(file.FileName);
                        var extImg = new FileInfo(fileName).Extension;
                        if (!PostConfide.IsImageFile(file, extImg)) { Message("Bạn phải chọn ảnh !"); return; }
                        var lstr = fileName.Substring(0, fileName.IndexOf(extImg, StringComparison.Ordinal));
                        var lstrnew = Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                        lstr = fileName.Replace(lstr, lstrnew);
                        path += lstr;
                        photoDataContractNew.Image = path;
                    }

                    lAdd.Add(photoDataContractNew);
                    if (_translations != null && _translations.Count > 0)
                    {
                        lAdd.AddRange(_translations);
                    }
                    // Add returns the new Id, which the loop below gives to every row in lAdd, so
                    // the translations share the main record's Id.
                    var lInsertId = _photoController.Add(lAdd);

                    var lSrt = string.Empty;
                    foreach (var item in lAdd)
                    {
                        // Each row takes the main row's shared fields before it joins the cache,
                        // so the cached translations carry the same Priority, Active and
                        // CategoryId.
                        item.Priority = lAdd[0].Priority;
                        item.Active = lAdd[0].Active;
                        item.Userid = lAdd[0].Userid;
                        item.IsDefault = lAdd[0].IsDefault;
                        item.CategoryId = lAdd[0].CategoryId;
                        item.UserBrower = lAdd[0].UserBrower;
                        item.Id = lInsertId;
                        item.Date = lAdd[0].Date;
                        item.View = lAdd[0].View;

                        lSrt = "http://photos.example/Home/PhotoDetail/" + (item.Languagecode == 1 ? "vi-VN" : (item.Languagecode == 2 ? "en-US" : "zh-CN")) + "/" + item.Id + "/" + item.Tag;
                        lblMessageLink.InnerHtml += "<div>" + lSrt + "</div>";
                        // Every inserted row, main and translation alike, has its link passed to
                        // WriteUrl.
                        _xmlClass.WriteUrl(lSrt, DateTime.Now.ToShortDateString(), "hourly", "1");
                        pnLink.Visible = true;
                    }
                    if (lPhotoDataContracts == null) lPhotoDataContracts = new List<RelaxPhotoDataContract>();
                    // The rows are appended to the cached list, or to a new list if the cache had
                    // expired, instead of reloading from the controller.
                    lPhotoDataContracts.AddRange(lAdd);
                    _cache.Set("Photo", lPhotoDataContracts, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });

                    // The upload is written only after the rows are stored, to the path already
                    // recorded in Image.
                    if (file != null && !string.IsNullOrEmpty(file.FileName)) {

                        file.SaveAs(Server.MapPath("~/" + path));
                    }

                    // _insert stays true and _id stays 0, so the form remains in insert mode and
                    // another Save adds a further photo.
                    grvNgonngu.DataSource = null;
                    grvNgonngu.DataBind();
                    _translations = null;

                    Message("Thêm Thành Công !");

                }
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }

        /// <summary>
        /// Returns to the list and resets all four Session values, so the next form opening starts
        /// clean.
        /// </summary>
        private void Back()
        {
            this.pnviews.Visible = true;
            this.pncontrols.Visible = false;
            this.pnDetail.Visible = false;
            _insert = false;
            _id = 0;
            _translations = null;
            _insertNew = false;
            LoadData();
        }

        /// <summary>
        /// Deletes every checked row on the current grid page in one controller call with language
        /// code 1. On success it removes the matching cached main rows and their image files. num
        /// counts every selected Id, including those not found in the cache, and an empty selection
        /// still calls the controller with an empty list.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (!(grid_PostConfide.Rows.Count > 0)) return;
                var num = 0;
                var lId = new List<long>();
                for (var i = 0; i < (grid_PostConfide.Rows.Count); i++)
                {
                    var ck = ((CheckBox)(grid_PostConfide.Rows[i].FindControl("chkselect"))).Checked;
                    if (ck)
                    {
                        var id = ((Label)grid_PostConfide.Rows[i].FindControl("lblId")).Text;
                        lId.Add(Convert.ToInt32(id));
                    }
                }
                // The cache and the files are touched only when the controller reports success;
                // otherwise no message is shown.
                if (_photoController.Delete(lId, 1, Convert.ToInt32(Session["StaffId"])))
                {
                    var lstPhoto = (List<RelaxPhotoDataContract>) _cache["Photo"];
                    if (lstPhoto.Any())
                    {
                        foreach (var id in lId)
                        {
                            var tmp = lstPhoto.FirstOrDefault(p => p.Id == id && p.Languagecode == 1);
                            if (tmp != null)
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + tmp.Image));
                                lstPhoto.Remove(tmp);
                            }
                            num = num + 1;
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
                    _cache.Set("Photo", lstPhoto, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                    LoadData();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the grid to the current staff member's language-1 photos in the category chosen in
        /// ddlCategory1, refreshing the Photo cache for one hour when it is missing. DataSourceID
        /// is cleared because a data control cannot have both DataSource and DataSourceID set. When
        /// the cache stays empty, the grid binds with no source and shows no rows.
        /// </summary>
        public void LoadData()
        {
            grid_PostConfide.DataSourceID = null;
            if (_cache["Photo"] == null)
            {
                var lPhotoDataContracts = _photoController.GetPhotoDataContracts();
                if (lPhotoDataContracts.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(1)
                    };
                    _cache.Set("Photo", lPhotoDataContracts.ToList(), policy);
                }
            }

            var lDatacontracts = (List<RelaxPhotoDataContract>)_cache["Photo"];
            if (lDatacontracts != null)
            {
                // StaffId and the selected category are converted for every row. An empty
                // selection counts as category 0.
                var rows = from c in lDatacontracts
                               where
                                   c.Languagecode == 1 && c.Userid == Convert.ToInt32(Session["StaffId"]) && c.CategoryId == Convert.ToInt32(String.IsNullOrEmpty(ddlCategory1.SelectedValue) ? "0" : ddlCategory1.SelectedValue)
                               select new { c.Active, c.Id, c.Languagecode, c.Name, c.Priority, c.Tag, c.Image, c.Date, c.Userid };

                // Distinct drops rows whose projected fields are all equal, because anonymous
                // types compare by value.
                grid_PostConfide.DataSource = rows.Distinct().ToList();
            }
            grid_PostConfide.DataBind();
        }

        /// <summary>
        /// Resets the main and translation inputs to single-image mode with empty name and
        /// priority. It leaves the Session state, the category and both detail editors as they are.
        /// </summary>
        private void Donew()
        {
            chkactive.Checked = false;
            radSingleSelect.Checked = true;
            radSingleSelectValue.Checked = true;
            imgMultiValue.Visible = false;
            imgSingleValue.Visible = true;
            selectMulti.Visible = false;
            selectSingle.Visible = true;
            txtname.Value = "";
            txtName_Value.Value = "";
            txtord.Value = "";
            txtname.Focus();
        }

        /// <summary>
        /// Writes an alert script straight into the response, placing the text between single
        /// quotes as given.
        /// </summary>
        private void Message(String str)
        {
            Response.Write("<script>alert('" + str + "');</script>");
        }
    }
}
