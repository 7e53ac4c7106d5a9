/*
 * Admin page for listing, adding, editing, activating and deleting advertisements. Each advert is
 * stored per language and identified by the pair of Id and language code. Page_Load admits only
 * sessions with role 1 or 2, and on first load it fills the group, type, link-target and language
 * dropdowns. The full advert list for all languages is kept in the process-wide MemoryCache under
 * "Advertise" for one hour. LoadData fills that cache from the controller when it is empty and
 * binds the grid to the rows matching the chosen group and list language. Every write calls the
 * controller and then edits the cached list in place. Insert-versus-edit mode and the selected Id
 * live in session: the insert button or a grid row command sets them, and Save reads them later.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;
using Core.Contract.DataContract;
using AjaxControlToolkit;
using www.Controllers;
using www.Core.Contract.DataContract;
using www.Controllerss;
namespace www.Admin
{
    public partial class Advertise : System.Web.UI.Page
    {
        /// <summary>
        /// Both controllers are created fresh with every page instance, so they hold nothing
        /// between requests.
        /// </summary>
        private readonly global::Controllerss.AdvertiseController _advertiseControllers = new global::Controllerss.AdvertiseController();
        private readonly www.Controllerss.LanguageController _languageController = new www.Controllerss.LanguageController();
        /// <summary>
        /// The property is static but its value is kept in the user's session, so each session has
        /// its own mode. A missing or non-bool session value reads as false, which sends Save down
        /// the edit branch.
        /// </summary>
        private static bool _insert
        {
            get { var value = HttpContext.Current.Session["Advertise._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["Advertise._insert"] = value; }
        }
        /// <summary>
        /// Like _insert, this is kept per session. A missing value converts to 0. Zero means no
        /// advert is selected, and DeleteLanguage skips any Id that is not above zero.
        /// </summary>
        private static int _id
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["Advertise._id"]); }
            set { HttpContext.Current.Session["Advertise._id"] = value; }
        }
        /// <summary>
        /// MemoryCache.Default is one instance for the whole process. Every admin session therefore
        /// reads and edits the same cached advert list, and one user's changes show up for all.
        /// </summary>
        private readonly System.Runtime.Caching.ObjectCache _cache = System.Runtime.Caching.MemoryCache.Default;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Phân quyền

            if ((Convert.ToInt32(Session["role"]) != 1) &&
               (Convert.ToInt32(Session["role"]) != 2))
            {
                // Only the role values 1 and 2 pass. Any other value, or a missing one, which
                // converts to 0, takes this branch and is redirected to Default.aspx.
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }

            // Khởi tạo cache cho ngôn ngữ

            if (Cache["Language"] == null)
            {
                // The language list is cached application-wide with a 30-day sliding expiry;
                // MaxValue as the absolute expiry means none is set.
                IQueryable<RelaxLanguageDataContract> lLanguage = _languageController.GetLanguageDataContracts();
                // Nothing is cached when the query returns no rows, so the query runs again on the
                // next load.
                if (lLanguage.Any()) Cache.Insert("Language", lLanguage.ToList(), null, DateTime.MaxValue, TimeSpan.FromDays(30));
            }

            // The dropdowns are filled only on the first GET, so their items and selections come
            // from view state on postbacks.
            if (!IsPostBack)
            {
                // Thêm các group quảng cáo
                string[] groupads = {"1,Banner","2,Sidebar top","3,Sidebar bottom","4,Footer"};
                // The same list feeds both the group filter and the advert type, so an advert
                // saved with type 2 is listed when group 2 is chosen. LoadData compares Type with
                // the group dropdown's value.
                Utilities.Dropdownlists.Addlist(ddlgroups, groupads, "vi-VN");

                // Thêm type của quảng cáo
                Utilities.Dropdownlists.Addlist(ddltype_advertise, groupads, "vi-VN");

                // Thêm type của link quảng cáo
                string[] typelink = { "_self,_self","_blank,_blank","_parent,_parent","_search,_search","_top,_top" };
                // These five values are the standard HTML link target names and become the
                // advert's Target.
                Utilities.Dropdownlists.Addlist(ddltype_link, typelink, "vi-VN");


                // Thêm Language
                var lLanguage = (List<RelaxLanguageDataContract>)Cache["Language"];
                // The list can be null when the language query returned nothing. In that case the
                // language dropdowns stay as declared in the markup.
                if (lLanguage != null)
                {
                    // Only languages of Type 1 are offered in the language dropdowns.
                    IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts = lLanguage.Where(l => l.Type == 1);
                    Addlist(lLanguageDataContracts);
                }
            }
        }


        protected void ddlgroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the group filter rebinds the grid from the cache, without going back to the
            // database unless the cache has expired.
            LoadData();
        }

        protected void ddlLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            // Switches from the grid panel to the form panel and clears the fields. Setting insert
            // mode with Id 0 makes the next Save add a new advert.
            pnviews.Visible = false;
            pncontrols.Visible = true;
            Donew();
            _insert = true; _id = 0;
        }

        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from Back is swallowed, so the page simply re-renders.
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
                // Delete handles the checkbox-selected rows, unlike the per-row cmd_delete in the
                // row command.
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
                // The new page index must be set before LoadData, because DataBind uses it to
                // choose which slice of the filtered rows to show.
                grid_advertise.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
            }
        }

        protected void ddlgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command argument is the advert Id. Storing it in session lets the later
                // Save, or DeleteLanguage, act on this advert.
                _id = Convert.ToInt32(e.CommandArgument.ToString());
                // If the hour-long cache has expired, LoadData reloads it from the controller
                // before the lookup.
                if (_cache["Advertise"] == null) LoadData();
                var advertise = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
                if (advertise == null) return;
                // A row is matched on both Id and the list-language dropdown, since the same Id
                // exists once per language.
                RelaxAdvertiseDataContract item = advertise.FirstOrDefault(p => p.Id == _id && p.Languagecode == Convert.ToInt32(ddlLanguage1.SelectedValue));
                if (item == null) return;

                if (e.CommandName == "cmd_edit")
                {
                    txtname.Value = item.Name;
                    fuadvertise.ResolveUrl(item.Image);
                    txtlink.Value = item.Link;
                    txtdecription.Value = item.Decription;
                    // Setting the form's dropdowns to the stored values only works when those
                    // values are among their items.
                    ddltype_advertise.Value = item.Type.ToString();
                    ddltype_link.Value = item.Target;
                    txtord.Value = item.Ord.ToString();
                    txtDateBegin.Text = item.FromDate.ToShortDateString();
                    txtDateEnd.Text = item.ToDate.ToShortDateString();
                    // The custom format groups thousands with the current culture's separator, for
                    // example 1200 becomes 1,200 under a comma culture. Save strips the commas
                    // again before parsing.
                    txtprice.Value = String.Format("{0:#,##0}", item.Price);
                    chkactive.Checked = item.Active == 1;
                    ddlLanguage.Value = item.Languagecode.ToString();
                    pncontrols.Visible = true; pnviews.Visible = false;
                    // Clearing insert mode makes the next Save update the advert held in _id.
                    _insert = false;
                }
                else if (e.CommandName == "cmd_delete")
                {
                    // Xóa các bản dịch trước do là khô chính
                    DeleteLanguage(Convert.ToInt32(ddlLanguage1.SelectedValue));
                    // Xóa ảnh trước
                    Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                    // Xóa bản gốc
                    advertise.Remove(item);
                    // Set replaces the cache entry, which also restarts its one-hour expiry.
                    _cache.Set("Advertise", advertise, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                    LoadData();
                    Message("Xóa Thành Công"); _id = 0;
                }
                else if (e.CommandName == "cmd_active")
                {
                    // Active flips between 1 and 0. Any value other than 1 becomes 1.
                    item.Active = item.Active == 1 ? 0 : 1;
                    // The store is updated first and the cached item, already changed in place, is
                    // then re-set so the grid shows the new state.
                    _advertiseControllers.Update(new List<RelaxAdvertiseDataContract> { item });
                    _cache.Set("Advertise", advertise, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                    LoadData();
                    Message("Cập nhật Thành Công"); _id = 0;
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

        /// <summary>
        /// Both language dropdowns get a "0" placeholder first. Save refuses language 0, and
        /// DeleteLanguage ignores it.
        /// </summary>
        private void Addlist(IEnumerable<RelaxLanguageDataContract> lLanguageDataContracts)
        {
            // LoadLanguage
            ddlLanguage1.Items.Clear();
            ddlLanguage1.Items.Add(new ListItem("--Chọn--", "0"));
            ddlLanguage.Items.Clear();
            ddlLanguage.Items.Add(new ListItem("--Chọn--", "0"));
            foreach (RelaxLanguageDataContract a in lLanguageDataContracts)
            {
                ddlLanguage.Items.Add(new ListItem(a.Name, a.Id.ToString()));
                ddlLanguage1.Items.Add(new ListItem(a.Name, a.Id.ToString()));
            }
        }

        private void DeleteLanguage(int iLanguageCode)
        {
            // Codes of zero or below, such as the placeholder, delete nothing.
            if (iLanguageCode <= 0) return;
            if (_id > 0)
            {
                // Removes only the version of advert _id in the given language through the
                // controller. The cached list is not touched here.
                _advertiseControllers.Delete(new List<long> { _id }, iLanguageCode);
            }
        }

        private void Save()
        {
            try
            {
                // Link, name, order, description, type and a real language must all be set. Price
                // and the dates are not checked here. Text that fails to parse later throws, and
                // the catch below shows its message.
                if (String.IsNullOrEmpty(txtlink.Value) || String.IsNullOrEmpty(txtname.Value) || String.IsNullOrEmpty(txtord.Value) ||
                    String.IsNullOrEmpty(txtdecription.Value) || String.IsNullOrEmpty(ddltype_advertise.Value) ||
                    Convert.ToInt32(ddlLanguage.Value) <= 0)
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                if (_cache["Advertise"] == null) LoadData();
                var advertise = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
                // Image paths are stored relative to the site root, for example
                // Images/Advertise/a.png, and resolved with Server.MapPath("~/" + path) whenever a
                // file is read or written.
                string path = "Images/Advertise/";
                int active = chkactive.Checked ? 1 : 0;
                // PostedFile is normally non-null on a postback even with no file chosen. In that
                // case its file name is empty and imageChanged stays empty.
                var fsImgFile = fuadvertise.PostedFile;
                if (fsImgFile != null)
                {
                    string imageChanged = System.IO.Path.GetFileName(fsImgFile.FileName);
                    if (!String.IsNullOrEmpty(imageChanged))
                    {
                        // The extension is taken from the bare file name. PostConfide.IsImageFile
                        // decides whether the upload counts as an image.
                        if (!PostConfide.IsImageFile(fsImgFile, new System.IO.FileInfo(imageChanged).Extension))
                        {
                            Message("Bạn phải chọn ảnh !"); return;
                        }
                        // Another advert's image of the same name stays: this one is saved under a name of its own.
                        if (System.IO.File.Exists(Server.MapPath("~/" + path + imageChanged))) imageChanged = DateTime.Now.Ticks + "_" + imageChanged;
                    }
                    if (_insert == false)
                    {
                        var lAdvertises = new List<RelaxAdvertiseDataContract>();
                        if (advertise == null) return;
                        // Edit looks the advert up with the form's language dropdown, not the list
                        // one. The language shown in the form when editing began must therefore
                        // still be selected.
                        RelaxAdvertiseDataContract item = advertise.FirstOrDefault(p => p.Id == _id && p.Languagecode == Convert.ToInt32(ddlLanguage.Value));
                        if (item == null) return;

                        string imageBackup = item.Image;
                        // With no new upload the stored path is kept, and no file is deleted or
                        // saved below.
                        if (String.IsNullOrEmpty(imageChanged)) path = item.Image;
                        else path = path + imageChanged;
                        string[] arrPrice = txtprice.Value.Split(',');
                        // Splitting on commas and joining the parts removes the thousands
                        // separators, so "1,200,000" becomes "1200000" and parses to 1200000.
                        string str = arrPrice.Aggregate("", (current, s) => current + s);
                        var l = new RelaxAdvertiseDataContract
                        {
                                Id = _id,
                                Active = active,
                                Link = txtlink.Value,
                                Ord = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                                Target = ddltype_link.Value,
                                Type = Convert.ToInt32(ddltype_advertise.Value),
                                Image = path,
                                Name = txtname.Value,
                                Decription = txtdecription.Value,
                                Languagecode = Convert.ToInt32(ddlLanguage.Value),
                                FromDate = Convert.ToDateTime(txtDateBegin.Text),
                                ToDate = Convert.ToDateTime(txtDateEnd.Text),
                                Price = Convert.ToDouble(str ?? "0")
                        };
                        lAdvertises.Add(l);
                        // Cập nhật gốc
                        if (_advertiseControllers.Update(lAdvertises))
                        {
                            // The old image is removed and the new one written only after the
                            // store accepted the update, so a failed update leaves the files as
                            // they were.
                            if (!String.IsNullOrEmpty(imageChanged))
                            {
                                Utilities.DeleteFile(Server.MapPath("~/" + imageBackup));
                                fsImgFile.SaveAs(Server.MapPath("~/" + path));
                            }
                            // Nếu là bản gốc , phải cập nhật lại bản sao
                            foreach (var lAdvertise in lAdvertises)
                            {
                                // Copies the saved values onto the cached object with the same Id
                                // and language, so the grid reflects the edit without reloading
                                // from the database.
                                RelaxAdvertiseDataContract item1 = advertise.FirstOrDefault(p => p.Id == lAdvertise.Id && p.Languagecode == lAdvertise.Languagecode);
                                if (item1 != null)
                                {
                                    item1.Name = lAdvertise.Name;
                                    item1.Image = lAdvertise.Image;
                                    item1.Link = lAdvertise.Link;
                                    item1.Ord = lAdvertises[0].Ord;
                                    item1.Target = lAdvertise.Target;
                                    item1.Type = lAdvertises[0].Type;
                                    item1.Decription = lAdvertise.Decription;
                                    item1.Active = lAdvertise.Active;
                                    item1.Price = lAdvertise.Price;
                                    item1.FromDate = lAdvertise.FromDate;
                                    item1.ToDate = lAdvertise.ToDate;
                                    item1.Active = lAdvertise.Active;
                                }
                            }
                            _cache.Set("Advertise", advertise, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                            // Clearing the Id and returning to the grid panel ends edit mode.
                            // _insert stays false.
                            Message("Sửa Thành Công !"); _id = 0;
                            pncontrols.Visible = false; pnviews.Visible = true;
                        }
                    }
                    else
                    {
                        // A new advert must come with an image. There is no stored path to fall
                        // back on.
                        if (String.IsNullOrEmpty(imageChanged))
                        {
                            Message("Ảnh không được bỏ trống."); return;
                        }

                        string[] arrPrice = txtprice.Value.Split(',');
                        string str = arrPrice.Aggregate("", (current, s) => current + s);
                        path = path + imageChanged;
                        var lAdvertises = new List<RelaxAdvertiseDataContract>();

                        // The Id is 0 at this point. The controller assigns the real one.
                        var l = new RelaxAdvertiseDataContract
                        {
                                Id = _id,
                                Active = active,
                                Link = txtlink.Value,
                                Ord = string.IsNullOrEmpty(txtord.Value) ? 0 : Convert.ToInt32(txtord.Value),
                                Target = ddltype_link.Value,
                                Type = Convert.ToInt32(ddltype_advertise.Value),
                                Image = path,
                                Name = txtname.Value,
                                Decription = txtdecription.Value,
                                Languagecode = Convert.ToInt32(ddlLanguage.Value),
                                FromDate = Convert.ToDateTime(txtDateBegin.Text),
                                ToDate = Convert.ToDateTime(txtDateEnd.Text),
                                Price = Convert.ToDouble(str)
                        };
                        lAdvertises.Add(l);

                        // Thêm mới bản gốc
                        long idadvertise = _advertiseControllers.Add(lAdvertises);
                        // Lập lại ID vừa Add
                        foreach (var lAdvertise in lAdvertises)
                        {
                            lAdvertise.Id = idadvertise;
                        }
                        // Cập  nhật lại Cache

                        if (advertise == null) advertise = new List<RelaxAdvertiseDataContract>();
                        advertise.AddRange(lAdvertises);
                        _cache.Set("Advertise", advertise, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
                        // Save Ảnh
                        fsImgFile.SaveAs(Server.MapPath("~/" + path));
                        Message("Thêm Thành Công !");
                    }
                }
                else
                {
                    Message("Bạn phải chọn ảnh !");
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }

        private void Back()
        {
            // Returns to the grid panel and resets session state, so no advert stays selected for
            // a later Save.
            pnviews.Visible = true; pncontrols.Visible = false;
            _insert = false; _id = 0;
            LoadData();
        }

        private void Delete()
        {
            try
            {
                // With no visible rows there is nothing to collect. Only rows on the current grid
                // page can be selected.
                if (grid_advertise.Rows.Count <= 0) return;
                int dem = 0;
                var l = new List<long>();
                for (int i = 0; i < grid_advertise.Rows.Count; i++)
                {
                    bool m = ((CheckBox)grid_advertise.Rows[i].FindControl("chkselect")).Checked;
                    if (m == true)
                    {
                        // The Id comes from a label in the row template, so the grid markup must
                        // contain both chkselect and lblid.
                        string id = ((Label)grid_advertise.Rows[i].FindControl("lblid")).Text;
                        l.Add(Convert.ToInt32(id));
                    }
                }
                // Deletes the checked Ids in the list language only. Other language versions of
                // the same Id are kept.
                _advertiseControllers.Delete(l, Convert.ToInt32(ddlLanguage1.SelectedValue));
                if (_cache["Advertise"] == null) LoadData();
                var advertise = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
                if (advertise != null && advertise.Any())
                {
                    foreach (long id in l)
                    {
                        // The Id is matched against the cache with the same language used for the
                        // delete, so the grid stays in step with the store.
                        RelaxAdvertiseDataContract item = advertise.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(ddlLanguage1.SelectedValue));
                        if (item != null) advertise.Remove(item);
                        // dem counts every checked Id while the cache holds rows, whether or not
                        // that Id was found there.
                        dem++;
                    }
                }
                if (dem != 0)
                {
                    Message("Có " + dem + "bản ghi được Xóa Thành Công");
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

        public void LoadData()
        {
            // A cold cache is filled from the controller as a concrete list. Both branches then
            // filter by group type and list language.
            if (_cache["Advertise"] == null)
            {
                var lAdvertises = _advertiseControllers.GetAdvertiseDataContracts();

                if (lAdvertises != null)
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(1)
                    };
                    // The one-hour absolute expiry means changes made directly in the database
                    // show here within an hour at most.
                    _cache.Set("Advertise", lAdvertises.ToList(), policy);

                    var temp =
                        lAdvertises.Where(p => p.Type == Convert.ToInt32(ddlgroups.SelectedValue) && p.Languagecode == Convert.ToInt32(ddlLanguage1.SelectedValue))
                            .Select(
                                a =>
                                new
                                {
                                    a.Active, 
                                    a.Decription, 
                                    a.Id, 
                                    a.Image, 
                                    a.Languagecode, 
                                    a.Link, 
                                    a.Name, 
                                    a.Ord, 
                                    a.Target, 
                                    a.Type, 
                                    a.FromDate,
                                    a.ToDate,
                                    a.Price
                                }
                                ).Distinct().ToList();
                    // Binding to the projection exposes only these fields to the grid's columns
                    // and commands.
                    grid_advertise.DataSource = temp;
                    grid_advertise.DataBind();
                }
            }
            else
            {
                // Rows of every type and language stay in the cache. This branch only picks the
                // slice to show.
                var lAdvertises = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];

                var temp = lAdvertises.Where(p => p.Type == Convert.ToInt32(ddlgroups.SelectedValue) && p.Languagecode == Convert.ToInt32(ddlLanguage1.SelectedValue))
                  .Select(
                      a =>
                      new
                      {
                          a.Active,
                          a.Decription,
                          a.Id,
                          a.Image,
                          a.Languagecode,
                          a.Link,
                          a.Name,
                          a.Ord,
                          a.Target,
                          a.Type,
                          a.FromDate,
                          a.ToDate,
                          a.Price
                      }
                      ).Distinct().ToList();
                grid_advertise.DataSource = temp;
                grid_advertise.DataBind();
            }
        }          

        private void Donew()
        {
            // Only the checkbox and the text fields are cleared. Dates, price, dropdowns and any
            // chosen file keep their values.
            chkactive.Checked = false; txtdecription.Value = ""; txtname.Value = ""; txtlink.Value = ""; txtord.Value = "";
            txtname.Focus();
        }

        private void Message(string str)
        {
            // The text is placed inside a single-quoted alert script written straight into the
            // response, so it shows as a browser popup when the page renders.
            Response.Write("<script>alert('" + str + "');</script>");
        }

    }
}
