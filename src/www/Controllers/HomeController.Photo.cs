/*
 * Serves the photo gallery pages. Photo and PhotoComic read the photo list from the shared "Photo"
 * cache entry, load it from the photo controller on a miss, keep active photos in the session's
 * language code (newest first), and pass the first page of one category to the view along with
 * ViewBag page metadata. PhotoSexy fills the same cache entry if it is absent and hands paging to
 * GetPaginatedPhotoSexy. Each action calls GetCulture, then GetInfoBasic, before it reads Session
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using www.Core.Contract.DataContract;
using System.Threading.Tasks;

namespace www.Controllers
{
    public partial class HomeController
    {
        public async Task<ActionResult> Photo(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                List<RelaxPhotoDataContract> photos;
                // All three actions share this cache entry, so a null here means it was never
                // filled or has expired.
                photos = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (photos == null)
                {
                    photos = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());
                    // An empty result is not cached, so the next request queries the photo
                    // controller again.
                    if (photos.Any())
                    {
                        // This is an absolute expiry: the entry is dropped 27 hours after it is
                        // stored, however often it is read.
                        var policy = new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        this._cache.Set("Photo", photos, policy);
                    }
                }

                var lphotos = photos.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(p => p.Date);
                // Skip(0) plus Take keeps the first page. For example, with a DefaultPageSize of
                // 10, this is the 10 newest camera photos.
                ViewBag.RelaxPhotoDataContracts = lphotos.Where(p => p.CategoryId == (long)CategoryDiaryCode.RelaxCamera).Distinct().Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.url = "http://www.photo-site.example/Home/Photo/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitlePhoto");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordPhoto");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionPhoto");
                // The model is the first page of the same category, built on a thread-pool thread.
                return View(await Task.Run(() => lphotos.Where(p => p.CategoryId == (long)CategoryDiaryCode.RelaxCamera).Take(DefaultPageSize).ToList()));
            }
            catch (Exception)
            {
            }


            // If any step above throws, the view is rendered with no model.
            return View();
        }

        public async Task<ActionResult> PhotoComic(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                List<RelaxPhotoDataContract> photos;
                photos = (List<RelaxPhotoDataContract>)_cache["Photo"];
                if (photos == null)
                {
                    // PhotoComic uses the same cache-then-load steps as Photo but selects the
                    // comics category.
                    photos = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());
                    if (photos.Any())
                    {
                        var policy = new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        this._cache.Set("Photo", photos, policy);
                    }
                }

                var lphotos = photos.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(p => p.Date);
                ViewBag.RelaxPhotoDataContracts = lphotos.Where(p => p.CategoryId == (long)CategoryDiaryCode.RelaxComics).Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.url = "http://www.photo-site.example/Home/PhotoComic/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitlePhoto");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordPhoto");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionPhoto");
                return View(await Task.Run(() => lphotos.Where(p => p.CategoryId == (long)CategoryDiaryCode.RelaxComics).Take(DefaultPageSize).ToList()));
            }
            catch (Exception)
            {
            }


            return View();
        }

        /// <summary>
        /// The sexy photos (category 7): the first page that ImgComicPartialSexy pages on from.
        /// </summary>
        public async Task<ActionResult> PhotoSexy(string cul)
        {
            GetCulture(cul);
            GetInfoBasic();
            // The entry is filled only when it is missing. Unlike Photo, it is stored even if the
            // list is empty.
            if (_cache["Photo"] == null)
                _cache.Set("Photo", _photoController.GetPhotoDataContracts().ToList(), new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
            ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageSexy");
            // Page 1 is requested, so this view always starts at the first page.
            return View(await Task.Run(() => GetPaginatedPhotoSexy(1)));
        }
    }
}
