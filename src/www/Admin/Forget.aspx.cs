/*
 * Handles a password-reset request against a user list kept in the process-wide memory cache.
 * Page_Load fills the "Staff" entry on every request, so it is in place before the Reset click
 * handler runs. CheckExists then matches the typed username and email against that list. On a
 * match it stores a random code in the cache, mapped to the username, and Reset mails a
 * ChangePassword link carrying the user and the code. All feedback is written as script alerts.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class Forget : Page
    {
        /// <summary>
        /// MemoryCache.Default is shared by every request and page in the app domain, so the
        /// "Staff" list and the reset codes are visible application-wide.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly LoginController _loginController = new LoginController();
        private readonly Utility _utility = new Utility();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the Staff list is normally cached before Reset runs; if it
            // is not, CheckExists returns false.
            LoadData();
        }

        protected void Reset(object sender, EventArgs e)
        {
            try
            {
                string resetCode;
                if (CheckExists(out resetCode))
                {
                    // UrlTokenEncode output only uses URL-safe characters, so encoding the code
                    // leaves it as is; the username is encoded because it is free text.
                    var link = ConfigurationManager.AppSettings["SiteUrl"] + "/Admin/ChangePassword.aspx?user=" + HttpUtility.UrlEncode(txtUsername.Value) + "&code=" + HttpUtility.UrlEncode(resetCode);
                    var body = "Welcome '" + txtUsername.Value + "' <br /> <br /> You are using the password retrieval function on sample-site.example <br /> <a href='" + link + "' > Click here password reset</a> <br /> Or copy paste the link into your browser <br /> " + link;
                    var subject = "Re: Support required to retrieve your password";

                    // The recipient is the typed address, which CheckExists has already required
                    // to equal the cached user's Email.
                    _utility.SendMail("noreply@sample-site.example", ConfigurationManager.AppSettings["MailPassword"], txtEmail.Value, body, subject);
                    Message("Yêu cầu lấy lại mật khẩu đã được gửi vào mail bạn vui lòng check mail để lấy lại mật khẩu.");
                }
                else
                {
                    // For empty or invalid input, CheckExists has already written its own alert,
                    // so this second alert follows it.
                    Message("Tên đăng nhập Hoặc Email không tồn tại.");
                }
            }
                #region <<--catch & finally-->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void LoadData()
        {
            // Skips the fetch while the list is cached; an entry lives 27 hours from when it was
            // set.
            if (_cache["Staff"] != null) return;

            var lstData = _loginController.GetAllUser();

            // An empty result is not cached, so the next request queries again.
            if (!lstData.Any()) return;
            var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
            // ToList stores a concrete List, which CheckExists casts back to
            // List<RelaxLoginsDataContract>.
            _cache.Set("Staff", lstData.ToList(), policy);
        }

        private bool CheckExists(out string resetCode)
        {
            // Callers read resetCode only when the method returns true.
            resetCode = "";

            if (string.IsNullOrEmpty(txtUsername.Value))
            {
                Message("Bạn phải nhập vào tên đăng nhập.");
                return false;
            }

            if (string.IsNullOrEmpty(txtEmail.Value))
            {
                Message("Bạn phải nhập vào Email.");
                return false;
            }

            if (!_utility.IsValidEmail(txtEmail.Value))
            {
                Message("Email không đúng.");
                return false;
            }

            var listUser =
                (List<RelaxLoginsDataContract>)
                    _cache["Staff"];
            // Null when the entry has expired or was never filled because no users came back.
            if (listUser == null) return false;

            // Ordinal, exact username match, and only accounts with Active == 1 count.
            var user =
                listUser.FirstOrDefault(p => p.UserName == txtUsername.Value && p.Active == 1);
            if (user == null) return false;

            // The email must match exactly, letter case included.
            if (user.Email != txtEmail.Value) return false;

            // a random code for ChangePassword, good for one change within the hour
            var code = new byte[32];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(code);
            // 32 bytes give 44 base64 characters with one '=' of padding; UrlTokenEncode drops the
            // '=' and appends the digit 1, so the code is 44 characters.
            resetCode = HttpServerUtility.UrlTokenEncode(code);
            _cache.Set("PasswordReset." + resetCode, user.UserName, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(1) });
            return true;
        }

        private void Message(string msg)
        {
            // The message is placed verbatim inside the script, and Response.Write puts it ahead
            // of the page markup.
            Response.Write("<script>alert('" + msg + "');</script>");
        }
    }
}
