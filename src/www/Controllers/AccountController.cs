/*
 * Serves the account pages of the site: the login page, log-off, and the external OAuth sign-in
 * flow through OAuthWebSecurity. The callback either finds the returning visitor or registers a
 * new one. Menus, adverts, videos and the visitor list are kept in the process-wide MemoryCache
 * under the keys "Menu", "Advertise", "Video" and "UserClient", each with a 27-hour absolute
 * expiry. Per-visitor state lives in Session under Culture, LanguageCode, Success, Username, Alt,
 * UserId and check. Page actions must call GetCulture before GetInfoBasic, because GetInfoBasic
 * filters every list by Session["LanguageCode"].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Core.Contract.DataContract;
using DotNetOpenAuth.AspNet;
using Microsoft.Web.WebPages.OAuth;
using WebMatrix.WebData;
using www.Core.Contract.DataContract;
using www.Models;
using Controllerss;
using Configuration = System.Configuration.Configuration;

namespace www.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user unless it carries AllowAnonymous.
    /// RemoveExternalLogins has no such attribute, so it is the only action here that needs a
    /// signed-in identity.
    /// </summary>
    [Authorize]
    public class AccountController : Controller
    {
        /// <summary>
        /// MemoryCache.Default is one cache for the whole process. Lists stored in it are shared by
        /// every request and every controller instance, so a list changed in place, as the callback
        /// does with the visitor list, is seen everywhere at once.
        /// </summary>
        readonly ObjectCache _cache = MemoryCache.Default;
        /// <summary>
        /// These helper objects are created with each controller instance. Only their data methods
        /// are used, to fill the caches and to store new visitors.
        /// </summary>
        readonly LoginController _loginController = new LoginController();
        readonly MenuController _menuController = new MenuController();
        readonly AdvertiseController _advertiseController = new AdvertiseController();
        readonly www.Controllerss.VideoController _videoController = new www.Controllerss.VideoController();
        readonly Utilities _utilities = new Utilities();
        /// <summary>
        /// Sets both Session["Culture"] and Session["LanguageCode"] so that the two always change
        /// together.
        /// </summary>
        public void GetCulture(string cul = null)
        {
            // The language is detected only when no culture is passed and none is stored yet, so a
            // culture chosen earlier in the session is never overwritten by detection.
            if (cul == null && Session["Culture"] == null)
            {
                var languageCode = _utilities.GetLanguageCode();
                Session["LanguageCode"] = languageCode;
                // The detected number is compared against the LanguageCode enum; any value other
                // than Vietnam or China falls back to "en-US".
                Session["Culture"] = languageCode == (int)LanguageCode.Vietnam ? "vi-VN" : languageCode == (int)LanguageCode.China ? "zh-CN" : "en-US";
            }
            else
            {
                // A passed culture wins over the stored one; otherwise the stored culture is kept
                // and only its number is recomputed.
                var culture = Convert.ToString(cul ?? Session["Culture"]);
                // Maps the culture name to the literal numbers 1, 3 and 2. For example,
                // GetCulture("fr-FR") stores "fr-FR" as the culture and 2 as the language code,
                // because every name other than "vi-VN" and "zh-CN" gives 2.
                Session["LanguageCode"] = culture == "vi-VN" ? 1 : culture == "zh-CN" ? 3 : 2;
                Session["Culture"] = culture;
            }
        }

        /// <summary>
        /// Fills ViewBag with the menus, adverts and videos for the session's language, loading
        /// each list from its helper only on a cache miss.
        /// </summary>
        public void GetInfoBasic()
        {
            var listMenus = (List<RelaxMenuDataContract>)_cache["Menu"];
            var listAdvert = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
            var listVideo = (List<RelaxVideoDataContract>)_cache["Video"];

            CacheItemPolicy cip;
            // A list is cached only when it has at least one item, so an empty result is fetched
            // again on every call until data exists.
            if (listMenus == null)
            {
                listMenus = _menuController.GetMenuDataContracts().ToList();
                if (listMenus.Any())
                {
                    cip = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Menu", listMenus, cip);
                }
            }
            // Keeps only active top-menu entries in the current language. If
            // Session["LanguageCode"] was never set, Convert.ToInt32 turns null into 0 and the
            // filter compares against 0.
            ViewBag.RelaxMenuDataContracts = listMenus.Where(p => p.Active == 1 && p.Type == (int)typeMenu.TopMenu && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).ToList();
            if (listAdvert == null)
            {
                listAdvert = _advertiseController.GetAdvertiseDataContracts().ToList();
                if (listAdvert.Any())
                {
                    cip = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Advertise", listAdvert, cip);
                }
            }
            // Adverts are filtered the same way as menus, but without the menu-type check.
            ViewBag.RelaxAdvertiseDataContracts = listAdvert.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).ToList();
            if (listVideo == null)
            {
                listVideo = _videoController.GetVideoDataContracts().ToList();
                if (listVideo.Any())
                {
                    cip = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Video", listVideo, cip);
                }
            }
            // Takes the six active videos in the current language with the highest Id, so "newest"
            // here means largest Id, not a date.
            ViewBag.RelaxVideoDataContracts =
                listVideo.Where(
                    p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
                    .OrderByDescending(o => o.Id).ToList().Skip(0).Take(6).ToList();
        }

        /// <summary>
        /// Renders the login page. Before that it sets up culture and layout data and warms the
        /// visitor cache that ExternalLoginCallback later searches.
        /// </summary>
        [AllowAnonymous]
        public async Task<ActionResult> Login()
        {
            try
            {
                // GetCulture runs first because GetInfoBasic reads Session["LanguageCode"].
                GetCulture();
                GetInfoBasic();
                if (_cache["UserClient"] == null)
                {
                    // Only the visitor load runs on a pool thread; it touches no request state.
                    var query = await Task.Run(() => _loginController.GetAllClientUser());
                    // As with the other lists, an empty visitor list is not cached.
                    if (query.Any())
                    {
                        var cip = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("UserClient", query.ToList(), cip);
                    }
                }
            }
            catch (Exception)
            {



            }
            // Any failure above is swallowed, so the view is always returned, possibly with empty
            // ViewBag lists.
            return View();
        }

        /// <summary>
        /// Handles a request to log off the application.
        /// </summary>
        /// <returns>
        /// A redirect to the home page.
        /// </returns>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult LogOff()
        {
            // In this controller, signed-in state is Session["Success"]; resetting it and clearing
            // Username logs the visitor off. Alt and UserId keep their values.
            Session["Success"] = false;
            Session["Username"] = string.Empty;
            return RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Action result that starts the OAuth handshake with the stored provider and return URL
        /// when MVC executes it.
        /// </summary>
        internal class ExternalLoginResult : ActionResult
        {

            public ExternalLoginResult(string provider, string returnUrl)
            {
                Provider = provider;
                ReturnUrl = returnUrl;
            }

            public string Provider { get; private set; }
            public string ReturnUrl { get; private set; }

            public override void ExecuteResult(ControllerContext context)
            {
                try
                {
                    // Any exception is swallowed, so a failed start writes nothing to the
                    // response.
                    OAuthWebSecurity.RequestAuthentication(Provider, ReturnUrl);
                }
                catch (Exception)
                {


                }
            }

        }

        //
        // POST: /Account/ExternalLogin
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        public void ExternalLogin(string provider, string returnUrl)
        {
            try
            {
                // The callback URL carries returnUrl as a query value. ExternalLoginCallback
                // rebuilds the same URL for VerifyAuthentication, so both places must build it
                // identically.
                OAuthWebSecurity.RequestAuthentication(provider, Url.Action("ExternalLoginCallback", new { ReturnUrl = returnUrl }));
            }
            catch (Exception)
            {

                RedirectToAction("Login", "Account");
            }
        }
        /// <summary>
        /// get url of image
        /// </summary>
        /// <param name="faceBookId">facebook User ID</param>
        /// <returns></returns>
        private string GetPictureUrl(string faceBookId)
        {
            string largePictureUrl = string.Empty;

            WebResponse webResponse = null;

            try
            {
                // Fills the configured "FacebookPictureUrl" template with the id as {0}. The
                // result is resolved against the current request URL, so a relative template
                // becomes an address on this site, while an absolute one is kept as is.
                var imageUrl = new Uri(Request.Url, String.Format(System.Configuration.ConfigurationManager.AppSettings["FacebookPictureUrl"], faceBookId));
                WebRequest webRequest = WebRequest.Create(imageUrl);
                webResponse = webRequest.GetResponse();
                // ResponseUri is the address after any redirects, so the caller gets the final
                // picture location rather than the template address.
                largePictureUrl = webResponse.ResponseUri.ToString();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Close the response.
                if (webResponse != null)
                    webResponse.Close();
            }
            return largePictureUrl;

        }

        //
        // GET: /Account/ExternalLoginCallback
        [AllowAnonymous]
        public async Task<ActionResult> ExternalLoginCallback(string returnUrl)
        {
            try
            {
                // Must be given the same callback URL that ExternalLogin sent to the provider.
                var result = OAuthWebSecurity.VerifyAuthentication(Url.Action("ExternalLoginCallback", new { ReturnUrl = returnUrl }));

                if (!result.IsSuccessful)
                {
                    // A rejected or cancelled provider response goes to the failure page before
                    // any cache or session work is done.
                    return RedirectToAction("ExternalLoginFailure");
                }

                // Set inside the task and read after it; it decides whether the visitor is sent to
                // a posting page or back to Login.
                bool signedIn = false;
                await Task.Run(() =>
                {
                    // a returning visitor is looked up in the stored visitors, also when the list is not loaded yet
                    if (_cache["UserClient"] == null)
                        _cache.Set("UserClient", _loginController.GetAllClientUser().ToList(), new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    // Because the list was just stored, this is normally true. Even an empty list
                    // is cached here, unlike in Login.
                    if (_cache["UserClient"] != null)
                    {

                        var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];

                        // A returning visitor is matched by an exact, case-sensitive comparison of
                        // the provider's UserName with the stored UserName.
                        var existingUser = users.FirstOrDefault(p => p.UserName == result.UserName);
                        if (existingUser != null)
                        {
                            Session["Success"] = true;
                            // For a returning visitor, the Username session slot receives the
                            // stored Image value and Alt receives the MemberName.
                            Session["Username"] = existingUser.Image;
                            Session["Alt"] = existingUser.MemberName;
                            Session["UserId"] = existingUser.Id;
                            signedIn = true;
                        }
                        else
                        {
                            // The provider name is lower-cased, so "Google" and "google" match
                            // alike. A provider outside these five branches stores nothing and
                            // leaves signedIn false.
                            if (result.Provider.ToLower() == "google" ||
                                result.Provider.ToLower() == "linkedin" || result.Provider.ToLower() == "twitter")
                            {
                                // Google, LinkedIn and Twitter supply only a user name, so it
                                // fills the member name, email and display name.
                                RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                                {
                                    UserName = result.UserName,
                                    MemberName = result.UserName,
                                    Active = (int)Active.Actived,
                                    Email = result.UserName,
                                    Birthday = DateTime.Now,
                                    Role = (int)RoleUser.User,
                                    DisplayName = result.UserName

                                };
                                // A stored visitor is recognised by a positive id. Zero or a
                                // negative id falls to the else branch and the visitor is not
                                // signed in.
                                var idInsert = _loginController.Add(user);
                                if (Convert.ToInt32(idInsert) > 0)
                                {
                                    user.Id = idInsert;
                                    // The new visitor is appended to the shared cached list.
                                    // Setting the key again restarts its 27-hour expiry, and the
                                    // next sign-in by this visitor takes the returning-visitor
                                    // path.
                                    users.Add(user);
                                    _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                    Session["Success"] = true;
                                    // For this provider group, the Username slot holds the
                                    // provider user name.
                                    Session["Username"] = result.UserName;
                                    Session["UserId"] = idInsert;
                                    Session["Alt"] = result.UserName;
                                    signedIn = true;
                                }
                                else
                                {
                                    Session["Success"] = false;
                                    Session["Username"] = string.Empty;
                                }
                            }
                            else if (result.Provider.ToLower() == "facebook")
                            {

                                // The picture is saved before the visitor is stored. A missing
                                // ExtraData key or a failed download throws out of the task into
                                // the outer catch, which redirects to Login without storing
                                // anything.
                                string pictureUrl = GetPictureUrl(result.ExtraData["id"]);
                                // The image path is relative to the site root, "Images/u/<facebook
                                // id>.jpg". It is both mapped to disk for the download and stored
                                // on the visitor.
                                string imagePath = "Images/u/" + result.ExtraData["id"] + ".jpg";
                                //save image from facebook
                                using (WebClient webClient = new WebClient())
                                {
                                    webClient.DownloadFile(pictureUrl, Server.MapPath("~/" + imagePath));
                                }

                                RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                                {
                                    UserName = result.UserName,
                                    Gender = result.ExtraData["gender"] == "male" ? 1 : 0,
                                    MemberName = result.ExtraData["name"],
                                    Active = (int)Active.Actived,
                                    Email = result.UserName,
                                    Birthday = DateTime.Now,
                                    Password = result.ExtraData["id"],
                                    Image = imagePath,
                                    Role = (int)RoleUser.User,
                                    DisplayName = result.ExtraData["name"]

                                };
                                var idInsert = _loginController.Add(user);
                                if (Convert.ToInt32(idInsert) > 0)
                                {
                                    user.Id = idInsert;
                                    users.Add(user);
                                    _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                    Session["Success"] = true;
                                    // For Facebook visitors, the Username slot holds the saved
                                    // image path, in line with returning visitors, whose slot
                                    // holds their stored Image.
                                    Session["Username"] = imagePath;
                                    Session["Alt"] = result.ExtraData["name"];
                                    Session["UserId"] = idInsert;
                                    signedIn = true;
                                }
                                else
                                {
                                    Session["Success"] = false;
                                    Session["Username"] = string.Empty;
                                }
                            }
                            else if (result.Provider.ToLower() == "yahoo")
                            {
                                RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                                {
                                    UserName = result.UserName,
                                    MemberName = result.ExtraData["fullName"],
                                    Active = (int)Active.Actived,
                                    Email = result.UserName,
                                    Birthday = DateTime.Now,
                                    Role = (int)RoleUser.User,
                                    DisplayName = result.UserName

                                };
                                var idInsert = _loginController.Add(user);
                                if (Convert.ToInt32(idInsert) > 0)
                                {
                                    user.Id = idInsert;
                                    users.Add(user);
                                    _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                    Session["Success"] = true;
                                    // Yahoo visitors have no image, so the Username slot is set to
                                    // null and the user name goes to Alt.
                                    Session["Username"] = null;
                                    Session["Alt"] = result.UserName;
                                    Session["UserId"] = idInsert;
                                    signedIn = true;
                                }
                                else
                                {
                                    Session["Success"] = false;
                                    Session["Username"] = string.Empty;
                                }
                            }
                        }

                    }
                    else
                    {

                        // Runs when the cache still holds no visitor list after the load above.
                        // The registration steps match the first branch, but the list is created
                        // here when missing.
                        if (result.Provider.ToLower() == "google" ||
                            result.Provider.ToLower() == "linkedin" || result.Provider.ToLower() == "twitter")
                        {
                            RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                            {
                                UserName = result.UserName,
                                MemberName = result.UserName,
                                Email = result.UserName,
                                Active = (int)Active.Actived,
                                Birthday = DateTime.Now,
                                Role = (int)RoleUser.User,
                                DisplayName = result.UserName

                            };
                            var idInsert = _loginController.Add(user);
                            if (Convert.ToInt32(idInsert) > 0)
                            {
                                var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];
                                user.Id = idInsert;
                                // Starts a fresh list so the new visitor can still be cached when
                                // no list exists.
                                if (users == null) users = new List<RelaxLoginsDataContract>();
                                users.Add(user);
                                _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                Session["Success"] = true;
                                // Unlike the first branch, a new Google, LinkedIn or Twitter
                                // visitor here gets null in the Username slot and the user name in
                                // Alt.
                                Session["Username"] = null;
                                Session["Alt"] = result.UserName;
                                Session["UserId"] = idInsert;
                                signedIn = true;
                            }
                            else
                            {
                                Session["Success"] = false;
                                Session["Username"] = string.Empty;
                            }
                        }
                        else if (result.Provider.ToLower() == "facebook")
                        {

                            // Same download-then-store order as in the first Facebook branch, with
                            // the same failure path.
                            string pictureUrl = GetPictureUrl(result.ExtraData["id"]);
                            string imagePath = "Images/u/" + result.ExtraData["id"] + ".jpg";
                            //save image from facebook
                            using (WebClient webClient = new WebClient())
                            {
                                webClient.DownloadFile(pictureUrl, Server.MapPath("~/" + imagePath));
                            }

                            RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                            {
                                UserName = result.UserName,
                                Gender = result.ExtraData["gender"] == "male" ? 1 : 0,
                                MemberName = result.ExtraData["name"],
                                Email = result.UserName,
                                Active = (int)Active.Actived,
                                Birthday = DateTime.Now,
                                Password = result.ExtraData["id"],
                                Image = imagePath,
                                Role = (int)RoleUser.User,
                                DisplayName = result.ExtraData["name"]

                            };
                            var idInsert = _loginController.Add(user);
                            if (Convert.ToInt32(idInsert) > 0)
                            {
                                // The cache is read again after the insert, so a list another
                                // request stored meanwhile is extended rather than replaced.
                                var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];
                                user.Id = idInsert;
                                if (users == null) users = new List<RelaxLoginsDataContract>();
                                users.Add(user);
                                _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                Session["Success"] = true;
                                Session["Username"] = imagePath;
                                Session["Alt"] = result.ExtraData["name"];
                                Session["UserId"] = idInsert;
                                signedIn = true;
                            }
                            else
                            {
                                Session["Success"] = false;
                                Session["Username"] = string.Empty;
                            }
                        }
                        else if (result.Provider.ToLower() == "yahoo")
                        {
                            RelaxLoginsDataContract user = new RelaxLoginsDataContract()
                            {
                                UserName = result.UserName,
                                MemberName = result.ExtraData["fullName"],
                                Active = (int)Active.Actived,
                                Email = result.UserName,
                                Birthday = DateTime.Now,
                                Role = (int)RoleUser.User,
                                DisplayName = result.UserName

                            };
                            var idInsert = _loginController.Add(user);
                            if (Convert.ToInt32(idInsert) > 0)
                            {
                                // As above, a missing list is replaced by a new one holding just
                                // this visitor.
                                var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];
                                user.Id = idInsert;
                                if (users == null) users = new List<RelaxLoginsDataContract>();
                                users.Add(user);
                                _cache.Set("UserClient", users, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                                Session["Success"] = true;
                                Session["Username"] = null;
                                Session["Alt"] = result.UserName;
                                Session["UserId"] = idInsert;
                                signedIn = true;
                            }
                            else
                            {
                                Session["Success"] = false;
                                Session["Username"] = string.Empty;
                            }
                        }
                    }
                });
                if (signedIn)
                {
                    // Session["check"] records which posting page the visitor came from, so they
                    // return there after signing in. It is not cleared here.
                    if (Session["check"] != null)
                    {
                        // For example, a stored value equal to checkStory.PostVideo leads to
                        // Home/PostVideo.
                        var postPage = Convert.ToInt32(Session["check"]);
                        switch (postPage)
                        {
                            case (int)checkStory.Post:
                                return RedirectToAction("PostImage", "Home");
                            case (int)checkStory.PostVideo:
                                return RedirectToAction("PostVideo", "Home");
                            case (int)checkStory.PostStory:
                                return RedirectToAction("PostStory", "Home");
                            case (int)checkStory.PostThinking:
                                return RedirectToAction("PostAngleSaid", "Home");
                            case (int)checkStory.PostNews:
                                return RedirectToAction("PostNews", "Home");
                            case (int)checkStory.PostRageComic:
                                return RedirectToAction("Ragecomic", "Home");
                            case (int)checkStory.PostMeme:
                                return RedirectToAction("Meme", "Home");
                        }

                        // A check value that matches none of the cases sends the visitor back to
                        // Login, even though they are now signed in.
                        return RedirectToAction("Login", "Account");
                    }
                    // Without a remembered page, a signed-in visitor goes to Home/Post.
                    return RedirectToAction("Post", "Home");
                }


                // Reached when the provider is not one of the five handled ones or storing a new
                // visitor failed.
                return RedirectToAction("Login", "Account");
            }
            catch (Exception)
            {
                // Any exception, including ones raised inside the task, ends on the login page.
                return RedirectToAction("Login", "Account");
            }
        }

        //
        // GET: /Account/ExternalLoginFailure
        [AllowAnonymous]
        public ActionResult ExternalLoginFailure()
        {
            // Prepares the same culture and layout data as Login, so the failure page renders with
            // menus and adverts. Errors are swallowed.
            try
            {
                GetCulture();
                GetInfoBasic();
            }
            catch (Exception)
            {

            }
            return View();
        }

        [AllowAnonymous]
        [ChildActionOnly]
        public ActionResult ExternalLoginsList(string returnUrl)
        {
            // The return URL goes to the partial through ViewBag, so each provider button can post
            // it back to ExternalLogin.
            ViewBag.ReturnUrl = returnUrl;
            // Can only be rendered from inside another view; it lists every OAuth client
            // registered with OAuthWebSecurity.
            return PartialView("_ExternalLoginsListPartial", OAuthWebSecurity.RegisteredClientData);
        }

        [ChildActionOnly]
        public ActionResult RemoveExternalLogins()
        {
            // Reads the external accounts linked to the signed-in name through the WebMatrix
            // membership store.
            ICollection<OAuthAccount> accounts = OAuthWebSecurity.GetAccountsFromUserName(User.Identity.Name);
            List<ExternalLogin> externalLogins = (from account in accounts let clientData = OAuthWebSecurity.GetOAuthClientData(account.Provider) select new ExternalLogin { Provider = account.Provider, ProviderDisplayName = clientData.DisplayName, ProviderUserId = account.ProviderUserId }).ToList();
            // The remove button is shown only when removing one login still leaves another: a
            // second external login or a local password account.
            ViewBag.ShowRemoveButton = externalLogins.Count > 1 || OAuthWebSecurity.HasLocalAccount(WebSecurity.GetUserId(User.Identity.Name));
            return PartialView("_RemoveExternalLoginsPartial", externalLogins);
        }

        #region Helpers

        /// <summary>
        /// With no explicit values, the members number 0, 1 and 2 in declaration order, so
        /// reordering them changes any number already compared or passed in a URL.
        /// </summary>
        public enum ManageMessageId
        {
            ChangePasswordSuccess,
            SetPasswordSuccess,
            RemoveLoginSuccess,
        }

        #endregion
    }
}
