/*
 * Serves the pregnancy stories page and its paging requests. The full action sets culture and
 * basic info, reads the story list cached under "News" or loads it from the story controller, and
 * fills ViewBag with Family stories (category 17) and localized title, description and keywords.
 * Both actions render one page of category 19 stories from GetPaginatedAngleSaid: page 1 for the
 * full view, any requested page for the POST partial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using www.Models;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Core.Contract.DataContract;
using www.Controllers;
using System.Runtime.Caching;

namespace www.Controllers
{
	public partial class HomeController : Controller
	{
		#region Action

		public async Task<ActionResult> AngleSaidPregnancy(string cul)
		{

            try
            {
                this.GetCulture(cul);
                this.GetInfoBasic();
                var lData = (List<RelaxStoryDataContract>)_cache.Get("News");

				if (lData == null)
				{
					// On a cache miss the list is loaded on a thread-pool task and materialized so
					// it can be cached.
					lData = await Task.Run(() => this._storyController.GetStoryDataContracts().ToList());
					// An empty list is not cached, so the next request loads again.
					if (lData.Any())
					{
						// The entry expires 27 hours after being stored, however often it is read.
						var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lData, policy);
					}
				}

				// Takes the newest active Family stories in the session language from the cached list, at most DefaultPageSize of
				// them.
				ViewBag.AngleSaidFamily = lData.Where(t => t.CategoryId == 17 && t.Active == 1 && t.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(t => t.Date.Ticks).Skip(0).Take(DefaultPageSize).ToList();
				ViewBag.url = "http://www.stories.example/Home/AngleSaidPregnancy/" + cul;
				ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
				ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidDecription");
				ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidKeyword");
				var result = await Task.Run(() => this.GetPaginatedAngleSaid(1, 19));
				return View(result);
			}
			catch (Exception ex)
			{
				// Any exception renders the view with no model.
				return View();
			}
		}

		[HttpPost]
		[AcceptVerbs("POST")]
		public async Task<ActionResult> AngleSaidPregnancyPartial(int page)
		{
			// Category 19.
			var result = await Task.Run(() => this.GetPaginatedAngleSaid(page, 19));
			return PartialView("AngleSaidPregnancyPartial", result);
		}

        #endregion

	}
}
