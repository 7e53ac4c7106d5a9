using System;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Core.Contract.DataContract;

using www.Core.Contract.DataContract;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Runtime.Caching;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Shows one story; when id is zero or negative the request goes back to the home index in
        /// the session culture.
        /// </summary>
        public async Task<ActionResult> NewsDetail(string cul, long catId, long id)
        {
            try
            {
                if (id > 0)
                {
                    GetCulture(cul);
                    GetInfoBasic();
                    var allNew = (List<RelaxStoryDataContract>)this._cache["News"];
                    if (allNew == null)
                    {
                        allNew = await Task.Run(() => GetService<IRelaxStoriesService>().GetAllRelaxStories(cul));
                        if (allNew.Any())
                        {
                            // The shared list lives 27 hours; an empty result is not cached, so
                            // the service is asked again on the next visit.
                            CacheItemPolicy cachePolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                            this._cache.Set("News", allNew, cachePolicy);
                        }
                    }
                    // Other stories exclude the one shown, newest ids first, capped at
                    // DefaultPageSize.
                    ViewBag.RelaxNewsDataContracts = allNew.Where(p => p.Id != id).OrderByDescending(p => p.Id).Distinct().Skip(0).Take(DefaultPageSize).ToList();
                    var firsordefault = allNew.FirstOrDefault(p => p.Id == id);
                    if (firsordefault != null)
                    {
                        // The view count changes on the cached object itself, so later requests
                        // see it until the entry expires.
                        await Task.Run(() => { firsordefault.View += 1; });
                        this._cache["News"] = allNew;
                        ViewBag.url = "http://news-portal.example/Home/NewsDetail/" + cul + "/" + firsordefault.CategoryId + "/" + firsordefault.Id + "/" + firsordefault.Tag;
                        ViewBag.Image = "http://news-portal.example/" + firsordefault.Image;
                        ViewBag.Title = firsordefault.Name;
                        ViewBag.Decription = firsordefault.Decription;
                        ViewBag.Keyword = firsordefault.Keyword;
                    }
                    else ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitleNews");
                    // The model comes from a separate lookup by category and id, not from the
                    // cached list.
                    return View(await Task.Run(() => GetService<IRelaxStoriesService>().GetRelaxStoriesById(catId, cul, id)));
                }
                return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
            }
            catch (Exception) { }
            return View();
        }
    }
}
