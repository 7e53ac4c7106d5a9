/*
 * Builds the advice page from the story list held in the shared memory cache and filters it to the
 * active stories in the session's language. It then fills four ViewBag lists by category id,
 * newest first, along with the page title, description and keyword from culture resources.
 * GetCulture and GetInfoBasic run before any Session read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web.Mvc;
using System.Threading.Tasks;

using Core.Contract.DataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Builds the advice page for the culture in cul. Any exception is swallowed, so the view is
        /// still returned, with whatever ViewBag values were set before the failure.
        /// </summary>
        public async Task<ActionResult> AngleSaid(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // The "News" entry is shared across all languages.
                var lData = ((List<RelaxStoryDataContract>)_cache["News"]);
                // On a cache miss the full list is loaded on a worker thread, and an empty result
                // is never cached, so every request repeats the load until stories exist.
                if (lData == null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    if (lData.Any())
                    {
                        // The absolute expiration drops the entry 27 hours after it is set,
                        // however often it is read.
                        CacheItemPolicy policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27),
                        };
                        _cache.Set("News", lData, policy);
                    }
                }

                // Convert.ToInt32 turns a missing session value into 0, which matches no real
                // language code. The query is deferred, so each ViewBag list below runs the filter
                // again.
                var lStory = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
                    .OrderByDescending(o => o.Id);

                // Love and Family are capped at 10 items, while Workplace and Pregnancy use
                // DefaultPageSize. Skip(0) leaves the sequence unchanged.
                ViewBag.AngleSaidLove = lStory.Where(p => p.CategoryId == 16)
                        .OrderByDescending(o => o.Id).Skip(0).Take(10).ToList();
                
                ViewBag.AngleSaidFamily = lStory.Where(p => p.CategoryId == 17)
                    .OrderByDescending(o => o.Id).Skip(0).Take(10).ToList();

                ViewBag.AngleSaidWorkplace = lStory.Where(p => p.CategoryId == 18)
                    .OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.AngleSaidPregnancy = lStory.Where(p => p.CategoryId == 19)
                    .OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.url = "http://portal.example/Home/AngleSaid/" + cul;
                // Each resource key is looked up against Session["Culture"].
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidKeyword");
            }
            catch (Exception) { }

            // This line runs after success and after a swallowed exception alike.
            return View();
        }
    }
}
