/*
 * Serves the GET forms for posting photos, videos, stories, AngleSaid entries and news, the search
 * form and its redirect, and the account pages of HomeController. Each posting form first checks
 * Session["Success"]. If that is false, it stores the wanted form as a checkStory value in
 * Session["check"] and sends the visitor to Account/Login. Otherwise GetCulture and GetInfoBasic
 * run, and the view's drop-down lists are filled with labels looked up for Session["Culture"].
 * Photo and user lists are read from the shared MemoryCache under "Photo" and "UserClient", and
 * the account update rewrites "UserClient" after saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Core.Contract.DataContract;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Models;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// These helper controllers are created with each HomeController instance and used by every
        /// partial of this class for storing and loading posts, users and comics.
        /// </summary>
        private readonly Controllerss.DefaultClient _defaultClient = new Controllerss.DefaultClient();
        private readonly Controllerss.StoryController _storyController = new Controllerss.StoryController();
        private readonly Controllerss.PhotoController _photoController = new Controllerss.PhotoController();
        private readonly Controllerss.VideoController _videoController = new Controllerss.VideoController();
        private readonly global::Controllerss.ContactController _contactController = new global::Controllerss.ContactController();
        private readonly global::Controllerss.MenuController _menuController = new global::Controllerss.MenuController();
        private readonly global::Controllerss.AdvertiseController _advertiseController = new global::Controllerss.AdvertiseController();
        private readonly global::Controllerss.RageComic_MemeController _rageComicMemeController = new global::Controllerss.RageComic_MemeController();
        private readonly global::Controllerss.LoginController _loginController = new global::Controllerss.LoginController();
        /// <summary>
        /// MemoryCache.Default is process-wide, so the lists kept here under "Photo", "Video",
        /// "News" and "UserClient" are shared by all requests, and the post actions add to them in
        /// place.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly Utilities _utilities = new Utilities();

        #region Photo
        [HttpGet]
        public ActionResult PostImage(string cul = null)
        {
            try
            {
                // Convert.ToBoolean turns a missing session value into false, so a visitor without
                // a session is sent to login, with the requested form recorded as checkStory.Post.
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.Post; return RedirectToAction("Login", "Account"); }
                GetCulture(cul);
                GetInfoBasic();
                // The values are the category ids that the POST PostImage action reads back from
                // collection["Typeimage"] and rebuilds identically, so both lists must change
                // together; the first item is preselected.
                ViewBag.Typeimage = new List<SelectListItem>
                {
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageComic"), Value = "6",Selected=true},
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageSexy"), Value = "7"}
                   
                };
            }
            catch (Exception ex) { }
            // Any exception above is swallowed, so the form view is returned even if the lists
            // were not set.
            return View();
        }

        #endregion
        #region Video
        [HttpGet]
        public ActionResult PostVideo(string cul = null)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostVideo; return RedirectToAction("Login", "Account"); }
                
                GetCulture(cul);
                GetInfoBasic();

                // The cached list is missing when it was never filled or has expired; an empty
                // list is then used, so the query below yields an empty PhotoComic list instead of
                // throwing.
                var photos = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (photos == null) { photos = new List<RelaxPhotoDataContract>(); }

                // Only active photos in the visitor's language and in categories 6 or 7, the two
                // image-form choices, are listed, newest first by Id. Example: with
                // Session["LanguageCode"] 1, active photos Id 3 (category 6) and Id 9 (category 7)
                // in language 1 appear as 9 then 3.
                ViewBag.PhotoComic = photos.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 6 || p.CategoryId == 7))
                                                              .OrderByDescending(o => o.Id).ToList();
            }
            catch (Exception ex) { }
            return View();
        }

        #endregion
        #region Story
        [HttpGet]
        public ActionResult PostStory(string cul = null)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostStory; return RedirectToAction("Login", "Account"); }
 
                GetCulture(cul);
                GetInfoBasic();
                // Values 11 to 15 become CategoryId when the POST PostStory action stores the
                // story; that action builds the same list again for redisplay.
                ViewBag.StoryType = new List<SelectListItem>
                {
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryLove"), Value = "11",Selected=true},
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryShort"), Value = "12"},
                    new SelectListItem { Text=Utility.GetResource.GetResouceValue(Session["Culture"],"lblStoryComic"),Value = "13"},
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryVova"), Value = "14"},
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryGhost"), Value = "15"}
                };
            }
            catch (Exception ex) { }
            return View();
        }

        #endregion
        #region AngleSaid
        [HttpGet]
        public ActionResult PostAngleSaid(string cul = null)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostThinking; return RedirectToAction("Login", "Account"); }
               

                GetCulture(cul);
                GetInfoBasic();
                // Values 16 to 19 are the AngleSaidType choices offered on the form, with the
                // first preselected.
                ViewBag.AngleSaidType = new List<SelectListItem>
                {
                     new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidLove"), Value = "16",Selected=true},
                     new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidFamily"), Value = "17"},
                     new SelectListItem { Text=Utility.GetResource.GetResouceValue(Session["Culture"],"lblAngleSaidWorkplace"),Value = "18"},
                     new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidPregnancy"), Value = "19"}

                };
            }
            catch (Exception ex) { }
            return View();
        }

        #endregion
        #region News
        [HttpGet]
        public ActionResult PostNews(string cul = null)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostNews; return RedirectToAction("Login", "Account"); }
                
                GetCulture(cul);
                GetInfoBasic();
                // Values 9 and 10 are the NewsType choices, with the first preselected.
                ViewBag.NewsType = new List<SelectListItem>
                {
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblNewsHot"), Value = "9",Selected=true},
                    new SelectListItem { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblNewsTechnology"), Value = "10"},
                };
            }
            catch (Exception ex) { }
            return View();
        }

        #endregion
        #region RageComic
        /// <summary>
        /// Runs GetPaginatedRagcomic on a pool thread with 0 as its second argument and wraps the
        /// result as { Ragcomic, Success = true }. With DenyGet the JSON result refuses GET
        /// requests, so only a POST gets data.
        /// </summary>
        public async Task<ActionResult> GetRagcomicDataContract(int page)
        {
            var comics = await Task.Run(() => GetPaginatedRagcomic(page, 0));

            return Json(new { Ragcomic = comics, Success = true }, JsonRequestBehavior.DenyGet);
        }

        [HttpPost]
        public async Task<ActionResult> DownLoadFile(long id)
        {
            // Loads the whole list from GetRagcomicMemeDataContracts and takes the first entry
            // with the given Id. An unknown id gives null and falls through to View().
            var meme = await Task.Run(() => _rageComicMemeController.GetRagcomicMemeDataContracts().Where(p => p.Id == id).FirstOrDefault());
            if (meme != null)
            {
                // meme.Image is a path relative to the application root. If no file exists there,
                // the action also falls back to View().
                string filePath = Server.MapPath("~/" + meme.Image);
                System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                if (file.Exists)
                {
                    Response.Clear();
                    // "attachment" makes the browser save the file instead of showing it, under
                    // the file's name on disk; Content-Length is the byte size taken from
                    // FileInfo.
                    Response.AddHeader("Content-Disposition", "attachment;filename=" + file.Name);
                    Response.AddHeader("Content-Length", file.Length.ToString());
                    Response.ContentType = "application/octet-stream";
                    Response.WriteFile(filePath);
                    // After the await this may run on a pool thread, where Response.End would abort that
                    // thread under Mono; CompleteRequest ends the response as Response.End does there on .NET.
                    HttpContext.ApplicationInstance.CompleteRequest();
                    // EmptyResult keeps MVC from rendering a view after the file bytes already
                    // written to the response.
                    return new EmptyResult();
                }
            }
            return View();
        }
        #endregion
        #region Meme
        /// <summary>
        /// Same loader as GetRagcomicDataContract but with 1 as the second argument, returned under
        /// the key Meme; DenyGet again limits it to POST.
        /// </summary>
        public async Task<ActionResult> GetMemeDataContract(int page)
        {
            var memes = await Task.Run(() => GetPaginatedRagcomic(page, 1));

            return Json(new { Meme = memes, Success = true }, JsonRequestBehavior.DenyGet);
        }

        #endregion
        #region Search
        [HttpGet]
        public ActionResult Search(string cul = null)
        {
            try
            {
                GetCulture(cul);

                GetInfoBasic();
            }
            catch (Exception ex) { }
            return View();
        }

        /// <summary>
        /// The "rad" radio value picks the list to open: "story" goes to List, "video" to ListVideo
        /// and "image" to ListPhoto, each with the trimmed text as keySearch and the current
        /// culture as cul. An empty box writes an alert script and shows the form again, and a
        /// missing or other "rad" value also just shows the form.
        /// </summary>
        [HttpPost]
        public ActionResult Search(FormCollection collection)
        {
            try
            {
                var check = collection["rad"];
                var text = collection["txtSearch"];
                if (string.IsNullOrEmpty(text))
                {
                    Mesage(Utility.GetResource.GetResouceValue(Session["Culture"],"lblSearchMessage"));
                    return View();
                }
                if (check == "story")
                {
                    return RedirectToAction("List", "Home", new { cul = Session["Culture"], keySearch = text.Trim() });
                }
                if (check == "video")
                {
                    return RedirectToAction("ListVideo", "Home", new { cul = Session["Culture"], keySearch = text.Trim() });
                }
                if (check == "image")
                {
                    return RedirectToAction("ListPhoto", "Home", new { cul = Session["Culture"], keySearch = text.Trim() });
                }
            }
            catch (Exception ex)
            {

            }
            return View();
        }

        #endregion
        #region PersonInfomation
        [HttpGet]
        public async Task<ActionResult> PersonInfomation()
        {
            try
            {
                // Result is set to -1 before rendering. The model may be null when "UserClient" is
                // not cached or holds no entry for the session's user.
                ViewBag.Result = -1;
                return View(ClientUser());
            }
            catch (Exception ex)
            {
            }
            return View();
        }
        #endregion
        #region Setting Account
        [HttpGet]
        public async Task<ActionResult> SetingAccount()
        {
            return View(ClientUser());
        }

        /// <summary>The signed-in visitor's entry in the cached "UserClient" list, or null.</summary>
        private RelaxLoginsDataContract ClientUser()
        {
            // Convert.ToInt64 turns a missing Session["UserId"] into 0, so only a cached user with
            // Id 0 could then match.
            var users = (List<RelaxLoginsDataContract>)_cache["UserClient"];
            return users == null ? null : users.FirstOrDefault(p => p.Id == Convert.ToInt64(Session["UserId"]));
        }

        [HttpPost]
        public async Task<ActionResult> SetingAccount(FormCollection collection)
        {
            try
            {
                // An empty form post renders the view without a model.
                if (collection.Count <= 0)
                {
                    return View();
                }
                // Fields are checked in the order Name, Phonenumber, Email, then the password
                // pair. The first failure writes a localized alert script and redisplays the form
                // without a model, so later fields are not checked.
                if (!ValidateModel(Convert.ToString(collection["Name"]), "Empty"))
                {
                    string Message = Utility.GetResource.GetResouceValue(Session["Culture"], "lblMessageEmpty");
                    HttpContext.Response.Write("<script>alert('" + Message + "');</script>");
                    return View();
                }
                else if (!ValidateModel(Convert.ToString(collection["Phonenumber"]), "Phone"))
                {
                    string Message = Utility.GetResource.GetResouceValue(Session["Culture"], "lblMessagePhone");
                    HttpContext.Response.Write("<script>alert('" + Message + "');</script>");
                    return View();
                }
                else if (!ValidateModel(Convert.ToString(collection["Email"]), "Email"))
                {
                    string Message = Utility.GetResource.GetResouceValue(Session["Culture"], "lblMessageEmai");
                    HttpContext.Response.Write("<script>alert('" + Message + "');</script>");
                    return View();
                }
                else if ((collection["password"] != collection["RePassNew"]))
                {
                    string Message = Utility.GetResource.GetResouceValue(Session["Culture"], "lblNotRePassword");
                    HttpContext.Response.Write("<script>alert('" + Message + "');</script>");
                    return View();
                }
                else
                {
                    GetInfoBasic();
                    ViewBag.Result = -1;
                    // saved to the visitor's entry, read again from the business layer (a new visitor's
                    // cached entry has no member id); a password is stored as the sign-in stores it
                    var user = _loginController.GetAllClientUser().ToList().FirstOrDefault(p => p.Id == Convert.ToInt64(Session["UserId"]));
                    // If no stored user has the session's UserId, user is null and this assignment
                    // throws; the catch below then redirects to Index.
                    user.MemberName = collection["Name"];
                    user.Tel = collection["Phonenumber"];
                    user.Email = collection["Email"];
                    user.Password = collection["password"];
                    _loginController.Update(user);
                    // After Update, the full client-user list is reloaded into "UserClient" for 27
                    // hours, so ClientUser and the view see the new values. Session["Alt"] is then
                    // set to the new member name.
                    _cache.Set("UserClient", _loginController.GetAllClientUser().ToList(), new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    Session["Alt"] = user.MemberName;

                    HttpContext.Response.Write("<script>alert('" + Utility.GetResource.GetResouceValue(Session["Culture"], "lblChangeSuccess") + "');</script>");
                }
                return View(ClientUser());
            }
            catch (Exception ex)
            {
                // Any failure, including a null user or a failing Update, sends the visitor to
                // Index instead of the form.
                return RedirectToAction("Index");
            }
        }
        #endregion

        /// <summary>
        /// Checks a settings field: "Empty" needs a value, "Phone" digits only, "Email" an address.
        /// </summary>
        private bool ValidateModel(string value, string type)
        {
            // Blank input fails every type. Any type other than "Phone" and "Email", such as
            // "Empty", passes once the value is not blank. Example: "0912345678" passes as Phone,
            // while "+12345" fails because '+' is not a digit.
            if (string.IsNullOrWhiteSpace(value)) return false;
            if (type == "Phone") return value.All(char.IsDigit);
            if (type == "Email") return new Utility().IsValidEmail(value);
            return true;
        }

        private void Mesage(string msg)
        {
            // Writes the text into the response inside an alert script, placed between single
            // quotes as given, before the view renders.
            Response.Write("<script>alert('" + msg + "');</script>");
        }
    }
}
