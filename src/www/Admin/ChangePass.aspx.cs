/*
 * Lets a signed-in staff user change their own password against a staff list shared through the
 * process-wide MemoryCache. Page_Load fills that list under the key "Staff" from
 * LoginController.GetAllUser when it is absent, and it does so before the Changed handler runs on
 * a postback. Changed finds the entry whose user name matches Session["AdminUser"] and whose
 * decrypted password equals the old password typed in. It then checks the new password, stores it
 * encrypted through UpdateLogin, writes the list back to the cache and redirects to Default.aspx.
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
    public class ChangePass : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlInputPassword txtPassOld;
        protected System.Web.UI.HtmlControls.HtmlInputPassword txtPassword;
        protected System.Web.UI.HtmlControls.HtmlInputPassword txtRePassword;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit btnlogin;

        public ChangePass()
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
                if (string.IsNullOrEmpty(txtPassOld.Value))
                {
                    Message("Bạn phải nhập vào mật khẩu hiện tại.");
                    return;
                }
                if (string.IsNullOrEmpty(txtPassword.Value))
                {
                    Message("Bạn phải nhập vào  mật khẩu mới cần thay đổi.");
                    return;
                }
                if (string.IsNullOrEmpty(txtRePassword.Value))
                {
                    Message("Bạn phải nhập lại mật khẩu mới cần thay đổi.");
                    return;
                }

                // When the cache holds no staff list, the method ends without any message, because
                // no branch below runs.
                var listCache = (List<RelaxLoginsDataContract>)_cache["Staff"];

                if (listCache != null)
                {
                    // Each cached password is decrypted with the same key that Encrypt uses below,
                    // and then compared exactly and case-sensitively with the old password typed
                    // in. A null match means either the session user is not in the list or the old
                    // password is wrong.
                    var data = listCache.FirstOrDefault(p => p.UserName == Convert.ToString(Session["AdminUser"]) && _utility.Decrypt("YOUR_ENCRYPTION_KEY", p.Password) == txtPassOld.Value);
                    if (data != null)
                    {
                        // The new password and its confirmation are compared only after the old
                        // password has been verified, so a wrong old password is always reported
                        // first.
                        if (txtPassword.Value != txtRePassword.Value)
                        {
                            Message("Bạn nhập mật khẩu không chính xác.");
                            return;
                        }
                        // The length rule is inclusive: a six-character password passes and a
                        // five-character one is rejected.
                        if (txtPassword.Value.Length < 6)
                        {
                            Message("Bạn phải nhập mật khẩu tối thiểu 6 ký tự.");
                            return;
                        }
                        data.Password = _utility.Encrypt("YOUR_ENCRYPTION_KEY", txtPassword.Value);
                        var update = _loginController.UpdateLogin(data);
                        if (update)
                        {
                            // Setting through the ObjectCache indexer stores the list with
                            // infinite absolute expiration, not the 27-hour expiry that LoadData
                            // applies.
                            _cache["Staff"] = listCache;
                            Response.Redirect("Default.aspx");
                        }
                    }
                    else
                    {
                        Message("mật khẩu hiện tại không đúng.");
                        return;
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This runs on every Page_Load, postbacks included, but it queries the database only while
        /// the "Staff" key is missing. An empty result stores nothing, so the next request queries
        /// again. For a load at 09:00, the entry expires at 12:00 the next day.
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
        /// Writes an inline script into the response so the browser shows the text as an alert.
        /// </summary>
        private void Message(string msg)
        {
            Response.Write("<script>alert('" + msg + "');</script>");
        }
    }
}
