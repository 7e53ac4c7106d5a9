/*
 * Serves comic photo partial views and the news page for the home controller. Each photo action
 * runs a paging helper on a thread-pool task and renders the shared "ImgComicPartial" view. The
 * news action first applies the culture and basic page info, then reads the full story list from
 * the shared memory cache, loading it on a miss. It then filters that list by active flag, session
 * language code and the Entertainment or Culture category. _AjaxNewsList returns later news pages
 * through GetPaginatedNews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;
using System.Web.Mvc;
using System.Runtime.Caching;
using System.Web.Caching;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        #region Comic photo partials
        /// <summary>
        /// Always loads page 1 and renders the same partial view as ImgComicPartial, so its output
        /// matches ImgComicPartial(1).
        /// </summary>
        private async Task<ActionResult> GetTop5ComicRedisHandle()
        {
            List<RelaxPhotoDataContract> lData = await Task.Run(() => GetPaginatedPhoto(1));
            return PartialView("ImgComicPartial", lData);
        }

        [CustomOutputCache(CacheProfile = "ClientCache")]
        public async Task<ActionResult> ImgComicPartial(int page)
        {
            List<RelaxPhotoDataContract> lData = await Task.Run(() => GetPaginatedPhoto(page));
            return PartialView("ImgComicPartial", lData);
        }

        /// <summary>
        /// Differs from ImgComicPartial only in calling GetPaginatedPhotoSexy; both render the one
        /// "ImgComicPartial" view.
        /// </summary>
        [CustomOutputCache(CacheProfile = "ClientCache")]
        public async Task<ActionResult> ImgComicPartialSexy(int page)
        {
            List<RelaxPhotoDataContract> lData = await Task.Run(() => GetPaginatedPhotoSexy(page));
            return PartialView("ImgComicPartial", lData);
        }
        #endregion

        public async Task<ActionResult> News(string cul)
        {
            try
            {
                // Runs before the filters below, which read Session["LanguageCode"] and
                // Session["Culture"].
                GetCulture(cul);
                GetInfoBasic();

                // The story list is shared across requests under the "News" key, so every culture
                // filters the same cached list; a miss reloads every story.
                List<RelaxStoryDataContract> lData = (List<RelaxStoryDataContract>)_cache["News"];
                if (lData == null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    // An empty result is not cached, so the next request queries the stories
                    // again.
                    if (lData.Any())
                    {
                        // Absolute expiry: a list cached at 10:00 is reloaded on the first request
                        // after 13:00 the next day, regardless of how often it is read.
                        CacheItemPolicy cachePolicy = new CacheItemPolicy()
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("News", lData, cachePolicy);
                    }
                }

                // Newest by Date for the ViewBag. The model built below orders by Id instead; both
                // keep at most DefaultPageSize stories.
                ViewBag.RelaxStoryDataContracts = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])
                                                             && (p.CategoryId == (long)EnumRelaxCategory.Entertainment
                                                             || p.CategoryId == (long)EnumRelaxCategory.Culture)).OrderByDescending(o => o.Date)
                                                .Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.url = "http://comics.example/Home/News/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitleNews");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordNews");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionNews");

                List<RelaxStoryDataContract> lDataNews = await Task.Run(() => lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])
                                                             && (p.CategoryId == (long)EnumRelaxCategory.Entertainment
                                                             || p.CategoryId == (long)EnumRelaxCategory.Culture)).OrderByDescending(o => o.Id)
                                                .Take(DefaultPageSize).ToList());

                return View(lDataNews);
            }
            catch (Exception ex)
            {
            }
            // Reached after any exception above; the view is rendered without a model.
            return View();
        }

        /// <summary>
        /// Takes the page number for the news list after the first page that News renders.
        /// </summary>
        [CustomOutputCache(CacheProfile = "ClientCache")]
        public async Task<ActionResult> _AjaxNewsList(int page)
        {
            List<RelaxStoryDataContract> news =
                                                await Task.Run(() => GetPaginatedNews(page));
            return PartialView("_AjaxNewsList", news);
        }
    }
}
