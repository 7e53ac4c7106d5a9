/*
 * Renders a story listing page and its paged partial. The full action fills a shared memory cache
 * with every story, puts the newest active category-18 stories for the session's language into the
 * view bag, and sets page metadata from culture resources. It then renders page one of category
 * 17, and the partial action returns later pages of that same category.
 */
using Core.Contract.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Runtime.Caching;
using System.Threading.Tasks;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> AngleSaidFamily(string cul)
        {
            try
            {
                #region BasicInfo
                GetCulture(cul);
                GetInfoBasic();
                #endregion
                // The cast of a missing entry yields null, which triggers a reload from the story
                // controller.
                var lData = (List<RelaxStoryDataContract>)_cache["News"];
                if (lData is null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    // An empty result is not cached, so each later request retries the load.
                    if (lData.Any())
                    {
                        var policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("News", lData, policy);
                    }
                }

                // Highest Id first, so Take(DefaultPageSize) keeps only the most recent matching
                // stories.
                ViewBag.StoryShort = lData
                    .Where(o => o.Active == 1 && o.Languagecode == Convert.ToInt32(Session["LanguageCode"])
                           && o.CategoryId == 18)
                    .OrderByDescending(o => o.Id)
                    .Skip(0)
                    .Take(DefaultPageSize)
                    .ToList();

                ViewBag.url = "http://stories.example/Home/AngleSaidFamily/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidKeyword");

                // The first page of category 17, as AngleSaidFamilyPartial pages it.
                var data = await Task.Run(() => GetPaginatedAngleSaid(1, 17));
                return View(data);
            }
            catch (Exception)
            {
            }
            // Reached only after an exception above; the view then gets no model.
            return View();
        }

        public async Task<ActionResult> AngleSaidFamilyPartial(int page)
        {
            // Category 17 matches the full action, so page numbers continue its listing.
            var data = 
                await Task.Run(() => GetPaginatedAngleSaid(page, 17));
            return PartialView("AngleSaidFamilyPartial", data);
        }
    }
}
