/*
 * Builds the story page. The full story list is shared across requests under the cache key "News"
 * and loaded only on a miss. It is then filtered to active stories in the session's language and
 * split by category into four newest-first lists. These go into ViewBag along with localized
 * title, description and keywords.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Core.Contract.DataContract;
using System.Threading.Tasks;
using System.Runtime.Caching;

namespace www.Controllers
{


    public partial class HomeController : Controller
    {
        public async Task<ActionResult> Story(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                List<RelaxStoryDataContract> lStory;
                lStory = (List<RelaxStoryDataContract>)_cache["News"];
                if (lStory == null)
                {
                    lStory = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    // Only a non-empty result is cached, for 27 hours; an empty one is not stored,
                    // so the next request fetches again.
                    if (lStory.Any())
                    {
                        CacheItemPolicy cachePolicy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("News", lStory, cachePolicy);
                    }
                }
                // The cached list holds every language; the lists show this session's active ones.
                lStory = lStory.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).ToList();

                //comic
                ViewBag.ComicStory = lStory.Where(p => p.CategoryId == 13).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.LoveStory = lStory.Where(p => p.CategoryId == 11).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();

                ViewBag.ShortStory = lStory.Where(p => p.CategoryId == 12).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();

                // Categories 14 and 15 share one list. Like the others, it keeps the
                // DefaultPageSize highest Ids: with a page size of 10 and 25 matches, the 10
                // newest remain.
                ViewBag.VovaAndGhost = lStory.Where(p => (p.CategoryId == 14 || p.CategoryId == 15)).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();


                ViewBag.url = "http://stories.example/Home/Story/" + cul;

                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");
            }
            catch (Exception) { /* ignored */ }
            // Also reached after an exception, in which case the view gets only the ViewBag values
            // set before it.
            return View();
        }


    }
}
