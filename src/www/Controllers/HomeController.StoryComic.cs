/*
 * StoryComic renders the first page of category 13 stories for the session's language, and
 * StoryComicPartial returns any later page through GetPaginatedStory. The full story list is
 * shared across requests in the cache under "News". It is loaded from the story controller only
 * when that entry is missing, and cached only when non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web.Mvc;
using Core.Contract.DataContract;
using Microsoft.CSharp;
using www.Models;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> StoryComic(string cul = "")
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var newsData = (List<RelaxStoryDataContract>)_cache["News"];
                if (newsData == null)
                {
                    newsData = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    // An empty result is not cached, so the next request queries the story
                    // controller again.
                    if (newsData.Any())
                    {
                        // The expiration is absolute: the entry is dropped 27 hours after it was
                        // stored, however often it is read.
                        var policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("News", newsData, policy);
                    }
                }

                // The cache key "News" is the same for every visitor, so a list cached for one
                // session's language can be served to another; filtering again by this session's
                // language, category 13 and active flag keeps the page to the visitor's language.
                var lStory = newsData.Where(p => p.Active == 1 && p.Languagecode==Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId==13).OrderByDescending(o => o.Id);
                // These are the newest DefaultPageSize matching stories by Id. Skip(0) means the
                // first page.
                ViewBag.Vova = lStory.OrderByDescending(o=>o.Id).Skip(0).Take(DefaultPageSize).ToList();

                // The culture is appended as passed, so an empty cul leaves the URL ending in a
                // slash.
                ViewBag.url = "http://www.stories-site.example/Home/StoryComic/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryKeyword");

                // Page 1 here matches what StoryComicPartial receives as its page argument for
                // later pages.
                var viewModel = await Task.Run(() => GetPaginatedStory(1, 13));
                return View(viewModel);
            }
            catch (Exception)
            {
                // Any failure above, including in caching or paging, renders the view with no
                // model.
                return View();
            }
        }

        public async Task<ActionResult> StoryComicPartial(int page)
        {
            // Category 13 (comic stories).
            var list = await Task.Run(() => GetPaginatedStory(page, 13));
            return PartialView("StoryComicPartial", list);
        }
    }
}
