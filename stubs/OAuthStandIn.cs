// Stand-in for the outside sign-in services (Microsoft.Web.WebPages.OAuth's OAuthWebSecurity, DotNetOpenAuth's
// AuthenticationResult, WebMatrix's WebSecurity), which are not served here and cannot be reached: the
// "provider" is a page of this site (OAuthStandIn.axd) that asks for a user name and hands it back to the
// callback as the provider's answer; "Refuse" hands back a failed sign-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DotNetOpenAuth.AspNet;

namespace DotNetOpenAuth.AspNet
{
    public interface IAuthenticationClient
    {
        string ProviderName { get; }
    }

    public class AuthenticationResult
    {
        public bool IsSuccessful { get; set; }
        public string Provider { get; set; }
        public string ProviderUserId { get; set; }
        public string UserName { get; set; }
        public IDictionary<string, string> ExtraData { get; set; }
    }
}

namespace Microsoft.Web.WebPages.OAuth
{
    public class AuthenticationClientData
    {
        public IAuthenticationClient AuthenticationClient { get; set; }
        public string DisplayName { get; set; }
    }

    public class OAuthAccount
    {
        public string Provider { get; set; }
        public string ProviderUserId { get; set; }
    }

    public static class OAuthWebSecurity
    {
        sealed class Client : IAuthenticationClient
        {
            public string ProviderName { get; set; }
        }

        static readonly string[] Providers = { "google", "facebook", "yahoo", "twitter", "linkedin" };

        /// <summary>The providers AccountController.ExternalLoginCallback handles.</summary>
        public static ICollection<AuthenticationClientData> RegisteredClientData
        {
            // Always these five providers, where the library lists only the clients registered at
            // start-up.
            get { return Providers.Select(p => GetOAuthClientData(p)).ToList(); }
        }

        public static AuthenticationClientData GetOAuthClientData(string provider)
        {
            return new AuthenticationClientData { AuthenticationClient = new Client { ProviderName = provider }, DisplayName = provider };
        }

        /// <summary>Sends the visitor to the provider's page, which comes back to returnUrl.</summary>
        public static void RequestAuthentication(string provider, string returnUrl)
        {
            HttpContext.Current.Response.Redirect(VirtualPathUtility.ToAbsolute("~/OAuthStandIn.axd") + "?provider=" +
                HttpUtility.UrlEncode(provider) + "&returnUrl=" + HttpUtility.UrlEncode(returnUrl), false);
        }

        /// <summary>Reads the provider's answer from the callback's query string.</summary>
        public static AuthenticationResult VerifyAuthentication(string returnUrl)
        {
            var query = HttpContext.Current.Request.QueryString;
            string user = query["__user__"];
            return new AuthenticationResult
            {
                IsSuccessful = !string.IsNullOrEmpty(user),
                Provider = query["__provider__"],
                ProviderUserId = user,
                UserName = user,
                ExtraData = new Dictionary<string, string> { { "id", user }, { "name", user }, { "fullName", user }, { "gender", "" } }
            };
        }

        public static ICollection<OAuthAccount> GetAccountsFromUserName(string userName)
        {
            // Always empty, where the library returns the provider accounts linked to that user
            // name.
            return new List<OAuthAccount>();
        }

        public static bool HasLocalAccount(int userId)
        {
            // Always false, where the library says whether that user also has a local password.
            return false;
        }
    }

    /// <summary>The provider's sign-in page: a user name, Sign in or Refuse.</summary>
    public class SignInPage : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var request = context.Request;
            string provider = request["provider"], returnUrl = request["returnUrl"];
            if (request.HttpMethod == "POST")
            {
                string answer = request.Form["refuse"] != null
                    ? "error=access_denied"
                    : "__provider__=" + HttpUtility.UrlEncode(provider) + "&__user__=" + HttpUtility.UrlEncode(request.Form["username"]);
                context.Response.Redirect(returnUrl + (returnUrl.Contains("?") ? "&" : "?") + answer, false);
                return;
            }
            context.Response.ContentType = "text/html";
            context.Response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(provider) +
                "</title></head><body><form method=\"post\"><input type=\"hidden\" name=\"provider\" value=\"" + HttpUtility.HtmlAttributeEncode(provider) +
                "\"><input type=\"hidden\" name=\"returnUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) +
                "\"><p>" + HttpUtility.HtmlEncode(provider) + " user name: <input type=\"text\" name=\"username\"></p>" +
                "<p><input type=\"submit\" name=\"signin\" value=\"Sign in\"> <input type=\"submit\" name=\"refuse\" value=\"Refuse\"></p></form></body></html>");
        }
    }
}

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        public static int GetUserId(string userName)
        {
            // Every name gives -1, the library's answer for a user it does not know.
            return -1;
        }
    }
}
