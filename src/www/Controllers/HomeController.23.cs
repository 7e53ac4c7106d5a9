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
        private async Task<ActionResult> Detail(string cul, long catId, long id)
        {
            var model = new List<Core.Contract.DataContract.RelaxStoryDataContract>();
            // A non-positive id redirects before the culture and cache are touched.
            if (id <= 0)
                return RedirectToAction("Index", "Home", new { Culture = Session["Culture"] });
            GetCulture(cul);
            GetInfoBasic();
            // The cached list is shared by all requests, so edits to its items (the View increment
            // below) reach every reader until the entry expires after 27 hours.
            model = (List<Core.Contract.DataContract.RelaxStoryDataContract>)_cache["News"];
            if (model == null)
            {
                model = await Task.Run(() => _storyBiz.GetStoryAll());
                // An empty result is not cached, so each request reloads until some stories exist.
                if (model.Any())
                {
                    CacheItemPolicy expiry;
                    expiry = new CacheItemPolicy();
                    expiry.AbsoluteExpiration = DateTimeOffset.Now.AddHours(27);
                    _cache.Set("News", model, expiry);
                }
            }
            // Only active stories in this category and the session language, newest Id first,
            // capped at DefaultPageSize. If Session["LanguageCode"] is null, Convert.ToInt32 gives
            // 0.
            ViewBag.StoryCategory = model.Where(x => x.Active == 1 && x.CategoryId == catId && x.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
                .OrderByDescending(x => x.Id).Skip(0).Take(DefaultPageSize).ToList();                     
            var firsordefault = model.FirstOrDefault(x => x.Id == id && x.Active == 1);
            if (firsordefault != null)
            {
                // Cap nhat luot xem
                await Task.Run(() => UpdateView(id));

                // set Title success
                firsordefault.View += 1;
                // The same list is stored again under "News" without the expiry policy, so the
                // entry no longer ends after 27 hours.
                _cache["News"] = model;
                ViewBag.url = "http://stories.example/Home/StoryDetail/" + cul + "/" + firsordefault.CategoryId + "/" + firsordefault.Id + "/" + firsordefault.Tag;
                ViewBag.Image = "http://stories.example/" + firsordefault.Image;
                ViewBag.Title = firsordefault.Name;
                ViewBag.Decription = firsordefault.Decription;
                ViewBag.Keyword = firsordefault.Keyword;
            }
            else
            {
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryTitle");
            }
            var story = await Task.Run(() => GetStoryDetail(id));
            return View(story);
        }



        [Authorize]
        private async Task<ActionResult> Search(string cul, string keySearch)
        {
            GetInfoBasic();
            var model = _cache["News"] as List<Core.Contract.DataContract.RelaxStoryDataContract>;
            if (model == null)
            {
                model = await Task.Run(() => _storyBiz.GetStoryAll());
                if (model.Any())
                {
                    CacheItemPolicy expiry;
                    expiry = new CacheItemPolicy();
                    expiry.AbsoluteExpiration = DateTimeOffset.Now.AddHours(27);
                    _cache.Set("News", model, expiry);
                }
            }
            // Both sides are unaccented and lowercased, so "Truyện" matches "truyen". An empty
            // keySearch matches every story.
            var lst = model.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) &&
                                       Utility.ConvertToUnSign(p.Name).ToLower().Contains(Utility.ConvertToUnSign(keySearch).ToLower()))
                                          .OrderByDescending(p => p.Id).ToList();

            ViewBag.BackType = keySearch;
            // Related stories leave out the search hits and categories 11–14. Category 15 is
            // always kept, even when a story there is also a hit.
            ViewBag.StoryCategory = model.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) &&
                                     ((!lst.Select(d => d.Id).Contains(p.Id) && p.CategoryId != 14 && p.CategoryId != 11 && p.CategoryId != 12 && p.CategoryId != 13) || p.CategoryId == 15))
                .OrderByDescending(p => p.Id).Skip(0).Take(DefaultPageSize).ToList();

            ViewBag.IsSearch = true;

            // Id 0 is passed because a search shows no single story. The "Detail" view gets
            // ViewBag.IsSearch to tell the cases apart.
            var story = await Task.Run(() => GetStoryDetail(0));
            return View("Detail", story);
        }
    }
}
