/*
 * Renders a story page and returns later pages of the same list as partial views. StoryLove sets
 * culture and basic info, reads the story list from the memory cache under "News" or loads it, and
 * fills ViewBag with a category 12 list and page text. The view model is page 1 of category 11
 * from GetPaginatedStory, which StoryLovePartial also calls with the requested page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Threading.Tasks;
using Core.Contract.DataContract;
using System.Net.Mail;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Runtime.Caching;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> StoryLove(string cul)
        {
            try
            {
                // These calls run before the Session values below are read.
                GetCulture(cul);
                GetInfoBasic();
                List<RelaxStoryDataContract> lData = (List<RelaxStoryDataContract>)_cache.Get("News");
                if (lData == null)
                {
                    lData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    // An empty result is not cached, so the next request loads the list again.
                    if (lData.Any())
                    {
                        CacheItemPolicy cip = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lData, cip);
                    }
                }

                // Convert.ToInt32 turns a null session value into 0.
                ViewBag.AngleSaid = lData.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 12).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();
                ViewBag.url = "http://site.example/Home/StoryLove/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");
                List<RelaxStoryDataContract> lRes = await Task.Run(() => GetPaginatedStory(1, 11));
                return View(lRes);
            }
            catch (Exception ex)
            {

            }
            // Any exception is swallowed and the view renders with no model.
            return View();
        }
        /// <summary>
        /// cul is not used here; page passes straight to GetPaginatedStory with category 11.
        /// </summary>
        public async Task<ActionResult> StoryLovePartial(string cul, int page)
        {
            List<RelaxStoryDataContract> lRes = await Task.Run(() => GetPaginatedStory(page, 11));
            return PartialView("StoryLovePartial", lRes);
        }
    }
}
