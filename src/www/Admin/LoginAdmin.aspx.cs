/*
 * Handles admin sign-in by checking the typed username and password against a user list kept in
 * the shared in-memory cache under "Staff". Page_Load refills that entry when it is missing, and
 * because it runs before the Logon click handler, the list is ready when CheckExists reads it. A
 * match writes the user's name, Id and Role to session, where Logout clears them and ManagerUser
 * reads the role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class LoginAdmin : Page
    {
        #region Property
        /// <summary>
        /// MemoryCache.Default is one cache for the whole process, so an entry set here is seen by
        /// every request until it expires.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LoginController _loginController = new LoginController();
        private readonly Utility _utility = new Utility();
        #endregion
        #region Event
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void  Logon(object sender,EventArgs e)
        {
            try
            {
                if (CheckExists())
                {
                    Response.Redirect("Default.aspx");
                }
                else
                {
                    Message("Tên đăng nhập hoặc mật khẩu không chính xác.");
                } 
            }
            catch (Exception)
            {
            }
           
        }
        #endregion
        #region Method
        /// <summary>
        /// Users are loaded only when the entry is missing, and an empty result caches nothing, so
        /// the next load queries again. The entry expires 27 hours after it is set: one set at
        /// 09:00 expires at 12:00 the next day.
        /// </summary>
        protected void LoadData()
        {
            if (_cache["Staff"] == null)
            {
                var users = _loginController.GetAllUser();
                if (users.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Staff", users.ToList(), policy);
                }
            }
        }
        private bool CheckExists()
        {
            if (String.IsNullOrEmpty(txtUsername.Value))
            {
                Message("Bạn phải nhập vào tên đăng nhập.");
                return false;
            }
            if (String.IsNullOrEmpty(txtPassword.Value))
            {
                Message("Bạn phải nhập vào tên mật khẩu.");
                return false;
            }
            var lstUser = (List<RelaxLoginsDataContract>)_cache["Staff"];
            // If no users were cached, sign-in fails without showing any message.
            if (lstUser == null) return false;
            // Only accounts whose Active equals 1 can sign in, and if a name appears twice the
            // first match in list order is used.
            var userEntity = lstUser.FirstOrDefault(p => p.UserName == txtUsername.Value && p.Active == 1);
            if (userEntity == null)
            {
                Message("Tài khoản không tồn tại.");
                return false;
            }
            var pass = _utility.Decrypt("YOUR_ENCRYPTION_KEY", userEntity.Password);
            if (pass == txtPassword.Value)
            {
                // These four session values are what the other admin pages read, and ManagerUser
                // admits only a role that converts to 1.
                Session["AdminSuccess"] = true;
                Session["AdminUser"] = userEntity.UserName;
                Session["StaffId"] = userEntity.Id;
                Session["role"] = userEntity.Role;
                return true;
            }
            return false;
        }
        private void Message(string msg)
        {
            Response.Write("<script>alert('" + msg + "');</script>");
        }
        #endregion
    }
}
