/*
 * Serves the hot-news page and its paged partial list. HotNews reads photo and story lists from
 * the shared _cache under the keys "Photo" and "News". When a list is absent, it loads it through
 * the photo or story controller and caches it only if it is non-empty. Both lists are then
 * filtered by the session's language code, Active flag and a category, for ViewBag and the model.
 * AjaxNewsList leaves paging to GetPaginatedHotNews and returns the "_AjaxNewsList" partial.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Transactions;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web.SessionState;
using System.Web.Mvc.Async;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;

// ReSharper disable once CheckNamespace
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Renders the hot-news page for culture cul: featured photos go in ViewBag and the newest hot
        /// news is the model. Any exception is swallowed and the view is rendered with no model.
        /// </summary>
        public async Task<ActionResult> HotNews(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                // A missing entry casts to null and triggers a reload. An entry of another type
                // throws, which the catch below swallows.
                var lData = (List<RelaxPhotoDataContract>)_cache["Photo"];
               

                if (lData is null)
                {
                    lData = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());

                    // An empty result is not cached, so each request reloads it until data
                    // appears.
                    if (lData.Any())
                    {

                        // The entry expires 27 hours after it is set, however often it is read.
                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("Photo", lData, policy);
                    }
                }
                // Keeps active category-12 photos, newest Date first, capped at DefaultPageSize. A
                // missing LanguageCode converts to 0.
                ViewBag.RelaxPhotoDataContracts = lData.Where((p) => p.Active == 1 && p.Languagecode == Convert.ToInt32(this.Session["LanguageCode"]) && p.CategoryId == 12).OrderByDescending(o => o.Date).Skip(0).Take(DefaultPageSize).ToList();

                var lDataNews = (List<RelaxStoryDataContract>)_cache["News"];

                if (lDataNews is null)
                {
                    lDataNews = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());

                    if (lDataNews.Any())
                    {

                        var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                        _cache.Set("News", lDataNews, policy);
                    }
                }

                // cul is appended unchanged, so a null cul yields the bare HotNews path.
                ViewBag.url = "http://www.site.example/Home/HotNews/" + cul;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitleHotNews");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionHotNews");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordHotNews");

                // The newest first is by Id, not CreateDate, limited to DefaultPageSize items in
                // category 9.
                var lDataNewsHot = await Task.Run(() => lDataNews.Where((p) => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 9).OrderByDescending(o => o.Id).Take(DefaultPageSize).ToList());

                return View(lDataNewsHot);
            }
            catch (Exception)
            {
            }
            // This is reached only after an exception; the view gets a null model.
            return View();
        }

        public async Task<ActionResult> AjaxNewsList(int page)
        {
            // The page number goes straight to GetPaginatedHotNews, which runs on a thread-pool
            // thread.
            var lDataNews = await Task.Run(() => GetPaginatedHotNews(page));

            return PartialView("_AjaxNewsList", lDataNews);
        }
    }
}
