/*
 * Lets a signed-in user submit a story with an image, either through the angle-said form or the
 * news form. Each action checks the session login, fills ViewBag with culture data and a category
 * list, applies a cookie-based posting limit and validates the form. It then builds a
 * RelaxStoryDataContract on a pool thread, stores it through _storyController, updates the shared
 * "News" list in _cache, saves the image under Images/News/ and rewrites the limit cookie. The two
 * actions differ only in the cookie name, the category list and the form field that holds the
 * chosen category. Every outcome except the login redirect re-renders the same view, with any
 * message in ViewBag.Message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Core.Contract.DataContract;
using www.Core.Entity.Data;
using www.Models;


namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// ValidateInput(false) lets the posted fields carry markup without request validation
        /// rejecting them; of the text fields, only detail is HTML-encoded before it is stored.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public async Task<ActionResult> PostAngleSaid(FormCollection collection)
        {
            // A missing Session["Success"] converts to false, so anyone not marked as logged in is
            // redirected; Session["check"] records that the redirect came from this form.
            if (!Convert.ToBoolean(Session["Success"]))
            {
                Session["check"] = (int)checkStory.PostThinking;
                return RedirectToAction("Login", "Account");
            }

            // Called with no argument, unlike the static pages, which pass a requested culture.
            GetCulture();
            GetInfoBasic();
            // The option values are category ids posted back as AngleSaidType, with 16
            // preselected. The list is built before any early return, so the view has its options
            // on every error path as well.
            List<SelectListItem> angleSaidTypes = new List<SelectListItem>();
            angleSaidTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidLove"), Value = "16", Selected = true });
            angleSaidTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidFamily"), Value = "17" });
            angleSaidTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidWorkplace"), Value = "18" });
            angleSaidTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidPregnancy"), Value = "19" });
            ViewBag.AngleSaidType = angleSaidTypes;


            // The cookie holds "times", the count of successful posts, and "hour", the minute of
            // day of the last post. It is written without an expiry, so the browser keeps it only
            // as a session cookie.
            var reqCookies = Request.Cookies["timepostAngleSaid"];
            if (reqCookies != null)
            {
                // The count is compared before it is incremented, so posts 1 to 8 succeed; once
                // times reaches 8, further posts are refused.
                if (Convert.ToInt32(reqCookies["times"] ?? "0") > 7)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                    return View();
                }
                // The number of minutes since the last post is wrapped modulo 1440 to survive
                // midnight. For example, now 00:05 (5) and last post 23:58 (1438) gives (5 - 1438
                // + 1440) % 1440 = 7, which is allowed. Only a post in the same clock minute gives
                // 0 and is refused.
                if ((((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"] ?? "0") + 1440) % 1440 < 1)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                    return View();
                }

            }

            // A relative path that is stored in Image as it stands and mapped under ~/ when the
            // file is saved.
            string path = "Images/News/";
            // A missing value later converts to category 0; a non-numeric value throws inside
            // Task.Run and ends in the catch below.
            string categoryId = collection["AngleSaidType"];

            string name = collection["txtName"];
            string summary = collection["txtSummary"];
            string detail = collection["txtdetail"];
            // file is null when the fufile field is absent and has an empty FileName when no file
            // was chosen, so the two checks below show different messages.
            var file = Request.Files["fufile"];
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(summary) || string.IsNullOrEmpty(detail) || file == null)
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblRequire");
                return View();
            }
            else if (String.IsNullOrEmpty(file.FileName))
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                return View();
            }
            else
            {
                try
                {
                    // Nothing is stored when validation fails; everything from building the record
                    // to writing the cookie runs inside this one delegate.
                    await Task.Run(() =>
                    {
                        // Quotes are removed once here, so Name, Keyword and the Tag source all
                        // get the stripped text.
                        name = name.Replace("'", "");

                        // The user id and the current date and time parts, followed by Ticks, make
                        // the name differ for each post by the same user.
                        String newName = Session["UserId"] + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                        // Any file name containing ".jpg", in any case, is saved as .jpg and
                        // everything else as .png; for example "a.JPG" gives .jpg and "a.jpeg"
                        // gives .png. The bytes are saved unchanged.
                        String fileName = newName + (file.FileName.ToLower().Contains(".jpg") ? ".jpg" : ".png");
                        // New posts start as ActiveType.NoAction with zero counters. Tag is the
                        // unsigned name with quotes and dots removed and spaces turned into
                        // hyphens; for example, if ConvertToUnSign yields "a b.c", the tag becomes
                        // "a-bc".
                        RelaxStoryDataContract story = new RelaxStoryDataContract()
                        {
                            Active = (int)ActiveType.NoAction,
                            Name = name,
                            Tag = Utility.ConvertToUnSign(name).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = summary,
                            Priority = 1,
                            Keyword = name,
                            Languagecode = Convert.ToInt32(Session["LanguageCode"]),
                            Detail = System.Web.HttpUtility.HtmlEncode(detail),
                            IsDefault = 0,
                            View = 0,
                            Image = path + fileName,
                            Date = DateTime.Now,
                            CategoryId = Convert.ToInt32(categoryId),
                            Userid = Convert.ToInt32(Session["UserId"]),
                            Report = 0,
                            UserBrower = 0,
                            Like = 0
                        };

                        // Only an id above 0 counts as success; otherwise nothing else happens and
                        // the view renders without a message.
                        long id = _storyController.Add(new List<RelaxStoryDataContract>() { story });
                        if (id > 0)
                        {
                            // If the cache is empty, the full list is reloaded from
                            // _storyController; if not, the new story is appended to the cached
                            // list object itself.
                            var lData = (List<RelaxStoryDataContract>)_cache["News"];
                            story.Id = id;
                            if (lData == null) lData = _storyController.GetStoryDataContracts().ToList();
                            else lData.Add(story);
                            // Storing the list again resets the absolute expiry to 27 hours from
                            // this post.
                            _cache.Set("News", lData, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            // The image is written after the insert and the cache update, so if
                            // SaveAs throws, the stored record and the cached entry already point
                            // at this path and the catch message is shown.
                            file.SaveAs(Server.MapPath("~/" + path + fileName));
                            ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                            HttpCookie myCookie = new HttpCookie("timepostAngleSaid");
                            // The request cookie's count plus one and the current minute of day
                            // are what the checks above read on the next post.
                            myCookie["times"] = (Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"] ?? "0") + 1).ToString();
                            myCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                            Response.Cookies.Add(myCookie);
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Any exception from the delegate, including parsing, storage or file errors,
                    // shows the same lblDecription message.
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
                }
                return View();
            }

        }

        /// <summary>
        /// Works like PostAngleSaid, but uses the timepostNews cookie and reads the category from
        /// NewsType, offering 9 or 10.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public async Task<ActionResult> PostNews(FormCollection collection)
        {
            // Records checkStory.PostNews so the redirect is tied to this form rather than the
            // angle-said one.
            if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostNews; return RedirectToAction("Login", "Account"); }

            GetCulture();
            GetInfoBasic();
            // 9 is preselected, and the list is built before any early return, as in
            // PostAngleSaid.
            List<SelectListItem> newsTypes = new List<SelectListItem>();
            newsTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblNewsHot"), Value = "9", Selected = true });
            newsTypes.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblNewsTechnology"), Value = "10" });
            ViewBag.NewsType = newsTypes;

            // A separate cookie, so the news form and the angle-said form each keep their own
            // count and minute.
            var reqCookies = Request.Cookies["timepostNews"];
            if (reqCookies != null)
            {
                // As in PostAngleSaid, the eighth successful post sets times to 8 and every later
                // attempt is refused.
                if (Convert.ToInt32(reqCookies["times"] ?? "0") > 7)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                    return View();
                }
                // Same modulo-1440 minute check as PostAngleSaid: only a repeat post within the
                // same clock minute is refused.
                if ((((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"] ?? "0") + 1440) % 1440 < 1)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                    return View();
                }
            }

            string path = "Images/News/";
            // Either 9 or 10 from the list; a missing value converts to 0 later.
            string categoryId = collection["NewsType"];

            string name = collection["txtName"];
            string summary = collection["txtSummary"];
            string detail = collection["txtdetail"];
            var file = Request.Files["fufile"];
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(summary) || string.IsNullOrEmpty(detail) || file == null)
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblRequire");
                return View();
            }
            else if (String.IsNullOrEmpty(file.FileName))
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                return View();
            }
            else
            {
                try
                {
                    await Task.Run(() =>
                    {
                        name = name.Replace("'", "");
                        // Same naming scheme as PostAngleSaid, built in one variable before the
                        // extension is appended.
                        String fileName = Session["UserId"] + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                        fileName = fileName + (file.FileName.ToLower().Contains(".jpg") ? ".jpg" : ".png");

                        RelaxStoryDataContract story = new RelaxStoryDataContract()
                        {
                            Active = (int)ActiveType.NoAction,
                            Name = name,
                            Tag = Utility.ConvertToUnSign(name).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                            Decription = summary,
                            Priority = 1,
                            Keyword = name,
                            Languagecode = Convert.ToInt32(Session["LanguageCode"]),
                            Detail = System.Web.HttpUtility.HtmlEncode(detail),
                            IsDefault = 0,
                            View = 0,
                            Image = path + fileName,
                            Date = DateTime.Now,
                            CategoryId = Convert.ToInt32(categoryId),
                            Userid = Convert.ToInt32(Session["UserId"]),
                            Report = 0,
                            UserBrower = 0,
                            Like = 0
                        };

                        // Both forms add through the same _storyController.Add and success test.
                        long id = _storyController.Add(new List<RelaxStoryDataContract>() { story });
                        if (id > 0)
                        {
                            // Both actions update the same "News" cache entry, so news posts and
                            // angle-said posts end up in one cached list.
                            var lData = (List<RelaxStoryDataContract>)_cache["News"];
                            story.Id = id;
                            if (lData == null) lData = _storyController.GetStoryDataContracts().ToList();
                            else lData.Add(story);
                            _cache.Set("News", lData, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                            file.SaveAs(Server.MapPath("~/" + path + fileName));
                            ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                            // The count and minute written here are what the checks above read on
                            // the next post from this form.
                            HttpCookie myCookie = new HttpCookie("timepostNews");
                            myCookie["times"] = (Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"] ?? "0") + 1).ToString();
                            myCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                            Response.Cookies.Add(myCookie);
                        }
                    });
                }
                catch (Exception ex)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
                }
                // The view is returned after success, after an exception, and when Add returns an
                // id of 0 or below.
                return View();
            }
        }
    }
}
