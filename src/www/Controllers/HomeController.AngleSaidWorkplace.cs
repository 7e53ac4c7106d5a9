/*
 * Builds a story page and its paged partial. The full action reads the story list from a shared
 * cache under "News", loading it on a miss, and filters it into ViewBag. It then sets the title,
 * description and keywords from culture resources and renders page 1 of category 18 as the model.
 * The partial action returns any requested page of that same category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using System.Runtime.Caching;

using www.Models;
using Core.Contract.DataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> AngleSaidWorkplace(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                List<RelaxStoryDataContract> lData = (List<RelaxStoryDataContract>)_cache["News"];
                if (lData == null)
                {
                    // On a miss the list is loaded off the request thread; it is cached for 27
                    // hours only if non-empty, so an empty result is fetched again on the next
                    // request.
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    if (lData.Any())
                    {
                        CacheItemPolicy policy = new CacheItemPolicy();
                        policy.AbsoluteExpiration = DateTimeOffset.Now.AddHours(27);
                        _cache.Set("News", lData, policy);
                    }
                }

                // Keeps active category-19 stories in the session's language, newest Id first, up
                // to DefaultPageSize items.
                ViewBag.StoryComic = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 19).
                    OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();
                ViewBag.url = "http://stories.example/Home/AngleSaidWorkplace/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidKeyword");

                // The first page is page 1 of category 18, the same category the partial
                // uses.
                var data = await Task.Run(() => GetPaginatedAngleSaid(1, 18));

                return View(data);
            }
            catch (Exception ex)
            {
            }
            // Reached only when an exception was caught, so the view then gets no model.
            return View();
        }

        public async Task<ActionResult> AngleSaidWorkplacePartial(int page)
        {
            var data = await Task.Run(() => GetPaginatedAngleSaid(page, 18));
            return PartialView("AngleSaidWorkplacePartial", data);
        }
    }
}
