/*
 * Runs the admin page for staff: it lists employees in a grid and lets an administrator add, edit,
 * toggle, view and delete them, together with each employee's login. Two MemoryCache entries act
 * as the working copy: "Employee" holds the staff list and "Staff" holds the login list. Each
 * handler writes through the controllers first and then patches the cached list, so LoadData can
 * rebind the grid without another query. Session keeps two values across postbacks through _insert
 * and _id: whether the form is adding or updating, and which staff Id it targets. Row commands and
 * the insert button set them, and Save reads them, while the panels pnview, pncontrol and
 * pndetaistaff switch between list, form and detail views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class Staff : System.Web.UI.Page
    {
        /// <summary>
        /// Session-backed flag that tells Save whether the form is adding a new employee (true) or
        /// updating the one in _id. A missing or non-bool session value reads as false. The
        /// property is static only in that it needs no page instance; the value is per session
        /// because it lives in HttpContext.Current.Session.
        /// </summary>
        private static bool _insert
        {
            get { var value = HttpContext.Current.Session["Staff._insert"]; return value is bool && (bool)value; }
            set { HttpContext.Current.Session["Staff._insert"] = value; }
        }
        /// <summary>
        /// Staff Id that the form or a row command is working on, kept in Session so it survives
        /// postbacks. Convert.ToInt32 turns a missing entry (null) into 0, which is also the value
        /// written whenever no row is selected.
        /// </summary>
        private static int _id
        {
            get { return Convert.ToInt32(HttpContext.Current.Session["Staff._id"]); }
            set { HttpContext.Current.Session["Staff._id"] = value; }
        }

        //controller
        private readonly LoginController _loginController = new LoginController();
        private readonly StaffController _staffController = new StaffController();
        readonly Utility _utility = new Utility();

        //cache
        private readonly ObjectCache _cache = MemoryCache.Default;

        /// <summary>
        /// Runs on every request, postback or not. It checks the role and makes sure the login list
        /// is in the "Staff" cache entry. It binds the grid only on the first load, so a postback
        /// keeps the grid rows whose controls the event handlers read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Admin mới có chức năng Staff
            if (Convert.ToInt32(Session["role"]) != 1)
            {
                // Session "role" must be 1; a missing value converts to 0 and is refused as well.
                Message("Bạn không đủ quyền để thực hiện chức năng này.");
                Response.Redirect("Default.aspx");
            }

            // The login list is cached with a 30-day sliding expiration, so it stays while the
            // page keeps being used. A null result from GetAllUser leaves the entry empty, and the
            // load is tried again on the next request.
            if (_cache["Staff"] == null)
            {
                var result = _loginController.GetAllUser();
                if (result != null)
                    _cache.Set("Staff", result.ToList(), new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
            }
            if (!IsPostBack) LoadData();
        }

        /// <summary>
        /// Switches to the empty form in add mode. _id is reset to 0 because Save's insert branch
        /// takes the new Id from the controller's Add, not from _id. The login fields are enabled
        /// here because a successful update leaves txtusername disabled.
        /// </summary>
        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            pnview.Visible = false;
            pncontrol.Visible = true;
            Donew();
            _insert = true;
            _id = 0;
            txtusername.Disabled = false;
            txtpassword.Disabled = false;
            txtrepassword.Disabled = false;
        }

        /// <summary>
        /// Any exception from Back is discarded, as in the other click handlers, so the user gets
        /// no message on failure.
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
        /// Moves the grid to the requested page and rebinds it from the cache, since the new page
        /// index only takes effect on the next DataBind.
        /// </summary>
        protected void grid_advertise_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            try
            {
                grid_staff.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the buttons on each row; CommandArgument carries the staff Id. That Id is stored
        /// in _id first, so Save and later handlers see the same row. The row is looked up only in
        /// the cached "Employee" list: if that entry has expired or the Id is not in it, the
        /// command returns without doing anything.
        /// </summary>
        protected void grid_advertise_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                _id = Convert.ToInt32(e.CommandArgument);
                var ls = (List<RelaxStaffDataContract>)_cache["Employee"];
                if (ls == null)
                    return;
                var item = ls.FirstOrDefault(p => p.Id == _id);
                if (item == null)
                    return;
                if (e.CommandName == "cmd_edit")
                {
                    txtname.Value = item.Name;
                    // Dates are written in the current culture's short date format, the same
                    // culture Convert.ToDateTime uses in Save, so the value parses back.
                    txtbirthday.Text = item.Birthday.ToShortDateString();
                    ddlgender.SelectedValue = item.Gender.ToString();
                    fustaff.ResolveUrl(item.Image);
                    txtidentification.Value = item.Identification.ToString();
                    txttel.Value = item.Tel;
                    txtdegree.Value = item.Degree;
                    txtministry.Value = item.Ministry;
                    txtsalaryratio.Value = item.SalaryRatio.ToString();
                    txtsalary.Value = item.Salary.ToString();
                    txtallowance.Value = item.Allowance.ToString();
                    txthometown.Value = item.Hometown;
                    txtdatebegin.Text = item.DateBegin.ToShortDateString();
                    txtdateend.Text = item.DateEnd.ToShortDateString();
                    txtemail.Value = item.Email;
                    // Active is stored as an int, and only the value 1 checks the box.
                    chkactive.Checked = item.Active == 1;
                    // The employee's login is found by StaffId in the "Staff" cache. When there is
                    // none, the username and role fields keep whatever the form already held.
                    var login = ((List<RelaxLoginsDataContract>)_cache["Staff"] ?? new List<RelaxLoginsDataContract>()).FirstOrDefault(p => p.StaffId == _id);
                    if (login != null)
                    {
                        txtusername.Value = login.UserName;
                        ddlRole.Value = login.Role.ToString();
                    }
                    pncontrol.Visible = true;
                    pnview.Visible = false;
                    pndetaistaff.Visible = false;
                    // Clearing _insert sends the next Save down the update branch for _id.
                    _insert = false;
                }
                if (e.CommandName == "cmd_delete")
                {
                    // The controller's Delete decides success. When it refuses, nothing is removed
                    // locally and the message asks for the employee's rights to be revoked first.
                    // On success the employee's login is deleted and dropped from "Staff", the
                    // photo file is removed, and the row leaves "Employee" before the grid is
                    // rebound.
                    if (_staffController.Delete(new List<long> { _id }))
                    {
                        var list = (List<RelaxLoginsDataContract>)_cache["Staff"];
                        if (list != null)
                        {
                            var user = list.FirstOrDefault(p => p.StaffId == _id);
                            if (user != null)
                            {
                                _loginController.DeleteLogin(user.Id);
                                list.Remove(user);
                                _cache.Set("Staff", list, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
                            }
                        }
                        // The stored Image is a path relative to the site, such as Images/Staff/…,
                        // so it is mapped under the application root.
                        Controllers.Utilities.DeleteFile(Server.MapPath("~/" + item.Image));
                        ls.Remove(item);
                        _cache.Set("Employee", ls, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        LoadData();
                        Message("Xóa Thành Công");
                        _id = 0;
                    }
                    else
                    {
                        Message("Bạn phải hủy hết quyền hạn của nhân viên '" + item.Name + "' này mới có thể xóa nhân viên này");
                    }
                }
                if (e.CommandName == "cmd_active")
                {
                    // Toggles the flag: 1 becomes 0 and any other value becomes 1. The cached
                    // object is changed in place, so the cache shows the toggle whatever Update
                    // returns.
                    item.Active = item.Active == 1 ? 0 : 1;
                    _staffController.Update(item);
                    _cache.Set("Employee", ls, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    LoadData();
                    Message("Cập nhật Thành Công");
                    _id = 0;
                }

                if (e.CommandName == "cmd_detail")
                {
                    // Shows the read-only view for _id; only pndetaistaff stays visible.
                    Detail(_id);
                    pncontrol.Visible = false;
                    pnview.Visible = false;
                    pndetaistaff.Visible = true;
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
        /// Validates the form, then either updates the employee in _id (when _insert is false) or
        /// creates a new employee with a login. In both cases the database is written through the
        /// controllers first and the cached lists are patched afterwards. Any exception ends in the
        /// catch below and its message is shown to the user, for instance from a non-numeric
        /// identification or an unparsable date.
        /// </summary>
        private void Save()
        {
            try
            {
                // Name, birthday, phone, identification and gender are required in both branches;
                // the other fields fall back to defaults further down.
                if (string.IsNullOrEmpty(txtbirthday.Text) || string.IsNullOrEmpty(txtname.Value) || string.IsNullOrEmpty(txttel.Value) || string.IsNullOrEmpty(txtidentification.Value) || string.IsNullOrEmpty(ddlgender.SelectedValue))
                {
                    Message("Bạn phải nhập đầy đủ thông tin gợi ý trên");
                    return;
                }
                var ls = (List<RelaxStaffDataContract>)_cache["Employee"];
                var dir = "Images/Staff/";
                var active = chkactive.Checked ? 1 : 0;
                // A posted file object is needed to go on, even when updating; without one the
                // outer else shows the choose-image message.
                var file = fustaff.PostedFile;
                if (file != null)
                {
                    var filename = Path.GetFileName(file.FileName);
                    // An empty filename means no new image was chosen, which is allowed at this
                    // point. A named file must pass PostConfide.IsImageFile with its extension,
                    // for example ".png" for "a.png".
                    if (!string.IsNullOrEmpty(filename) && !PostConfide.IsImageFile(file, new FileInfo(filename).Extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                    if (!_insert)
                    {
                        if (ls == null)
                            return;
                        var lsUpdate = ls.FirstOrDefault(p => p.Id == _id);
                        if (lsUpdate == null)
                            return;
                        var urlImageOld = lsUpdate.Image;
                        // Keeps the old image path when no new file was chosen. Otherwise it
                        // builds a unique path from the current ticks: ticks 638400000000000000
                        // and "a.png" give "Images/Staff/638400000000000000_a.png".
                        dir = string.IsNullOrEmpty(filename) ? lsUpdate.Image : dir + DateTime.Now.Ticks + "_" + filename;

                        // The password is optional on update. Only when it is typed must it match
                        // the repeat field and be at least 6 characters.
                        if (!string.IsNullOrEmpty(txtpassword.Value))
                        {
                            if (txtpassword.Value != txtrepassword.Value)
                            {
                                Message("Mật khẩu không trùng nhau.");
                                return;
                            }
                            if (txtpassword.Value.Length < 6)
                            {
                                Message("Mật khẩu tối thiểu 6 ký tự.");
                                return;
                            }
                        }

                        var list = (List<RelaxLoginsDataContract>)_cache["Staff"];
                        if (list == null)
                            list = new List<RelaxLoginsDataContract>();

                        // The login is written only when both username and password are given. An
                        // existing login for this StaffId is changed in place in the cached list.
                        // Otherwise a new login is added and its Id is taken from AddLogin.
                        if (!string.IsNullOrEmpty(txtpassword.Value) && !string.IsNullOrEmpty(txtusername.Value))
                        {
                            var user = list.FirstOrDefault(p => p.StaffId == _id);
                            if (user != null)
                            {
                                user.UserName = txtusername.Value;
                                user.Password = _utility.Encrypt("YOUR_ENCRYPTION_KEY", txtpassword.Value);
                                user.Role = Convert.ToInt32(ddlRole.Value);
                                _loginController.UpdateLogin(user);
                                _cache.Set("Staff", list, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
                            }
                            else{
                                // A new login starts active (Active = 1) and uses the username as
                                // its DisplayName.
                                var loginStaff = new RelaxLoginsDataContract
                                {
                                    StaffId = _id,
                                    UserName = txtusername.Value,
                                    Password = _utility.Encrypt("YOUR_ENCRYPTION_KEY", txtpassword.Value),
                                    Active = 1,
                                    Role = Convert.ToInt32(ddlRole.Value),
                                    DisplayName = txtusername.Value
                                };

                                var loginId = _loginController.AddLogin(loginStaff);
                                loginStaff.Id = loginId;

                                list.Add(loginStaff);
                                _cache.Set("Staff", list, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
                            }
                        }
                        // Builds the full record from the form. Empty salary fields become "0",
                        // amounts are rounded to 2 decimals (1234.567 becomes 1234.57), and empty
                        // begin or end dates become the current time. float.Parse uses the current
                        // culture, so the decimal separator typed must match it.
                        var item = new RelaxStaffDataContract
                        {
                            Id = _id,
                            Active = active,
                            Identification = Convert.ToInt32(txtidentification.Value),
                            Tel = txttel.Value,
                            Birthday = Convert.ToDateTime(txtbirthday.Text),
                            Gender = Convert.ToInt32(ddlgender.SelectedValue),
                            Degree = txtdegree.Value,
                            Ministry = txtministry.Value,
                            Salary = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtsalary.Value) ? "0" : txtsalary.Value), 2),
                            SalaryRatio = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtsalaryratio.Value) ? "0" : txtsalaryratio.Value), 2),
                            Allowance = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtallowance.Value) ? "0" : txtallowance.Value), 2),
                            Hometown = txthometown.Value,
                            DateBegin = string.IsNullOrEmpty(txtdatebegin.Text) ? DateTime.Now : Convert.ToDateTime(txtdatebegin.Text),
                            DateEnd = string.IsNullOrEmpty(txtdateend.Text) ? DateTime.Now : Convert.ToDateTime(txtdateend.Text),
                            Email = txtemail.Value,
                            Image = dir,
                            Name = txtname.Value
                        };

                        // Files are touched only after the database update succeeds: the old image
                        // is deleted and the new one is saved at the path built above.
                        if (_staffController.Update(item))
                        {
                            if (!string.IsNullOrEmpty(filename))
                            {
                                Controllers.Utilities.DeleteFile(Server.MapPath("~/" + urlImageOld));
                                file.SaveAs(Server.MapPath("~/" + dir));
                            }
                            // Copies the new values into the cached object field by field; its Id
                            // and login fields stay as they were.
                            var updateitem = ls.FirstOrDefault(p => p.Id == _id);
                            if (updateitem != null)
                            {
                                updateitem.Name = item.Name;
                                updateitem.Image = item.Image;
                                updateitem.Identification = item.Identification;
                                updateitem.DateBegin = item.DateBegin;
                                updateitem.DateEnd = item.DateEnd;
                                updateitem.Birthday = item.Birthday;
                                updateitem.Active = item.Active;
                                updateitem.Allowance = item.Allowance;
                                updateitem.Degree = item.Degree;
                                updateitem.Ministry = item.Ministry;
                                updateitem.Email = item.Email;
                                updateitem.Gender = item.Gender;
                                updateitem.Hometown = item.Hometown;
                                updateitem.Tel = item.Tel;
                                updateitem.Salary = item.Salary;
                                updateitem.SalaryRatio = item.SalaryRatio;
                            }
                            _cache.Set("Employee", ls, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            Message("Sửa Thành Công !");
                            _id = 0;
                            // The username field goes back to disabled; the insert button enables
                            // it again.
                            txtusername.Disabled = true;
                            pncontrol.Visible = false;
                            pnview.Visible = true;
                        }
                        else
                        {
                            Message("Không có bản ghi nào được cập nhật !");
                        }
                    }
                    else
                    {
                        // Insert branch: an image, a username and a matching password are
                        // required. The username must not already be in the cached login list. The
                        // check compares exact strings and sees only the logins held in the cache.
                        var list = (List<RelaxLoginsDataContract>)_cache["Staff"];
                        if (list == null)
                            list = new List<RelaxLoginsDataContract>();
                        if (string.IsNullOrEmpty(filename))
                        {
                            Message("Ảnh không được bỏ trống.");
                            return;
                        }
                        if (string.IsNullOrEmpty(txtusername.Value))
                        {
                            Message("Tên đăng nhập không được để trống.");
                            return;
                        }
                        if (string.IsNullOrEmpty(txtpassword.Value))
                        {
                            Message("Mật khẩu không được để trống.");
                            return;
                        }
                        if (txtpassword.Value != txtrepassword.Value)
                        {
                            Message("Mật khẩu không trùng nhau.");
                            return;
                        }

                        var check = list.Any(p => p.UserName == txtusername.Value);
                        if (check)
                        {
                            Message("Tên đăng nhập đã tồn tại.");
                            return;
                        }
                        // Uses the same tick-based naming as updates, so two uploads with the same
                        // file name get different paths.
                        dir = dir + DateTime.Now.Ticks + "_" + filename;
                        var staff = new RelaxStaffDataContract
                        {
                            Active = active,
                            Identification = Convert.ToInt32(txtidentification.Value),
                            Tel = txttel.Value,
                            Birthday = Convert.ToDateTime(txtbirthday.Text),
                            Gender = Convert.ToInt32(ddlgender.SelectedValue),
                            Degree = txtdegree.Value,
                            Ministry = txtministry.Value,
                            Salary = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtsalary.Value) ? "0" : txtsalary.Value), 2),
                            SalaryRatio = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtsalaryratio.Value) ? "0" : txtsalaryratio.Value), 2),
                            Allowance = (float)Math.Round(float.Parse(string.IsNullOrEmpty(txtallowance.Value) ? "0" : txtallowance.Value), 2),
                            Hometown = txthometown.Value,
                            DateBegin = string.IsNullOrEmpty(txtdatebegin.Text) ? DateTime.Now : Convert.ToDateTime(txtdatebegin.Text),
                            DateEnd = string.IsNullOrEmpty(txtdateend.Text) ? DateTime.Now : Convert.ToDateTime(txtdateend.Text),
                            Email = txtemail.Value,
                            Image = dir,
                            Name = txtname.Value
                        };
                        // Add returns the new staff Id. Zero or less is treated as failure and
                        // leaves the form as it is, without a message.
                        var id = _staffController.Add(staff);
                        if (id > 0)
                        {
                            staff.Id = id;

                            var login = new RelaxLoginsDataContract
                            {
                                StaffId = id,
                                MemberName = txtname.Value,
                                Birthday = Convert.ToDateTime(txtbirthday.Text),
                                UserName = txtusername.Value,
                                Email = txtemail.Value,
                                Gender = Convert.ToInt32(ddlgender.SelectedValue),
                                Degree = txtdegree.Value,
                                Tel = txttel.Value,
                                Password = _utility.Encrypt("YOUR_ENCRYPTION_KEY", txtpassword.Value),
                                Active = 1,
                                Role = Convert.ToInt32(ddlRole.Value),
                                DisplayName = txtusername.Value
                            };
                            // The login is created after the staff row because it needs the new
                            // StaffId. Its Id and UserName are then copied onto the staff object
                            // so the grid can show them.
                            var idLogin = _loginController.Add(login);
                            login.Id = idLogin;
                            staff.LoginId = idLogin;
                            staff.UserName = login.UserName;
                            list.Add(login);
                            _cache.Set("Staff", list, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
                            // The "Employee" entry may have expired or never been filled, since
                            // LoadData caches nothing for an empty table, so a new list is
                            // started.
                            if (ls == null) ls = new List<RelaxStaffDataContract>();
                            ls.Add(staff);
                            _cache.Set("Employee", ls, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            // The image is saved only after both database inserts have returned.
                            file.SaveAs(Server.MapPath("~/" + dir));
                            LoadData();
                            Message("Thêm Thành Công !");
                        }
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

        /// <summary>
        /// Returns to the list view and leaves add or edit mode by clearing both session values.
        /// </summary>
        private void Back()
        {
            pnview.Visible = true;
            pncontrol.Visible = false;
            pndetaistaff.Visible = false;
            _insert = false;
            _id = 0;
        }

        /// <summary>
        /// Binds frvstaff to the cached employee with this Id, projected to the fields the detail
        /// view shows. The entry must be present; otherwise Where throws and the caller's catch
        /// discards the exception.
        /// </summary>
        private void Detail(int id)
        {
            var list = (List<RelaxStaffDataContract>)_cache["Employee"];
            var ls = list.Where(p => p.Id == id).Select(s => new
            {
                s.Active,
                s.Allowance,
                s.Birthday,
                s.DateBegin,
                s.DateEnd,
                s.Degree,
                s.Email,
                s.Gender,
                s.Hometown,
                s.Id,
                s.Identification,
                s.Image,
                s.Ministry,
                s.Name,
                s.Salary,
                s.SalaryRatio,
                s.Tel
            });
            frvstaff.DataSource = ls;
            frvstaff.DataBind();
        }

        /// <summary>
        /// Deletes every employee whose chkselect box is ticked on the current grid page, reading
        /// each Id from the row's lblid label. The controller deletes all of them in one call. On
        /// success the matching logins are deleted and removed from "Staff", and the employees are
        /// removed from the cached "Employee" list.
        /// </summary>
        private void Delete()
        {
            try
            {
                var list = (List<RelaxLoginsDataContract>)_cache["Staff"];
                if (grid_staff.Rows.Count <= 0)
                    return;
                var dem = 0;
                var ls = new List<long>();
                for (var i = 0; i < grid_staff.Rows.Count; i++)
                {
                    // Each row must contain a CheckBox named chkselect and a Label named lblid. If
                    // a control is missing, the cast fails and the bare catch ends the whole
                    // delete without a message.
                    var isChecked = ((System.Web.UI.WebControls.CheckBox)(grid_staff.Rows[i].FindControl("chkselect"))).Checked;
                    if (!isChecked) continue;
                    var id = ((System.Web.UI.WebControls.Label)(grid_staff.Rows[i].FindControl("lblid"))).Text;
                    ls.Add(Convert.ToInt32(id));
                }
                if (_staffController.Delete(ls))
                {
                    if (list != null)
                    {
                        foreach (var staffId in ls)
                        {
                            var item = list.FirstOrDefault(p => p.StaffId == staffId);
                            if (item == null)
                                continue;
                            _loginController.DeleteLogin(item.Id);
                            list.Remove(item);
                        }
                        _cache.Set("Staff", list, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromDays(30) });
                    }

                    // The cached list is changed in place. MemoryCache holds the list object
                    // itself, so no Set is needed for LoadData to see the removals. dem counts
                    // removals from this list, and that is the number the message reports.
                    var staffs = (List<RelaxStaffDataContract>)_cache["Employee"];
                    if (staffs.Any())
                    {
                        foreach (var id in ls)
                        {
                            var item = staffs.FirstOrDefault(p => p.Id == id);
                            if (item == null)
                                continue;

                            staffs.Remove(item);
                            dem += 1;
                        }
                    }
                    LoadData();
                    if (dem != 0) Message("Có " + dem + "bản ghi được Xóa Thành Công"); else Message("Không có bản ghi nào được xóa !");
                }
                else
                {
                    Message("bạn phải hủy bỏ quyền của những nhân viên này trước khi xóa.");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds grid_staff from the "Employee" cache, loading the list from the controller when
        /// the entry is missing. The list is cached for 27 hours, absolute. When the controller
        /// returns no rows, nothing is cached and the grid is not rebound. Distinct on the
        /// anonymous projection drops rows whose listed fields are all equal, because anonymous
        /// types compare by value.
        /// </summary>
        public void LoadData()
        {
            if (_cache["Employee"] == null)
            {
                var ls = _staffController.GetStaffDataContracts().ToList();
                if (ls.Any())
                {
                    var cacheItemPolicy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Employee", ls, cacheItemPolicy);
                    var lists = ls.Select(c => new
                    {
                        c.Active,
                        c.Allowance,
                        c.Birthday,
                        c.DateBegin,
                        c.DateEnd,
                        c.Degree,
                        c.Email,
                        c.Gender,
                        c.Hometown,
                        c.Id,
                        c.Identification,
                        c.Image,
                        c.LoginId,
                        c.Ministry,
                        c.Name,
                        c.Salary,
                        c.SalaryRatio,
                        c.Tel,
                        c.UserName
                    }).Distinct();
                    grid_staff.DataSource = lists.ToList();
                    grid_staff.DataBind();
                }
            }
            else
            {
                // A cached list is used as it is, including the in-place changes made by the
                // handlers above.
                var ls = (List<RelaxStaffDataContract>)_cache["Employee"];
                var lists = ls.Select(c => new
                {
                    c.Active,
                    c.Allowance,
                    c.Birthday,
                    c.DateBegin,
                    c.DateEnd,
                    c.Degree,
                    c.Email,
                    c.Gender,
                    c.Hometown,
                    c.Id,
                    c.Identification,
                    c.Image,
                    c.LoginId,
                    c.Ministry,
                    c.Name,
                    c.Salary,
                    c.SalaryRatio,
                    c.Tel,
                    c.UserName
                }).Distinct();
                grid_staff.DataSource = lists.ToList();
                grid_staff.DataBind();
            }
        }

        /// <summary>
        /// Clears the text fields and the active box for a new entry. The gender and role
        /// drop-downs and the image upload keep their values, and focus moves to the name field.
        /// </summary>
        private void Donew()
        {
            chkactive.Checked = false;
            txtname.Value = "";
            txtallowance.Value = "";
            txtbirthday.Text = "";
            txtdatebegin.Text = "";
            txtdateend.Text = "";
            txtdegree.Value = "";
            txtemail.Value = "";
            txthometown.Value = "";
            txtidentification.Value = "";
            txtministry.Value = "";
            txtpassword.Value = "";
            txtrepassword.Value = "";
            txtsalary.Value = "";
            txtsalaryratio.Value = "";
            txttel.Value = "";
            txtusername.Value = "";
            txtname.Focus();
        }

        /// <summary>
        /// Shows the text as a browser alert by writing a script into the response.
        /// JavaScriptStringEncode escapes quotes and backslashes so the text stays inside the
        /// single-quoted literal.
        /// </summary>
        private void Message(string str)
        {
            Response.Write(@"<script>alert('" + HttpUtility.JavaScriptStringEncode(str) + "');</script>");
        }
    }
}
