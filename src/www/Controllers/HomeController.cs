/*
 * Controller actions that let a visitor switch culture and that serve paged content from a shared
 * in-memory cache. The three language actions and GetCulture write Session["LanguageCode"] and
 * Session["Culture"]; each paging helper filters by that session code, so the culture should be
 * set before paging. Index fills the cache keys Photo, Video, News and Meme from the business
 * layer and then asks the helpers for page 1 of several sections. GetPhotoDataContract reads the
 * same cache, so before Index has filled it, its pages are empty lists.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Net.NetworkInformation;
using System.Web;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;
using System.Runtime.Caching;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Page size shared by every paging helper below: page n covers items (n-1)*20 through
        /// n*20-1 of the filtered, newest-first list.
        /// </summary>
        private const int DefaultPageSize = 20;

        #region ChangeLanguage

        public ActionResult vi_VN(string cul = null)
        {
            Session["LanguageCode"] = 1;  // Set the vietnam
            Session["Culture"] = "vi-VN";
            // The previous page's path is reused so the visitor stays where they were, only with
            // the new culture segment.
            var referer = Request.UrlReferrer;
            var redirectModuleUrl = string.Empty;
            if (referer != null)
                redirectModuleUrl = referer.LocalPath;
            if (!string.IsNullOrEmpty(redirectModuleUrl))
            {
                // Every occurrence of the old culture text in the path is replaced, so
                // "/en-US/photo" with cul "en-US" becomes "/vi-VN/photo".
                if (cul != null)
                    redirectModuleUrl = redirectModuleUrl.Replace(cul, Convert.ToString(Session["Culture"]));
                // Response.Redirect(string) ends the response, so the RedirectToAction below only
                // serves requests that carry no usable referrer.
                Response.Redirect(redirectModuleUrl);
            }
            return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
        }

        /// <summary>
        /// Same flow as vi_VN, but it stores language code 2 and culture "en-US".
        /// </summary>
        public ActionResult en_US(string cul = null)
        {
            Session["LanguageCode"] = 2;  // Set the English
            Session["Culture"] = "en-US";
            var referer = Request.UrlReferrer;
            var redirectModuleUrl = string.Empty;
            if (referer != null)
                redirectModuleUrl = referer.LocalPath;
            if (!string.IsNullOrEmpty(redirectModuleUrl))
            {
                if (cul != null)
                    redirectModuleUrl = redirectModuleUrl.Replace(cul, Convert.ToString(Session["Culture"]));
                Response.Redirect(redirectModuleUrl);
            }
            return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
        }

        /// <summary>
        /// Same flow as vi_VN, but it stores language code 3 and culture "zh-CN".
        /// </summary>
        public ActionResult zh_CN(string cul = null)
        {
            Session["LanguageCode"] = 3;  // Set the chinese
            Session["Culture"] = "zh-CN";
            var referer = Request.UrlReferrer;
            var redirectModuleUrl = string.Empty;
            if (referer != null)
                redirectModuleUrl = referer.LocalPath;
            if (!string.IsNullOrEmpty(redirectModuleUrl))
            {
                if (cul != null)
                    redirectModuleUrl = redirectModuleUrl.Replace(cul, Convert.ToString(Session["Culture"]));
                Response.Redirect(redirectModuleUrl);
            }
            return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
        }

        /// <summary>
        /// Sets the session culture for a request. An explicit cul wins over the session, and the
        /// session wins over the code returned by _utilities.
        /// </summary>
        private void GetCulture(string cul = null)
        {
            if (cul == null && Session["Culture"] == null)
            {
                // Used only on a first visit, when neither the route nor the session names a
                // culture. Code 1 maps to vi-VN, 3 to zh-CN and any other value to en-US.
                var languageCode = _utilities.GetLanguageCode();
                Session["LanguageCode"] = languageCode;
                Session["Culture"] = languageCode == 1 ? "vi-VN" :
                                     languageCode == 3 ? "zh-CN" :
                                     "en-US";
            }
            else
            {
                // Any string other than vi-VN or zh-CN gets language code 2 but is stored
                // unchanged: cul "fr-FR" gives code 2 with Culture "fr-FR".
                var culture = Convert.ToString(cul ?? Session["Culture"]);
                Session["LanguageCode"] = (culture == "vi-VN") ? 1 :
                                          (culture == "zh-CN") ? 3 :
                                          2;
                Session["Culture"] = culture;
            }
        }

        #endregion

        #region GetPaginated in background

        private List<RelaxPhotoDataContract> GetPaginatedPhoto(int page = 1)
        {
            // Page 1 gives skip 0, page 2 gives 20. The clamp only matters for page 0 or below,
            // which all map to skip 0.
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            // A missing cache entry casts to null and becomes an empty list, so the helpers return
            // nothing until Index has filled the cache.
            var entity = (List<RelaxPhotoDataContract>)_cache["Photo"];
            entity = entity ?? new List<RelaxPhotoDataContract>();
            // Keeps active photos in category 6 for the session language, newest Id first. A
            // session without LanguageCode converts to 0 and matches only items with Languagecode
            // 0.
            return entity.Where(p => p.Active == 1 && p.CategoryId == 6 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Same paging as GetPaginatedPhoto, but for photo category 7.
        /// </summary>
        private List<RelaxPhotoDataContract> GetPaginatedPhotoSexy(int page = 1)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxPhotoDataContract>)_cache["Photo"];
            entity = entity ?? new List<RelaxPhotoDataContract>();
            return entity.Where(p => p.Active == 1 && p.CategoryId == 7 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Pages the Video cache entry, limited to active items in category 8 for the session
        /// language.
        /// </summary>
        private List<RelaxVideoDataContract> GetPaginatedVideo(int page = 1)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxVideoDataContract>)_cache["Video"];
            entity = entity ?? new List<RelaxVideoDataContract>();
            return entity.Where(p => p.Active == 1 && p.CategoryId == 8 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Categories 9 and 10 are merged into one newest-first list, so a page can mix both.
        /// </summary>
        private List<RelaxStoryDataContract> GetPaginatedNews(int page = 1)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxStoryDataContract>)_cache["News"];
            entity = entity ?? new List<RelaxStoryDataContract>();
            return entity.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 9 || p.CategoryId == 10)).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Only category 9 from the News cache entry.
        /// </summary>
        private List<RelaxStoryDataContract> GetPaginatedHotNews(int page = 1)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxStoryDataContract>)_cache["News"];
            entity = entity ?? new List<RelaxStoryDataContract>();
            return entity.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 9).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Only category 10 from the News cache entry.
        /// </summary>
        private List<RelaxStoryDataContract> GetPaginatedTechnologyNews(int page = 1)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxStoryDataContract>)_cache["News"];
            entity = entity ?? new List<RelaxStoryDataContract>();
            return entity.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 10).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// The category comes from the caller; the default catId 0 only matches stories whose
        /// CategoryId is 0.
        /// </summary>
        private List<RelaxStoryDataContract> GetPaginatedStory(int page = 1, long catId = 0)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxStoryDataContract>)_cache["News"];
            entity = entity ?? new List<RelaxStoryDataContract>();
            return entity.Where(p => p.Active == 1 && p.CategoryId == catId && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Applies exactly the same filter and ordering as GetPaginatedStory for the given catId.
        /// </summary>
        private List<RelaxStoryDataContract> GetPaginatedAngleSaid(int page = 1, long catId = 0)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxStoryDataContract>)_cache["News"];
            entity = entity ?? new List<RelaxStoryDataContract>();
            return entity.Where(p => p.Active == 1 && p.CategoryId == catId && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        /// <summary>
        /// Memes are selected by Type instead of CategoryId; the default type 0 only matches items
        /// whose Type is 0. Memes carry no language.
        /// </summary>
        private List<RelaxRagcomicMemeDataContract> GetPaginatedRagcomic(int page = 1, int type = 0)
        {
            var skip = (page * DefaultPageSize) - DefaultPageSize;
            skip = skip < 0 ? 0 : skip;
            var entity = (List<RelaxRagcomicMemeDataContract>)_cache["Meme"];
            entity = entity ?? new List<RelaxRagcomicMemeDataContract>();
            // Ordering by descending Id puts the newest memes first, as in the other helpers.
            return entity.Where(p => p.Active == 1 && p.Type == type).OrderByDescending(o => o.Id).Skip(skip).Take(DefaultPageSize).ToList();
        }

        #endregion

        /// <summary>
        /// Loads the culture, then refills the cache from the business layer on every visit, then
        /// builds the first page of each section from the cache for the landing page.
        /// </summary>
        public async Task<ActionResult> Index(string cul = null)
        {
            // Runs first so that Session["LanguageCode"] is set before the paging helpers filter
            // by it.
            GetCulture(cul);
            GetInfoBasic();
            var title = string.Empty;
            const string description = "Relax.VN – Hài hước thả ga, mọi lúc mọi nơi!";
            /* Get all data to cache */
            var url = Url.Content("~/");
            // A default CacheItemPolicy sets no expiration, so each entry stays until the next
            // Index call overwrites it or the cache evicts it.
            _cache.Set("Photo", _photoController.GetPhotoDataContracts().ToList(), new System.Runtime.Caching.CacheItemPolicy());
            _cache.Set("Video", _videoController.GetVideoDataContracts().ToList(), new System.Runtime.Caching.CacheItemPolicy());
            _cache.Set("News", _storyController.GetStoryDataContracts().ToList(), new System.Runtime.Caching.CacheItemPolicy());
            _cache.Set("Meme", _rageComicMemeController.GetRagcomicMemeDataContracts().ToList(), new System.Runtime.Caching.CacheItemPolicy());
            // The session value is indexed by the culture string. If it is absent, the title stays
            // empty. Otherwise it reads "Home - " followed by the looked-up value.
            dynamic languageTitles = HttpContext.Session["Language"];
            if (languageTitles != null)
            {
                Object languageTitle = languageTitles[Convert.ToString(Session["Culture"])];
                title = string.Format("{0} - {1}", "Home", languageTitle);
            }
            ViewBag.Title = title;
            ViewBag.Domain = url;
            ViewBag.Page = 1;
            ViewBag.Description = description;
            ViewBag.RelaxMenu = 1;
            ViewBag.PageSexy = 1;
            ViewBag.RelaxMenu5 = 1;
            // Each section gets page 1. Later pages come from the helpers through paged requests
            // such as GetPhotoDataContract.
            ViewBag.Photo = GetPaginatedPhoto();
            ViewBag.PhotoSexy = GetPaginatedPhotoSexy();
            ViewBag.Video = GetPaginatedVideo();
            ViewBag.News = GetPaginatedNews();
            // Read only, never set here, so the view receives null unless other code has stored
            // this key.
            ViewBag.LandingPageMenu = _cache.Get("LandingPageMenu");
            ViewBag.PageIndex = "true";
            return View("~/Views/Home/LandingPage.cshtml");
        }

        /// <summary>
        /// Returns the page of comic photos that ImgComicPartial renders, as JSON, filtered by the
        /// session language.
        /// </summary>
        public async Task<ActionResult> GetPhotoDataContract(int page)
        {
            // Page 3 yields items 40 to 59 of the newest-first category 6 list. A page past the
            // end yields an empty list.
            var data = GetPaginatedPhoto(page);
            var language = Convert.ToInt32(Session["LanguageCode"]);
            // GetPaginatedPhoto already filtered by the same session code, so this step keeps
            // every item it returned.
            data = data.Where(p => p.Languagecode == language).ToList();
            // AllowGet is required for MVC's Json to answer a GET request. Otherwise the call
            // throws.
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
