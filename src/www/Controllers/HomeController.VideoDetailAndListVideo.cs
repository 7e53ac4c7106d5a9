/*
 * Serves a single-video detail page and a keyword search over videos. Both actions take the video
 * list from the shared `_cache` under "Video". On a miss they load it from `_videoController` and
 * cache it for 27 hours, but only if it is non-empty. Both keep only videos with Active == 1 whose
 * Languagecode matches the session's "LanguageCode". The detail action also fills side panels from
 * the cached "News" and "Photo" lists, records a view, and picks next and back neighbours. If an
 * exception is thrown, either action returns a view with no model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using www.Core.Contract.DataContract;
using System.Web.Security;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// A non-positive id redirects to Index with the session culture. GetCulture and
        /// GetInfoBasic run before any Session value is read.
        /// </summary>
        public async Task<ActionResult> VideoDetail(long id, string cul)
        {
            try
            {
                if (id > 0)
                {
                    GetCulture(cul);

                    GetInfoBasic();

                    // A missing "Photo" or "News" entry gives an empty list, not a load, so those
                    // panels stay empty until another path fills the cache.
                    var lPhoto = (List<RelaxPhotoDataContract>)_cache["Photo"] ?? new List<RelaxPhotoDataContract>();

                    var lNews = (List<global::Core.Contract.DataContract.RelaxStoryDataContract>)_cache["News"] ?? new List<global::Core.Contract.DataContract.RelaxStoryDataContract>();

                    // The ten stories with the highest Id in the session language.
                    ViewBag.Storycomic =
                        lNews.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt16(Session["LanguageCode"]))
                            .OrderByDescending(o => o.Id)
                            .Skip(0)
                            .Take(10)
                            .ToList();

                    ViewBag.PhotoComic =
                        lPhoto.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt16(Session["LanguageCode"]))
                            .Distinct()
                            .OrderByDescending(o => o.Id)
                            .Skip(0)
                            .Take(5)
                            .ToList();

                    // On a cache miss the full list is loaded on a thread-pool thread.
                    var lVideo = (List<RelaxVideoDataContract>)_cache["Video"] ?? await Task.Run(() => _videoController.GetVideoDataContracts().ToList());

                    // An empty result is not cached, so the next request tries the load again.
                    if (!_cache.Contains("Video") && lVideo.Any())
                    {
                        var policy = new CacheItemPolicy()
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };

                        _cache.Set("Video", lVideo,
                            policy);
                    }

                    // An id that exists only in another language, or only as an inactive video,
                    // gives null here.
                    var video = lVideo.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).FirstOrDefault(p => p.Id == id);

                    if (video != null)
                    {
                        // The count is saved through `_videoController` and then bumped on the
                        // instance held in the cached list. Setting the entry again restarts its
                        // 27-hour expiry.
                        await Task.Run(() => _videoController.UpdateView(video.Id));
                        video.View++;
                        _cache.Set("Video", lVideo, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });


                        var activeVideos = lVideo.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).ToList();

                        // The video was taken from the same filtered set, so IndexOf finds it.
                        var indexVideo = activeVideos.IndexOf(video);

                        // Neighbours follow list order, not Id order, and are clamped at the ends.
                        // With three videos at index 2, Next is the video itself (index 2) and
                        // Back is index 1. At index 0, Back is the video itself.
                        ViewBag.Next = activeVideos[indexVideo >= activeVideos.Count - 1 ? indexVideo : indexVideo + 1];
                        ViewBag.Back = activeVideos[indexVideo <= 0 ? indexVideo : indexVideo - 1];

                        ViewBag.url = "http://www.site.example/Home/VideoDetail/" + cul + "/" + video.Id + "/" +
                                      video.Tag;
                        ViewBag.Image = "http://www.site.example/" + video.Image;
                        ViewBag.Title = video.Name;
                        ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoDecription");

                        ViewBag.Keyword = video.Name;
                    }
                    else
                    {
                        ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoTitle");
                        ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoDecription");
                    }

                    // When no video was found for this id and language, the view gets no model.
                    var relaxVideo = video == null ? null : await Task.Run(() => _videoController.GetVideoDataContracts().FirstOrDefault(p => p.Id == video.Id && p.Languagecode == video.Languagecode));
                    // The model comes from a fresh GetVideoDataContracts call, not from the cached
                    // instance whose View was just incremented.
                    return View(relaxVideo);
                }

                // Reached only when id is zero or negative.
                return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
            }
            catch (Exception e)
            {
            }

            return View();
        }


        /// <summary>
        /// Accent-insensitive, case-insensitive substring search. Both names and keySearch pass
        /// through ConvertToUnSign and then ToLower before Contains.
        /// </summary>
        public async Task<ActionResult> ListVideo(string keySearch, string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // Same cache-or-load step as the detail action, with the same 27-hour policy.
                var lVideo = (List<RelaxVideoDataContract>)_cache["Video"] ?? await Task.Run(() => _videoController.GetVideoDataContracts().ToList());


                if (!_cache.Contains("Video") && lVideo.Any())
                {
                    var policy = new CacheItemPolicy()
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Video", lVideo,
                        policy);
                }

                // At most 100 matching active videos in the session language, newest Id first.
                var list = await Task.Run(() =>
                    lVideo.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && Utility.ConvertToUnSign(p.Name).ToLower().Contains(Utility.ConvertToUnSign(keySearch).ToLower()))
                        .Distinct()
                        .OrderByDescending(o => o.Id)
                        .Skip(0)
                        .Take(100)
                        .ToList());
              
                // Stories are matched on the same key and language, capped at 100, and taken only
                // from the cache.
                var lStory =(List<global::Core.Contract.DataContract.RelaxStoryDataContract>) _cache["News"] ?? new List<global::Core.Contract.DataContract.RelaxStoryDataContract>();

                ViewBag.Storycomic =
                   lStory.Where(p => p.Active == 1 && Utility.ConvertToUnSign(p.Name).ToLower().Contains(Utility.ConvertToUnSign(keySearch).ToLower()) && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
                       .Distinct()
                       .OrderByDescending(o => o.Id)
                       .Skip(0)
                       .Take(100)
                       .ToList();


                return View(list);
            }
            catch (Exception e)
            {
            }

            // Reached only after an exception. The view gets no model.
            return View();
        }
    }
}
