/*
 * Serves the technology news pages: a full listing page, a partial view for later pages of that
 * listing, and a single story page. Photos and stories come from a shared cache under the keys
 * "Photo" and "News". On a miss they are loaded from the photo and story sources, and they are
 * stored for 27 hours only if the list is not empty. The two full-page actions call GetCulture and
 * then GetInfoBasic before they read culture and language values from Session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Core.Contract.DataContract;
using System.Threading.Tasks;
using System.Runtime.Caching;
using www.Core.Contract.DataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> TechnologyNews(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                List<RelaxPhotoDataContract> lData =(List<RelaxPhotoDataContract>) _cache["Photo"];

                // On a cache miss the photo list is loaded. An empty result is not cached, so the
                // next request queries the source again.
                if (lData == null)
                {
                    lData = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());
                    if (lData.Any())
                    {
                        CacheItemPolicy policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27),
                        };
                        _cache.Set("Photo", lData, policy);
                    }
                    
                }
                // Only active photos are kept, newest id first, capped at DefaultPageSize.
                ViewBag.RelaxPhotoDataContracts =
                  lData.Where(p => p.Active == 1)
                            .OrderByDescending(p => p.Id)
                            .Skip(0)
                            .Take(DefaultPageSize)
                            .ToList();

                // NewsDetail uses the same "News" key, so either action can fill the cache for the
                // other.
                List<RelaxStoryDataContract> dataNews = (List<RelaxStoryDataContract>)_cache["News"];

                if (dataNews == null)
                {
                    dataNews = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                    if (dataNews.Any())
                    {
                        CacheItemPolicy policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27),
                        };
                        _cache.Set("News", dataNews, policy);
                    }
                }

                ViewBag.url = "http://www.site.example/Home/TechnologyNews/" + cul;
                // The title, description and keyword lookups read Session["Culture"] only after
                // GetCulture(cul) has run at the top of the action.
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitleTechnologyNews");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionTechlonogyNews");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordTechlonogyNews");
                // Page 0 is the first page; _AjaxTechnologyNewsList loads later pages through the
                // same method.
                var data = await Task.Run(() => GetPaginatedTechnologyNews(0));
                return View(data);
            }
            catch (Exception e)
            {

            }
            // This line is reached only if a step above threw, and the view is then rendered
            // without a model.
            return View();
        }


        /// <summary>
        /// The page index goes straight to GetPaginatedTechnologyNews. Unlike the full page, this
        /// action does not call GetCulture or GetInfoBasic.
        /// </summary>
        public async Task<ActionResult> _AjaxTechnologyNewsList(int page)
        {
            var data = await Task.Run(() => GetPaginatedTechnologyNews(page));
            return PartialView("_AjaxNewsList", data);
        }


        public async Task<ActionResult> NewsDetail(string cul, long catId, long id)
        {
            GetCulture(cul);
            GetInfoBasic();
            var dataNews = (List<RelaxStoryDataContract>)_cache["News"];
            if (dataNews == null)
            {
                dataNews = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                if (dataNews.Any())
                {
                    CacheItemPolicy policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27),
                    };
                    _cache.Set("News", dataNews, policy);
                }
            }

            // Related stories share the session language and the category but leave out the
            // requested id.
            ViewBag.RelaxNewsDataContracts = dataNews.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == catId && p.Id != id).OrderByDescending(p => p.Id).Take(DefaultPageSize).ToList();
            // The id is looked up only among active stories in this language and category. If the
            // id exists under another category, it is not found here and the fallback below
            // applies.
            var story =
                dataNews.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == catId).OrderByDescending(p => p.Priority).ToList().FirstOrDefault
                    (l => l.Active == 1 && l.Id == id && l.Languagecode == Convert.ToInt32(Session["LanguageCode"]));

            if (story != null)
            {
                // The cached object is changed in place, so later reads from the cache show the
                // new count. UpdateView stores the change in the source.
                story.View = story.View + 1;
                await Task.Run(() => _storyController.UpdateView(id));
                return View(story);
            }

            // Fallback: the story with the highest priority in the same language and category.
            story =
               dataNews.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == catId).OrderByDescending(p => p.Priority).ToList().FirstOrDefault();

            if (story != null)
            {
                story.View = story.View + 1;
                await Task.Run(() => _storyController.UpdateView(story.Id));
                return View(story);
            }

            // Redirects to the listing with the same culture when no active story matches the
            // language and category.
            return RedirectToAction("TechnologyNews", new { cul = cul });
        }

    }
}
