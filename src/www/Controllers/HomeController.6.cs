using Core.Contract.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.Mvc;
using www.Core.Contract.DataContract;
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Builds the home page from cached or freshly loaded stories and photos, fills the page
        /// metadata from localized resources, and falls back to an empty view on any exception.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> Index()
        {
            try
            {
                //get data
                IQueryable<RelaxStoryDataContract> lData;
                List<RelaxPhotoDataContract> photoDataContracts = null;
                List<RelaxVideoDataContract> videoDataContracts = null;
                List<RelaxMenuDataContract> menuDataContracts = null;
                List<RelaxAdvertiseDataContract> advertiseDataContracts = null;
                //get culture info from Session
                GetCulture(cul);
                List<RelaxPhotoDataContract> lPhotoDataContract = new List<RelaxPhotoDataContract>();
                var policy = new CacheItemPolicy();
                // Absolute expiry is counted from now, so an item cached at 10:00 expires at 13:00
                // the next day whether or not it is read in between.
                policy.AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27);
                // This branch runs only when "News" is missing and all four other keys are
                // present; every other combination goes to the else branch.
                if (_cache["News"] == null && _cache["Photo"] != null && _cache["Video"] != null && _cache["Menu"] != null && _cache["Advertise"] != null)
                {
                    lData = await System.Threading.Tasks.Task.Run(() => GetDataFromDBRelax(1, DefaultPageSize, cul));
                ViewBag.RelaxStoryDataContracts = await System.Threading.Tasks.Task.Run(() => GetRelaxCacheSmallConstructionRecordContracts(lData, cul));
                    // The query is turned into a List before caching because the else branch casts
                    // the cached "News" value to List.
                    _cache.Set("News", lData.ToList(), policy);
                    if (videoDataContracts == null) videoDataContracts = new List<RelaxVideoDataContract>();
                    ViewBag.RelaxVideoDataContracts = videoDataContracts.Where(t => t.IsDisplay == true).OrderByDescending(t => t.ID).Skip(0).Take(6).ToList();
                    _cache.Set("Video", videoDataContracts, policy);
                    if (menuDataContracts == null) menuDataContracts = new List<RelaxMenuDataContract>();
                    ViewBag.RelaxMenuDataContracts = menuDataContracts.Where(t => t.IsDisplay == 1).ToList();
                    _cache.Set("Menu", menuDataContracts, policy);
                    if (advertiseDataContracts == null) advertiseDataContracts = new List<RelaxAdvertiseDataContract>();
                    ViewBag.RelaxAdvertiseDataContracts = advertiseDataContracts.Where(t => t.IsDisplay == true).ToList();
                    _cache.Set("Advertise", advertiseDataContracts, policy);
                    if (photoDataContracts == null) photoDataContracts = new List<RelaxPhotoDataContract>();
                    lPhotoDataContract = photoDataContracts.Where(t => t.IsDisplay == true).OrderByDescending(t => t.ID).Skip(0).Take(30).ToList();
                    _cache.Set("Photo", photoDataContracts, policy);
                }
                else
                {
                    // get data from cache
                    GetInfoBasic();
                    // These casts assume the cached values were stored as Lists; any other type
                    // stored under these keys throws and ends in the empty view.
                    var m_lsItem = (List<RelaxStoryDataContract>)(_cache["News"]);
                    var m_lRelaxPhotoDataContracts = (List<RelaxPhotoDataContract>)(_cache["Photo"]);

                    if (m_lsItem == null)
                    {
                        // ToList runs inside Task.Run so the query is enumerated on the worker
                        // thread rather than later on the request.
                        var data = await System.Threading.Tasks.Task.Run(() => GetDataFromDBRelax(1, DefaultPageSize, cul).ToList());
                        List<RelaxStoryDataContract> lst = data;
                        m_lsItem = lst;
                        // Empty results are not cached, so the next request queries again instead
                        // of serving an empty list for 27 hours.
                        if (m_lsItem.Any())
                        {
                            _cache.Set("News", m_lsItem, policy);
                        }
                    }
                    // Only visible stories are shown, newest ID first, capped at DefaultPageSize.
                    ViewBag.RelaxStoryDataContracts = m_lsItem.Where(t => t.IsDisplay == true).OrderByDescending(t => t.ID).Skip(0).Take(DefaultPageSize).ToList();

                    if (m_lRelaxPhotoDataContracts == null)
                    {
                        var lRelaxPhotoDataContracts = await System.Threading.Tasks.Task.Run(() => GetRelaxPhotoSmallConstructionRecordContracts(cul));
                        m_lRelaxPhotoDataContracts = lRelaxPhotoDataContracts;
                        // As with stories, an empty photo list is left uncached so it is fetched
                        // again on the next request.
                        if (m_lRelaxPhotoDataContracts.Any())
                        {
                            _cache.Set("Photo", m_lRelaxPhotoDataContracts, policy);
                        }
                    }
                    // Keeps the 30 newest visible photos.
                    lPhotoDataContract = m_lRelaxPhotoDataContracts.Where(t => t.IsDisplay == true).OrderByDescending(t => t.ID).Skip(0).Take(30).ToList();
                }
                // set URL for canonical tag
                ViewBag.url = "http://portal.example/";

                // get info basic

                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitle");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordDefault");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionDefault");
                // get photo
                var result = await System.Threading.Tasks.Task.Run(() => GetPhotoRelaxSmallDataContract(cul));
                return View(result);
            }
            catch (Exception)
            {

            }
            // Reached only after an exception, and renders the view with no model.
            return View();
        }

      

    }
}
