/*
 * Renders the video page and its paged partial for the `HomeController`. `Video` sets the culture,
 * reads cached news and photo lists into `ViewBag`, reloads the video list into `_cache` when it
 * is absent, and sets page metadata. It then passes page 1 from `GetPaginatedVideo` as the model.
 * `VideoPartial` returns any later page as a partial view.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using System.Transactions;
using System.Data;
using System.Collections.Generic;
using Core.Contract.DataContract;
using System.Threading.Tasks;

using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Web.Security;
using System.Security.Principal;
using System.Web.Configuration;
using www.Core.Contract.DataContract;
using System.Drawing;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> Video(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var lPhoto = (List<RelaxPhotoDataContract>)_cache["Photo"];
                // A missing cache entry becomes an empty list, so the filters below yield empty
                // lists instead of throwing.
                if (lPhoto == null) lPhoto = new List<RelaxPhotoDataContract>();
                var lNews = (List<RelaxStoryDataContract>)_cache["News"];
                if (lNews == null) lNews = new List<RelaxStoryDataContract>();
                // Keeps active stories in the session's language, newest first, and takes at most
                // ten.
                ViewBag.Storycomic = lNews.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(p => p.Date).Skip(0).Take(10).ToList();
                ViewBag.PhotoComic = lPhoto.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).Distinct().OrderByDescending(p => p.Date).Skip(0).Take(10).ToList();
                var lVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lVideo == null)
                {
                    lVideo = await Task.Run(() => _videoController.GetVideoDataContracts().ToList());
                    // An empty result is not cached, so the next request queries again.
                    if (lVideo.Any())
                    {
                        // Absolute expiry: the list is dropped 27 hours after it was stored,
                        // whether or not it is read.
                        var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("Video", lVideo, cacheItemPolicy);
                    }
                }
                ViewBag.url = string.Concat("http://videosite.example/Home/Video/", cul);
                ViewBag.Image = "//s.ytimg.com/yts/img/youtube_logo_stacked-vfl225ZTx.png";
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoKeyword");

                var video = await Task.Run(() => GetPaginatedVideo(1));
                return View(video);
            }
            catch (Exception)
            {
                // Any exception renders the view with no model and without the metadata not yet
                // set.
                return View();
            }
        }
        public async Task<ActionResult> VideoPartial(int page)
        {
            // The requested page number goes straight to `GetPaginatedVideo`, for example 2 for
            // the second page.
            var lVideo = await Task.Run(() => GetPaginatedVideo(page));
            return PartialView("VideoPartial", lVideo);
        }
    }
}
