/*
 * Code-behind for an admin page that manages two kinds of contact records from one shared list:
 * Type 2 records, which are shown in grid_contact and can be answered by mail, and Type 1 records,
 * which are shown in grid_info and can be created or edited. The full record list is loaded once
 * through ContactController and kept in MemoryCache.Default under the key "Contact". Every handler
 * reads and changes that cached list in place, writes the change through the controller, and then
 * calls Loaddata or Loaddatainfo to rebind a grid. The record being answered, the record being
 * edited and the insert-or-edit mode are kept in session, so they survive between postbacks.
 * Panels are switched on and off to move between the list, form and detail views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;



namespace www.Admin
{
    public partial class Contact : System.Web.UI.Page
    {
        /// <summary>
        /// One controller instance per page request; it carries out every read, add, update and
        /// delete against the stored records.
        /// </summary>
        readonly ContactController _contactControllers = new ContactController();
        readonly Utility _utility = new Utility();
        /// <summary>
        /// Process-wide cache shared by all users and requests, so a change one admin makes to the
        /// "Contact" list is seen by every other session until the entry expires.
        /// </summary>
        readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// Id of the Type 1 record open in the edit form, kept in session. Convert.ToInt64 of a
        /// missing session value gives 0, which no record is expected to match.
        /// </summary>
        private static long _id
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["Contact._id"]); }
            set { HttpContext.Current.Session["Contact._id"] = value; }
        }
        /// <summary>
        /// Id of the Type 2 record being answered, set by cmd_answer, read by Send and reset to 0
        /// by Back.
        /// </summary>
        private static long _answerId
        {
            get { return Convert.ToInt64(HttpContext.Current.Session["Contact._isanswer"]); }
            set { HttpContext.Current.Session["Contact._isanswer"] = value; }
        }
        /// <summary>
        /// Chooses between add and update in Save. It reads false when the session key is missing
        /// or holds something other than a bool, so the form defaults to edit mode.
        /// </summary>
        private static bool _inserted
        {
            get { var value = HttpContext.Current.Session["Contact._inserted"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["Contact._inserted"] = value; }
        }
        /// <summary>
        /// Only roles 1 and 2 may use the page. A missing role converts to 0 and is sent away like
        /// any other role.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Convert.ToInt32(Session["role"]) != 1 && Convert.ToInt32(Session["role"]) != 2)
            {
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                // Response.Redirect with a single argument ends the response, so the grids below
                // are never bound for a user who is not allowed.
                Response.Redirect("Default.aspx");
            }
            // Grids are bound only on the first request. On postbacks they keep their view state
            // and each handler rebinds the grid it changes.
            if (!IsPostBack)
            {
                Loaddata();
                Loaddatainfo();
            }
        }
        #region [ sub function ]
        /// <summary>
        /// Deletes every Type 2 row whose checkbox is ticked.
        /// </summary>
        protected void lbtdel_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Rebinds grid_contact from the cache. It reads the database only if the cache entry has
        /// expired.
        /// </summary>
        protected void lbtrefresh_Click(object sender, EventArgs e)
        {
            Loaddata();
        }
        /// <summary>
        /// Handles the row buttons of grid_contact. CommandArgument carries the record id, and each
        /// command looks the record up in the cached list.
        /// </summary>
        protected void grid_contact_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                // If the cache entry has expired, list is null here; FirstOrDefault then throws,
                // and the empty catch leaves the page unchanged.
                var list = (List<RelaxContactDataContract>)_cache["Contact"];
                if (e.CommandName == "cmd_answer")
                {

                    // The id is stored before Insert switches to the answer form, so Send can tell
                    // which record to mark as answered after the mail goes out.
                    _answerId = Convert.ToInt32(e.CommandArgument);
                    Insert();
                    // Insert clears the mail fields, so the recipient address and name must be
                    // filled in after it runs, not before.
                    var item = list.FirstOrDefault(p => p.Id == _answerId);
                    if (item != null)
                    {
                        txtmailto.Value = item.Email;
                        txtname.Value = item.Title;
                    }

                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The database delete runs first, and the cached copy is removed only when it
                    // reports success, so a failed delete leaves the cache unchanged.
                    if (_contactControllers.Delete(new List<long>() { Convert.ToInt32(e.CommandArgument) }))
                    {
                        var contact = list.FirstOrDefault(p => p.Id == Convert.ToInt32(e.CommandArgument));
                        if (contact != null)
                        {
                            list.Remove(contact);
                            _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        }
                        Loaddata();
                        Message("Có 1 bản ghi đã được xóa thành công !");
                        Loaddata();
                    }
                    else
                    {
                        Message("Không Có bản ghi nào được xóa  !");
                    }
                }
                else if (e.CommandName == "cmd_active")
                {
                    // Toggles the Active flag: 1 becomes 0, and any other value, 0 or otherwise,
                    // becomes 1.
                    var item = list.FirstOrDefault(p => p.Id == Convert.ToInt32(e.CommandArgument));
                    if (item != null)
                    {
                        item.Active = item.Active == 1 ? 0 : 1;
                        // The cached item is changed in place before Update is called, so the
                        // cache shows the new flag whatever Update returns; Set re-stores the same
                        // list and restarts the 27-hour expiry.
                        _contactControllers.Update(item);
                        _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Loaddata();
                    }
                }
                else if (e.CommandName == "cmd_detail")
                {
                    
                    // Where, rather than FirstOrDefault, hands the FormView a sequence, which it
                    // can bind even when the id is not found.
                    var detail = list.Where(p => p.Id == Convert.ToInt32(e.CommandArgument));
                    frvcontact.DataSource = detail;
                    frvcontact.DataBind();
                    pnfeedback.Visible = false;
                    pnview.Visible = false;
                    pndetail.Visible = true;

                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Returns from the answer or detail view to the list. Any exception is caught and
        /// discarded.
        /// </summary>
        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                Back();
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Validates the answer form and sends the mail; see Send.
        /// </summary>
        protected void lbtsend_Click(object sender, EventArgs e)
        {
            try
            {
                Send();
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Clears the answer form without leaving it.
        /// </summary>
        protected void lbthuy_Click(object sender, EventArgs e)
        {
            Donew();
        }
        #endregion
        #region [ news ]
        /// <summary>
        /// Opens an empty form in add mode for a new Type 1 record.
        /// </summary>
        protected void lbtinsertinfo_Click(object sender, EventArgs e)
        {
            try
            {
                Insertinfo();
            }
            catch (Exception ex)
            {
                
            }
        }

        protected void lbtdeleteinfo_Click(object sender, EventArgs e)
        {
            try
            {
                Deleteinfo();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Rebinds grid_info, going to the database only if the cache entry has expired.
        /// </summary>
        protected void lbtrefressinfo_Click(object sender, EventArgs e)
        {
            try
            {
                Loaddatainfo();
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Same command set as grid_contact_RowCommand, but it works on Type 1 rows and uses
        /// cmd_edit in place of cmd_answer.
        /// </summary>
        protected void grid_info_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                var list = (List<RelaxContactDataContract>)_cache["Contact"];
                if (e.CommandName == "cmd_edit")
                {

                    // Stored in session so Save, on a later postback, knows which record to
                    // update.
                    _id = Convert.ToInt32(e.CommandArgument);
                    var item = list.FirstOrDefault(p => p.Id == _id);
                    if (item != null)
                    {
                        txttitleinfo.Value = item.Title;
                        txtcompanyinfo.Value = item.Company;
                        // Details are stored HTML-encoded by Save, so they are decoded here before
                        // going into the editor. Example: "&lt;b&gt;" is shown as "<b>".
                        txtdetailContact.Value = HttpUtility.HtmlDecode(item.Detail);
                        txtdateinfo.Text = item.Date.ToShortDateString();
                        chkactiveinfo.Checked = item.Active == 1;
                    }
                    pnviewinfo.Visible = false;
                    pncontrolinfo.Visible = true;
                    pndetaiinfo.Visible = false;
                    // Switches Save to the update path. Insertinfo sets it back to true for new
                    // records.
                    _inserted = false;

                }
                else if (e.CommandName == "cmd_delete")
                {
                    // The row id goes to the controller as a one-item list, using the same Delete
                    // call as the bulk delete.
                    if (_contactControllers.Delete(new List<long>() { Convert.ToInt32(e.CommandArgument) }))
                    {
                        var contact = list.FirstOrDefault(p => p.Id == Convert.ToInt32(e.CommandArgument));
                        if (contact != null)
                        {
                            list.Remove(contact);
                            _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        }
                        Loaddatainfo();
                        Message("Có 1 bản ghi đã được xóa thành công !");
                    }
                    else
                    {
                        Message("Không Có bản ghi nào được xóa  !");
                    }
                }
                else if (e.CommandName == "cmd_active")
                {
                    var item = list.FirstOrDefault(p => p.Id == Convert.ToInt32(e.CommandArgument));
                    if (item != null)
                    {
                        // Same toggle as in the Type 2 grid: 1 becomes 0, and anything else
                        // becomes 1.
                        item.Active = item.Active == 1 ? 0 : 1;
                        _contactControllers.Update(item);
                        _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        Loaddatainfo();
                    }
                }
                else if (e.CommandName == "cmd_detail")
                {

                    var detail = list.Where(p => p.Id == Convert.ToInt32(e.CommandArgument));
                    frv_detailinfo.DataSource = detail;
                    frv_detailinfo.DataBind();
                    pnviewinfo.Visible = false;
                    pncontrolinfo.Visible = false;
                    pndetaiinfo.Visible = true;

                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Saves the form as either a new or an updated Type 1 record, depending on _inserted.
        /// </summary>
        protected void lbtsaveinfo_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Clears the Type 1 form fields and keeps the current mode.
        /// </summary>
        protected void lbtdonewinfo_Click(object sender, EventArgs e)
        {
            Donewinfo();
        }

        /// <summary>
        /// Leaves the form, resets the mode and the id, and shows the list again.
        /// </summary>
        protected void lbtbackinfo_Click(object sender, EventArgs e)
        {
            Backinfo();
        }
        #endregion
        #region [ support function ]
        /// <summary>
        /// Fills the cache from the database when the entry is missing, then binds Type 2 records
        /// to grid_contact.
        /// </summary>
        private void Loaddata()
        {

            if (_cache["Contact"] == null)
            {
                var dataContracts = _contactControllers.GetContactDataContracts();
                // An empty result is not cached, so every later call goes back to the database
                // until at least one record exists.
                if (dataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Contact", dataContracts.ToList(), policy);
                }
            }
            // Still null when the database returned nothing; DataSource is then left unset and
            // DataBind shows no rows.
            var list = (List<RelaxContactDataContract>)_cache["Contact"];
            if (list != null)
                grid_contact.DataSource = list.Where(p => p.Type == 2).Select(c => new
                {
                    c.Id,
                    c.Name,
                    c.Company,
                    c.Address,
                    c.Tel,
                    c.Email,
                    c.Title,
                    c.Decription,
                    c.Detail,
                    c.Date,
                    c.IsAnswer,
                    c.Active

                }).Distinct().ToList();
            grid_contact.DataBind();
        }
        /// <summary>
        /// Same as Loaddata, but binds Type 1 records to grid_info. Both read the same cache entry,
        /// so whichever runs first loads the list for both grids.
        /// </summary>
        private void Loaddatainfo()
        {
            if (_cache["Contact"] == null)
            {
                var dataContracts = _contactControllers.GetContactDataContracts();
                if (dataContracts.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Contact", dataContracts.ToList(), policy);
                }
            }
            var list = (List<RelaxContactDataContract>)_cache["Contact"];
            if (list != null)
                grid_info.DataSource = list.Where(p => p.Type == 1).Select(c => new
                {
                    c.Id,
                    c.Name,
                    c.Company,
                    c.Address,
                    c.Tel,
                    c.Email,
                    c.Title,
                    c.Decription,
                    c.Detail,
                    c.Date,
                    c.IsAnswer,
                    c.Active

                }).Distinct().ToList();
            grid_info.DataBind();
        }
        /// <summary>
        /// Switches to the answer panel and clears its fields. The caller fills in the recipient
        /// afterwards.
        /// </summary>
        private void Insert()
        {
            pnview.Visible = false;
            pnfeedback.Visible = true;
            pndetail.Visible = false;
            Donew();
        }

        /// <summary>
        /// Bulk delete for grid_contact. It gathers the ids of ticked rows from the chkselect
        /// checkbox and lblid label in each row template.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (grid_contact.Rows.Count > 0)
                {
                    var listid = new List<long>();
                    for (var i = 0; i < grid_contact.Rows.Count; i++)
                    {
                        var chk = ((System.Web.UI.WebControls.CheckBox)grid_contact.Rows[i].FindControl("chkselect")).Checked;
                        if (!chk) continue;
                        var id = ((System.Web.UI.WebControls.Label)grid_contact.Rows[i].FindControl("lblid")).Text;
                        // Rows with an empty id label are skipped. A label that is not numeric
                        // makes Convert.ToInt32 throw, and the outer catch ends the delete before
                        // anything is removed.
                        if (string.IsNullOrEmpty(id)) continue;
                        listid.Add(Convert.ToInt32(id));
                    }
                    // Nothing is deleted unless at least one row is ticked. Example: ticking rows
                    // with ids 5 and 9 sends [5, 9] in one call, and the message reports 2
                    // records.
                    if (listid.Any())
                        if (_contactControllers.Delete(listid))
                        {
                            // Falls back to a new empty list if the cache has expired, so the Set
                            // below stores an empty list, and later loads see no records until
                            // that entry expires.
                            var list = (List<RelaxContactDataContract>)_cache["Contact"] ?? new List<RelaxContactDataContract>();
                            foreach (var id in listid)
                            {
                                var contact = list.FirstOrDefault(p => p.Id == id);
                                if (contact != null)
                                {
                                    list.Remove(contact);
                                }
                            }
                            _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            Message("Có " + listid.Count + " bản ghi đã được xóa thành công !");
                            Loaddata();
                        }
                        else
                        {
                            Message("Không Có bản ghi nào được xóa  !");
                        }
                    else
                    {
                        Message("Không Có bản ghi nào được xóa  !");
                    }
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Hides the answer and detail panels and the message, and forgets the answered id, so a
        /// later Send cannot mark the wrong record.
        /// </summary>
        private void Back()
        {
            pndetail.Visible = false;
            pnfeedback.Visible = false;
            pnview.Visible = true;
            pnMessage.Visible = false;
            _answerId = 0;
            Loaddata();

        }
        /// <summary>
        /// Sends the answer mail and, only when sending succeeds, marks the record in _answerId as
        /// answered (IsAnswer = 1) in both the database and the cache.
        /// </summary>
        private void Send()
        {
            var id = _answerId;
            var nameto = txtname.Value ;
            var maito = txtmailto.Value ;
            var detail = txtdetail1.Value;
            var mailserver = txtmailfrom.Value ;
            var password = txtpassword.Value ;
            // The sender address, its password and the message body are required; the recipient
            // fields are filled in by cmd_answer.
            if (string.IsNullOrEmpty(detail) || string.IsNullOrEmpty(mailserver)|| string.IsNullOrEmpty(password))
            {
                lblMessage.InnerText = @"Các trường trên không được để trống.";
                pnMessage.Visible = true;
            }
            else if (!_utility.IsValidEmail(txtmailfrom.Value))
            {
                // Only the sender address goes through IsValidEmail.
                lblMessage.InnerText = @"mail không đúng định dạng.";
                pnMessage.Visible = true;
            }
            else
            {
                // The sender address and password typed into the form go to SendMail along with
                // the recipient, body and name. The return value alone decides whether the record
                // is marked.
                var ok = _utility.SendMail(mailserver, password, maito, detail, nameto);
                if (!ok)
                {
                    lblMessage.InnerText = @"Chưa gửi được mail.";
                    pnMessage.Visible = true;
                }
                else
                {
                    var list = (List<RelaxContactDataContract>)_cache["Contact"];
                    // With _answerId at 0, as after Back, no record matches and the mail is sent
                    // without marking anything.
                    var item = list.FirstOrDefault(p => p.Id == Convert.ToInt32(id));
                    if (item != null)
                    {
                        item.IsAnswer = 1;
                        _contactControllers.Update(item);
                        _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    }
                }
            }
        }
        /// <summary>
        /// Empties the four answer fields and puts the cursor on the sender address.
        /// </summary>
        private void Donew()
        {
            txtmailfrom.Value = "";
            txtmailto.Value = "";
            txtname.Value = "";
            txtdetail1.Value = "";
            txtmailfrom.Focus();
        }

        /// <summary>
        /// Shows the edit panel in add mode; fields left over from an earlier edit stay until
        /// Donewinfo clears them.
        /// </summary>
        private void Insertinfo()
        {
            pnviewinfo.Visible = false;
            pncontrolinfo.Visible = true;
            pndetaiinfo.Visible = false;
            pnMesageInfo.Visible = false;
            _inserted = true;
        }

        /// <summary>
        /// Bulk delete for grid_info. It works like Delete, but shows its result in the info
        /// message panel instead of a script alert.
        /// </summary>
        private void Deleteinfo()
        {
            try
            {
                if (grid_info.Rows.Count > 0)
                {
                    var listid = new List<long>();
                    for (var i = 0; i < grid_info.Rows.Count; i++)
                    {
                        var chk = ((System.Web.UI.WebControls.CheckBox)grid_info.Rows[i].FindControl("chkselect")).Checked;
                        if (!chk) continue;
                        var id = ((System.Web.UI.WebControls.Label)grid_info.Rows[i].FindControl("lblid")).Text;
                        if (string.IsNullOrEmpty(id)) continue;
                        listid.Add(Convert.ToInt32(id));
                    }
                    // The same three outcomes as Delete: records removed, the controller refusing,
                    // or nothing ticked.
                    if (listid.Any())
                        if (_contactControllers.Delete(listid))
                        {
                            var list = (List<RelaxContactDataContract>)_cache["Contact"] ?? new List<RelaxContactDataContract>();
                            foreach (var id in listid)
                            {
                                var contact = list.FirstOrDefault(p => p.Id == id);
                                if (contact != null)
                                {
                                    list.Remove(contact);
                                }
                            }
                            _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            pnMesageInfo.Visible = true;
                            lblMessageInfo.InnerText = "Có " + listid.Count + " bản ghi đã được xóa thành công !";
                            Loaddatainfo();
                        }
                        else
                        {
                            pnMesageInfo.Visible = true;
                            lblMessageInfo.InnerText = "Không Có bản ghi nào được xóa  !";
                        }
                    else
                    {
                        pnMesageInfo.Visible = true;
                        lblMessageInfo.InnerText = "Không Có bản ghi nào được xóa  !";
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Company, title and detail are required. The date falls back to today, and Type is always
        /// written as 1, so a saved record always appears in grid_info.
        /// </summary>
        private void Save()
        {
            try
            {
                var list = (List<RelaxContactDataContract>)_cache["Contact"];
                if (string.IsNullOrEmpty(txtcompanyinfo.Value) || string.IsNullOrEmpty(txttitleinfo.Value) || string.IsNullOrEmpty(txtdetailContact.Value))
                {
                    lblMessageInfo.InnerText = "Bạn phải nhập thông tin đầy đủ vào các gợi ý bên trên !";
                    pnMesageInfo.Visible = true;
                }
                else
                {
                    var active = chkactiveinfo.Checked ? 1 : 0;
                    // In edit mode the record named by _id must exist in the cached list. If it
                    // does not, reading its fields throws, and the catch ends Save without showing
                    // a message.
                    if (!_inserted)
                    {
                        var item = list.FirstOrDefault(p => p.Id == _id);
                        // A full contract is built so Update receives every column, with the
                        // fields the form does not show copied from the cached item.
                        var conta = new RelaxContactDataContract()
                        {
                            Id = _id,
                            // the form edits only the fields below; the others keep their stored values
                            Name = item.Name, Address = item.Address, Tel = item.Tel, Email = item.Email,
                            Decription = item.Decription, IsAnswer = item.IsAnswer,
                            Company = txtcompanyinfo.Value,
                            Title = txttitleinfo.Value,
                            Detail = HttpUtility.HtmlEncode(txtdetailContact.Value),
                            Date = DateTime.Parse(string.IsNullOrEmpty(txtdateinfo.Text) ? DateTime.Now.ToShortDateString() : txtdateinfo.Text),
                            Active = active,
                            Type = 1
                        };
                        // The cached item is updated field by field only after a successful
                        // database update, so the list keeps its instance and grid_info sees the
                        // change.
                        if (_contactControllers.Update(conta))
                        {
                            if (item != null)
                            {
                                item.Title = conta.Title;
                                item.Company = conta.Company;
                                item.Detail = conta.Detail;
                                item.Date = conta.Date;
                                item.Active = conta.Active;
                                item.Type = conta.Type;
                            }
                            _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            lblMessageInfo.InnerText = "Có 1 bản ghi vừa được cập nhập thành công!";
                            pnMesageInfo.Visible = true;

                        }
                    }
                    else
                    {
                        // Name, address, phone, email and the other fields the form does not show
                        // are left at their defaults for new records.
                        var conta = new RelaxContactDataContract()
                        {
                            Company = txtcompanyinfo.Value,
                            Title = txttitleinfo.Value,
                            Detail = HttpUtility.HtmlEncode(txtdetailContact.Value),
                            Date = DateTime.Parse(string.IsNullOrEmpty(txtdateinfo.Text) ? DateTime.Now.ToShortDateString() : txtdateinfo.Text),
                            Active = active,
                            Type = 1
                        };
                        // The id returned by Add is put on the contract before it is cached, so a
                        // later edit or delete can find it by Id.
                        var id = _contactControllers.Add(conta);
                        conta.Id = id;
                        // A missing cache entry is replaced by a list holding only the new record.
                        // Loaddatainfo will then show just that record until the entry expires.
                        if (list == null) list = new List<RelaxContactDataContract>();
                        list.Add(conta);
                        _cache.Set("Contact", list, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        lblMessageInfo.InnerText = "Có 1 bản ghi vừa được Thêm thành công !";
                        pnMesageInfo.Visible = true;
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Clears the Type 1 form, unticks Active, and focuses the title field.
        /// </summary>
        private void Donewinfo()
        {
            txtcompanyinfo.Value = "";
            txtdateinfo.Text = "";
            txttitleinfo.Value = "";
            txtdetailContact.Value = "";
            chkactiveinfo.Checked = false;
            txttitleinfo.Focus();
        }
        private void Backinfo()
        {
            
            pnviewinfo.Visible = true;
            pncontrolinfo.Visible = false;
            pndetaiinfo.Visible = false;
            pnMesageInfo.Visible = false;
            _inserted = false;
            // With _id at 0 and edit mode on, a Save reached without cmd_edit or Insertinfo finds
            // no cached item.
            _id = 0;
            Loaddatainfo();
        }
        /// <summary>
        /// Shows msg as a browser alert by writing a script block into the response, so it appears
        /// only on pages that are rendered, not after a redirect.
        /// </summary>
        private void Message(string msg)
        {
            Response.Write("<script>alert('" + msg + "');</script>");
        }
        #endregion
    }
}
