#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using Core.Contract.DataContract;
#endregion

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        // GET: /Home/
        #region Controler

        public async Task<ActionResult> StoryGhost(string cul)
        {
            try
            {
                // code to change culture
                GetCulture(cul);

                // Runs after the culture is set so it sees the chosen culture.
                GetInfoBasic();

                var lData = (List<RelaxStoryDataContract>) _cache["News"];

                // The cache holds the list under "News" for 27 hours, and an empty result is never
                // cached, so an empty source is queried again on every request.
                if (lData == null)

                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    if (lData.Any())
                    {
                        var policy = new CacheItemPolicy {AbsoluteExpiration = DateTimeOffset.Now.AddHours(27d)};
                        _cache.Set("News", lData, policy);
                    }
                }

                // Only highlighted stories are shown, newest first, capped at DefaultPageSize, and
                // they come from the cached list rather than from a fresh query.
                ViewBag.StoryShort =
                    lData.Where(p => p.IsDefault == 1)
                        .OrderByDescending(p => p.Date)
                        .Skip(0)
                        .Take(DefaultPageSize)
                        .ToList();
                ViewBag.url = "http://stories.example/Home/StoryGhost/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");

                // The first page of category 15, as the more requests page it.
                var list = await Task.Run(() => GetPaginatedStory(1, 15));
                return View(list);
            }
            catch (Exception)
            {
            }
            // Any exception thrown above ends here, and the view is rendered with no model.
            return View();
          
        }

        #region StoryVovaAndGhostPartial
        /// <summary>
        /// Returns one more page of ghost stories (category 15) for the reader to browse.
        /// </summary>
        public async Task<ActionResult> StoryVovaAndGhostPartial(int page)
        {
            var data = await Task.Run(() => GetPaginatedStory(page, 15));
            return PartialView("StoryVovaAndGhostPartial", data);
        }

        #endregion

        #endregion
    }
}
