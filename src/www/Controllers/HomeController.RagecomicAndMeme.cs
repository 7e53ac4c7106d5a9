/*
 * Serves the rage comic and meme pages. Both full-page actions send a visitor whose session lacks
 * a true "Success" flag to login, otherwise set culture and basic info and fill the shared "Meme"
 * cache entry with active items on a miss. They then render the first DefaultPageSize items of one
 * Type, highest Id first: Type 0 for comics, Type 1 for memes. ComicPartial and Loadcomic return
 * later pages of those two types through GetPaginatedRagcomic, both into the "ComicPartial" view.
 */
using Core.Contract.DataContract;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Runtime.Caching;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Xml.XPath;
using www.Models;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async System.Threading.Tasks.Task<ActionResult> Ragecomic(string cul)
        {
            try
            {
                // Convert.ToBoolean gives false for a null value, so a session with no "Success"
                // key counts as not logged in.
                if (!Convert.ToBoolean(Session["Success"]))
                {
                    // Ragecomic stores 6 here. ExternalLoginCallback compares Session["check"] as an int
                    // against checkStory to choose Ragecomic over Meme.
                    Session["check"] = (int)checkStory.PostRageComic;
                    return RedirectToAction("Login", "Account");
                }
                GetCulture(cul);
                GetInfoBasic();
                if (_cache["Meme"] == null)
                {
                    var query = await System.Threading.Tasks.Task.Run(() => _rageComicMemeController.GetRagcomicMemeDataContracts().Where(p => p.Active == 1));
                    // Nothing is cached when the store returns no active items, so each request
                    // queries it again until some exist.
                    if (query.Any())
                    {
                        // The expiry is absolute, not sliding: an entry set at 10:00 lapses at
                        // 13:00 the next day, however often it is read. Meme uses the same key, so
                        // one entry serves both pages.
                        CacheItemPolicy policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("Meme", query.ToList(), policy);
                    }
                }
                // The entry can be missing here after a miss with an empty result or an expiry
                // since the check above; the fallback gives the view an empty list instead of
                // null.
                List<RelaxRagcomicMemeDataContract> memes = (List<RelaxRagcomicMemeDataContract>)_cache["Meme"] ?? new List<RelaxRagcomicMemeDataContract>();
                var lData = await System.Threading.Tasks.Task.Run(() => {
                    // This is the first page only, as ComicPartial pages them: the highest Ids, newest first.
                    return memes.Where(p => p.Active == 1 && p.Type == 0).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();
                });
                return View(lData);
            }
            catch (Exception)
            { }
            // Any exception in the block above is swallowed and the view renders with no model.
            return View();
        }

        public async System.Threading.Tasks.Task<ActionResult> ComicPartial(int page)
        {
            List<RelaxRagcomicMemeDataContract> data = await System.Threading.Tasks.Task.Run(() =>
            {
                // Type 0 selects rage comics for the requested page.
                return GetPaginatedRagcomic(page, 0);
            });
            return PartialView("ComicPartial", data);
        }
        public async System.Threading.Tasks.Task<ActionResult> Loadcomic(int page)
        {
            List<RelaxRagcomicMemeDataContract> data = await System.Threading.Tasks.Task.Run(() =>
            {
                // Type 1 selects memes, yet the result goes to the same partial view as
                // ComicPartial.
                return GetPaginatedRagcomic(page, 1);
            });
            return PartialView("ComicPartial", data);
        }
        public async System.Threading.Tasks.Task<ActionResult> Meme(string cul)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"]))
                {
                    // Meme stores 7, so ExternalLoginCallback sends this visitor back to Meme.
                    Session["check"] = (int)checkStory.PostMeme;
                    return RedirectToAction("Login", "Account");
                }
                GetCulture(cul);
                GetInfoBasic();
                if (_cache["Meme"] == null)
                {
                    var query = await System.Threading.Tasks.Task.Run(() => _rageComicMemeController.GetRagcomicMemeDataContracts().Where(p => p.Active == 1));
                    if (query.Any())
                    {
                        CacheItemPolicy policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("Meme", query.ToList(), policy);
                    }
                }
                List<RelaxRagcomicMemeDataContract> memes = (List<RelaxRagcomicMemeDataContract>)_cache["Meme"] ?? new List<RelaxRagcomicMemeDataContract>();
                var lData = await System.Threading.Tasks.Task.Run(() => {
                    // This is the first page of Type 1 items only, the same cut Ragecomic makes
                    // for Type 0.
                    return memes.Where(p => p.Active == 1 && p.Type == 1).OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList();
                });
                return View(lData);
            }
            catch (Exception)
            { }
            return View();
        }
    }
}
