/*
 * Two actions serve a story listing page. StoryShort sets culture and shared page data, reads the
 * story list from the shared cache under "News" (loading and caching it on a miss), puts a
 * filtered slice into ViewBag and sets page-title strings from resources. It then renders the
 * first page from GetPaginatedStory. StoryShortPartial returns later pages of the same listing as
 * a partial view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Core.Contract.DataContract;
using System.Data.Entity;
using Core.Contract;
using System.Net.Mail;
using System.Web.UI;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data;
using System.Threading.Tasks;
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> StoryShort(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var lData = (List<RelaxStoryDataContract>)_cache["News"];
                // On a miss the list is loaded. It is cached only when non-empty, so an empty
                // result is reloaded on every request. Expiry is absolute, 27 hours after loading.
                if (lData == null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    if (lData.Any())
                    {
                        var policy = new System.Runtime.Caching.CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTime.Now.AddHours(27)
                        };
                        _cache.Set("News", lData, policy);

                    }

                }
                // Keeps active items in the session language and category 14, newest Id first,
                // capped at DefaultPageSize. A missing LanguageCode converts to 0.
                ViewBag.AngleSaidFamily = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 14)
                                                .OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();
                ViewBag.url = "http://www.site.example/Home/StoryShort/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");
                // Page 1 with the same second argument, 12, that StoryShortPartial passes for
                // later pages.
                var llData = await Task.Run(() => this.GetPaginatedStory(1, 12));
                return View(llData);
            }
            catch (Exception ex)
            {
                // Any failure renders the view with no model; ViewBag values set before the
                // failure remain.
                return View();
            }
        }

        /// <summary>
        /// Same category (12) as the first page.
        /// </summary>
        public async Task<ActionResult> StoryShortPartial(int page)
        {
            var llData = await Task.Run(() => this.GetPaginatedStory(page, 12));
            return PartialView("StoryShortPartial", llData);
        }
    }
}
