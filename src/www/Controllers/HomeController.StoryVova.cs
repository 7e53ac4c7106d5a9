/*
 * Serves a story page: the full action takes the story list from a shared cache, reloading it on a
 * miss, picks a comic list for ViewBag, sets page text from culture resources and renders the
 * first paginated page. The second action returns any later page as a partial view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Core.Contract.DataContract;
using System.Web.Caching;
using System.Runtime.Caching;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        [ExcludeFromCodeCoverage]
        public async Task<ActionResult> StoryVova(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // Holds the unfiltered list under the key "News"; null means a miss or an expired
                // entry.
                var lData = (List<RelaxStoryDataContract>)_cache["News"];

                if (lData == null)
                {

                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    // An empty result is not cached, so the next request queries again.
                    if (lData.Any())
                    {
                       

                        var policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };

                        // Store data in the cache
                        _cache.Set("News", lData, policy);
                    }
                }





                // Keeps active items in the session's language and category 15, newest Id first,
                // at most DefaultPageSize.
                ViewBag.StoryComic = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 15)
                    .OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();



                ViewBag.url = "http://stories.example/Home/StoryVova/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");




                var data = await Task.Run(()=>GetPaginatedStory(1, 14));

                return View(data);
            }
            catch (Exception)
            {
                // Any exception above renders the view with no model.
                return View();
            }
        }

        public async Task<ActionResult> StoryVovaAndGhost(int page)
        {
            // Uses the same page size, 14, as the first page.
            var data = await Task.Run(() => GetPaginatedStory(page, 14));

            return PartialView("StoryVovaAndGhostPartial", data);
        }
    }
}
