/*
 * Completes a password reset for a staff user who arrives through a link carrying "user" and
 * "code" query parameters. Page_Load keeps the staff list under the cache key "Staff", as the
 * admin change-password page does. Changed accepts the link only if the cache entry
 * "PasswordReset." plus the code holds that exact user name. It then validates the new password,
 * saves it encrypted through UpdateLogin, removes the code so the link works only once, re-caches
 * the list and sends the user to LoginAdmin.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using www.Controllers;
using Core.Contract.DataContract;
using Controllerss;
using System.Runtime.Caching;

namespace www.Admin
{
    public class ChangePassword : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlInputPassword txtpassword;
        protected System.Web.UI.HtmlControls.HtmlInputPassword txtRePassword;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit btnlogin;

        public ChangePassword()
        {

        }
        /// <summary>
        /// Repository cache.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LoginController _loginController = new LoginController();
        /// <summary>
        /// Repository tiện ích.
        /// </summary>
        private readonly Utility _utility = new Utility();

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void Changed(object sender, EventArgs e)
        {
            try
            {
                var user = Request.QueryString["user"];
                var resetCode = Request.QueryString["code"];

                // Response.Redirect with only a URL ends the request. A missing parameter
                // therefore stops processing here, and the lookups below never see a null user or
                // code.
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(resetCode))
                {
                    Message("đường dẫn yêu cầu lấy lại mật khẩu không hợp lệ.");
                    Response.Redirect("LoginAdmin.aspx");
                }
                var listCache = (List<RelaxLoginsDataContract>)_cache["Staff"];

                // Without a cached staff list the link cannot be checked, so the user is sent back
                // to the login page.
                if(listCache == null) Response.Redirect("LoginAdmin.aspx");
                if (listCache != null)
                {
                    // the code is the one Forget mailed to this user, until it expires or is used
                    var data = listCache.FirstOrDefault(p => p.UserName == user && Equals(_cache["PasswordReset." + resetCode], user));
                    // Equals(object, object) returns false when the reset entry is missing or
                    // expired, because its null value never equals a non-null user. For example,
                    // the entry "PasswordReset.abc" holding "staff1" matches ?user=staff1&code=abc
                    // but rejects ?user=staff2&code=abc.
                    if (data != null)
                    {
                        // These checks return without redirecting and the code stays cached, so
                        // the user can correct the input and submit the same link again.
                        if (string.IsNullOrEmpty(txtpassword.Value) || string.IsNullOrEmpty(txtRePassword.Value))
                        {
                            Message("Mật khẩu không được để trống.");
                            return;
                        }
                        if (txtpassword.Value != txtRePassword.Value)
                        {
                            Message("Mật khẩu nhập lại không khớp.");
                            return;
                        }
                        if (txtpassword.Value.Length < 6)
                        {
                            Message("Mật khẩu không được nhỏ hơn 6 ký tự.");
                            return;
                        }
                        data.Password = _utility.Encrypt("YOUR_ENCRYPTION_KEY", txtpassword.Value);
                        var update = _loginController.UpdateLogin(data);
                        if (update)
                        {
                            // The code is removed only after the update succeeds, so a failed save
                            // leaves the link usable.
                            _cache.Remove("PasswordReset." + resetCode);
                            // Set applies a new policy, which restarts the 27-hour absolute expiry
                            // from now.
                            _cache.Set("Staff", listCache, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            Message("Thay đổi mật khẩu thành công.");
                            Response.Redirect("LoginAdmin.aspx");
                        }
                    }
                    else
                    {
                        Message("đường dẫn yêu cầu lấy lại mật khẩu không hợp lệ.");
                        Response.Redirect("LoginAdmin.aspx");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This refills the "Staff" cache only when the key is missing. An empty user list leaves
        /// it unset, and Changed then redirects to the login page.
        /// </summary>
        protected void LoadData()
        {
            if (_cache["Staff"] == null)
            {
                var listUser = _loginController.GetAllUser();
                if (listUser.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Staff", listUser.ToList(), policy);
                }
            }
        }
        /// <summary>
        /// Writes the text as a script alert into the current response.
        /// </summary>
        private void Message(string msg)
        {
            Response.Write("<script>alert('" + msg + "');</script>");
        }
    }
}
