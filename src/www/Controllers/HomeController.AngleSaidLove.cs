/*
 * Serves the love advice page and its paged partial. The full action uses the same cached "News"
 * list and reload rule as the advice page. It puts active category 17 stories in the session
 * language into ViewBag.StoryLove and passes category 16 stories as the view model, both newest
 * first and capped at DefaultPageSize. The partial action hands paging for category 16 to
 * GetPaginatedAngleSaid.
 */
using Core.Contract.DataContract;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Security.Principal;
using System.Web.Mvc;
using System.Runtime.Caching;
using System.Threading.Tasks;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        #region Angle Said Love..

        public async Task<ActionResult> AngleSaidLove(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var lData = (List<RelaxStoryDataContract>)_cache["News"];
                if (lData == null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    // An empty load is not cached, so the next request reloads.
                    if (lData.Any())
                    {
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lData, policy);
                    }
                }

                ViewBag.StoryLove = lData.Where(o => o.Active == 1 && o.CategoryId == 17 && o.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(a => a.Id).Skip(0).Take(DefaultPageSize).ToList();
                ViewBag.url = "http://portal.example/Home/AngleSaidLove/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidKeyword");

                // This is the view model; the in-memory filter runs on a worker thread.
                var frontPage = await Task.Run(() => lData.Where(o => o.Active == 1 && o.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && o.CategoryId == 16).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList());

                return View(frontPage);
            }
            catch (Exception ex)
            {

            }

            // Reached only after an exception, so the view gets no model and keeps whatever
            // ViewBag values were already set.
            return View();
        }

        /// <summary>
        /// The page number is passed on unchanged; GetPaginatedAngleSaid decides the page size and
        /// offset.
        /// </summary>
        public async Task<ActionResult> AngleSaidLovePartial(int page)
        {
            // Category 16 (love advice).
            var lData = await Task.Run(() => GetPaginatedAngleSaid(page, 16));

            return PartialView("AngleSaidLovePartial", lData);
        }
        #endregion
    }
}
