/*
 * Serves a story search: it takes a culture and search text, gets the story list from the shared
 * cache or loads and caches it, filters it by case-insensitive substring matches, and renders the
 * newest hits with localized title, description and keyword texts. Any exception leads to the view
 * with no model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web.Mvc;
using Core.Contract;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using Core.Contract.DataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> List(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                // A missing cache entry is loaded and cached as the story pages do, so the search
                // finds stories also before any of them has been opened.
                List<RelaxStoryDataContract> stories = (List<RelaxStoryDataContract>)_cache["News"];
                // A missing entry is loaded here, and an empty load is not cached, so the next
                // request loads again.
                if (stories == null)
                {
                    stories = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    // Only a non-empty list is cached, for 27 hours from now.
                    if (stories.Any())
                        _cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                }
                // A story matches when keySearch occurs, ignoring case, in its Name, Decription or
                // Keyword, or in the ConvertToUnSign form of Name or Decription. Null fields count
                // as empty. A null keySearch throws and reaches the catch.
                List<RelaxStoryDataContract> matches = stories.Where(o => (o.Name ?? "").ToLower().Contains(keySearch.ToLower())
                || (Utility.ConvertToUnSign(o.Name ?? "")).ToLower().Contains(keySearch.ToLower())
                || (Utility.ConvertToUnSign(o.Decription ?? "")).ToLower().Contains(keySearch.ToLower())
                || (o.Decription ?? "").ToLower().Contains(keySearch.ToLower())
                || (o.Keyword ?? "").ToLower().Contains(keySearch.ToLower())).OrderByDescending(o => o.Id).Skip(0).Take(100).ToList();
                // The same filter, capped at 30: with 150 matches, the model gets the 100 highest
                // Ids and this gets the 30 highest.
                ViewBag.StorySearch = stories.Where(o => (o.Name ?? "").ToLower().Contains(keySearch.ToLower())
                || (Utility.ConvertToUnSign(o.Name ?? "")).ToLower().Contains(keySearch.ToLower())
                || (Utility.ConvertToUnSign(o.Decription ?? "")).ToLower().Contains(keySearch.ToLower())
                || (o.Decription ?? "").ToLower().Contains(keySearch.ToLower())
                || (o.Keyword ?? "").ToLower().Contains(keySearch.ToLower())).OrderByDescending(o => o.Id).Skip(0).Take(30).ToList();
                // Page address built from the culture and the raw search text.
                ViewBag.url = ("http://stories.example/Home/List/" + cul + "/" + keySearch);
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");
                // matches is already built, so Task.Run only hands it back.
                return View(await Task.Run(() => matches));
            }
            catch (Exception)
            { return View(); }
        }
    }
}
