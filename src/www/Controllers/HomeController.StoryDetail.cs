/*
 * Renders a story detail page. It sets culture and basic page data, then takes the story list from
 * the memory cache under "News", loading it from the story service and caching it for 27 hours
 * when absent. From that list it fills the category sidebar, counts a view and sets page metadata.
 * The view model itself is read again from the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> StoryDetail(string cul, long catId, long id)
        {
            var stories = new List<global::Core.Contract.DataContract.RelaxStoryDataContract>();
            // Non-positive ids redirect to Index before culture or cache work runs.
            if (id <= 0)
                return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
            GetCulture(cul);
            GetInfoBasic();
            stories = (List<global::Core.Contract.DataContract.RelaxStoryDataContract>)_cache["News"];
            if (stories == null)
            {
                stories = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                // Only a non-empty result is cached, so an empty list is fetched again on every
                // request.
                if (stories.Any())
                {
                    CacheItemPolicy expiry;
                    expiry = new CacheItemPolicy();
                    expiry.AbsoluteExpiration = DateTimeOffset.Now.AddHours(27);
                    _cache.Set("News", stories, expiry);
                }
            }
            // Highest Ids come first, and only the first page of DefaultPageSize is kept; a
            // missing LanguageCode converts to 0.
            ViewBag.StoryCategory = stories.Where(x => x.Active == 1 && x.CategoryId == catId && x.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
                .OrderByDescending(x => x.Id).Skip(0).Take(DefaultPageSize).ToList();                     
            // This lookup ignores catId, so a story is found under any category in the URL.
            var cachedStory = stories.FirstOrDefault(x => x.Id == id && x.Active == 1 && x.Languagecode == Convert.ToInt32(Session["LanguageCode"]));
            if (cachedStory != null)
            {
                // Cap nhat luot xem
                await Task.Run(() => _storyController.UpdateView(id));

                // set Title success
                cachedStory.View += 1;
                // The same list is stored again under "News", with the 27-hour expiry it is
                // loaded with.
                _cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                ViewBag.url = "http://stories.example/Home/StoryDetail/" + cul + "/" + cachedStory.CategoryId + "/" + cachedStory.Id + "/" + cachedStory.Tag;
                ViewBag.Image = "http://stories.example/" + cachedStory.Image;
                ViewBag.Title = cachedStory.Name;
                ViewBag.Decription = cachedStory.Decription;
                ViewBag.Keyword = cachedStory.Keyword;
            }
            else
            {
                // Reached when the id is absent, inactive or in another language in the cached
                // list.
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
            }
            // Unlike the cached lookup, this has no Active filter, and a null result is still
            // passed to the view.
            var story = await Task.Run(() => _storyController.GetStoryDataContracts().FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])));
            return View(story);
        }



    }
}
