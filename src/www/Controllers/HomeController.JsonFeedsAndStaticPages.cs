/*
 * Serves paged content feeds as JSON and renders static pages. Each feed action runs a synchronous
 * paging helper on a thread-pool thread with Task.Run, awaits it, and wraps the result in an
 * anonymous object with a single content property, serialised as UTF-8 JSON. The story and
 * angle-said feeds share two helpers that take a category id, so those actions differ only in the
 * number they pass. The static page actions set the culture and shared page data, ignore any error
 * from doing so, and render the view named after the action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Net.Mail;
// ReSharper disable InconsistentNaming
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Returns one page of photos for the photo feed as { content: ... }. The page size is 20,
        /// the category is 7. page is passed on unchanged, so
        /// GetPaginatedPhotoSexy decides how pages are numbered and what happens on zero or negative
        /// values. AllowGet is required because MVC otherwise refuses to serialise JSON for a GET
        /// request. Exceptions are not caught here and reach the framework's error handling.
        /// </summary>
        public async Task<ActionResult> GetPhotoSexyDataContract(int page)
        {
            // The paging query runs on a pool thread while the request awaits it; any exception it
            // throws is rethrown at the await.
            var items = await Task.Run(() => GetPaginatedPhotoSexy(page));
            // The content type and encoding are set explicitly, and clients always read the list
            // under "content", even when it is empty.
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetNewsDataContract(int page)
        {
            // Returns one page of 20 news items from categories 9 and 10 in the same { content: ... }
            // shape as the other feeds.
            var items = await Task.Run(() => GetPaginatedNews(page));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetHotNewsDataContract(int page)
        {
            // GetPaginatedHotNews takes only the page, so which items count as hot is decided
            // inside that helper, not here.
            var items = await Task.Run(() => GetPaginatedHotNews(page));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetTechnologyNewsDataContract(int page)
        {
            // Returns one page of 20 items from category 10.
            var items = await Task.Run(() => GetPaginatedTechnologyNews(page));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetVideooDataContract(int page)
        {
            // Returns one page of 20 videos from category 8.
            var items = await Task.Run(() => GetPaginatedVideo(page));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Returns one page of 20 items from category 13.
        /// </summary>
        public async Task<ActionResult> GetStoryComicDataContract(int page)
        {
            // The story feeds differ only in this category id: Comic passes 13, Love 11, Short 12,
            // Vova 14 and Ghost 15.
            var items = await Task.Run(() => GetPaginatedStory(page, 13));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetStoryLoveDataContract(int page)
        {
            // Category 11; otherwise the same as the other story feeds.
            var items = await Task.Run(() => GetPaginatedStory(page, 11));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }


        public async Task<ActionResult> GetStoryShortDataContract(int page)
        {
            // Category 12; otherwise the same as the other story feeds.
            var items = await Task.Run(() => GetPaginatedStory(page, 12));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetStoryVovaDataContract(int page)
        {
            // Category 14; otherwise the same as the other story feeds.
            var items = await Task.Run(() => GetPaginatedStory(page, 14));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetStoryGhostDataContract(int page)
        {
            // Category 15; otherwise the same as the other story feeds.
            var items = await Task.Run(() => GetPaginatedStory(page, 15));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetAngleSaidLoveDataContract(int page)
        {
            // The angle-said feeds pass 16 to 19, the same strings PostAngleSaid offers as option
            // values in its AngleSaidType list.
            var items = await Task.Run(() => GetPaginatedAngleSaid(page, 16));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetAngleSaidFamilyDataContract(int page)
        {
            // Category 17; otherwise the same as the other angle-said feeds.
            var items = await Task.Run(() => GetPaginatedAngleSaid(page, 17));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetAngleSaidWorkplaceDataContract(int page)
        {
            // Category 18; otherwise the same as the other angle-said feeds.
            var items = await Task.Run(() => GetPaginatedAngleSaid(page, 18));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> GetAngleSaidPregnancyDataContract(int page)
        {
            // Category 19; otherwise the same as the other angle-said feeds.
            var items = await Task.Run(() => GetPaginatedAngleSaid(page, 19));
            return Json(
               new
               {
                   content = items,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Static page. Any exception from GetCulture or GetInfoBasic is caught and the view is
        /// rendered anyway. Policy, FAQ, Rules and Post follow the same pattern.
        /// </summary>
        public ActionResult Introduce(string cul = null)
        {
            // Both calls share one try, so if GetCulture throws, GetInfoBasic never runs and the
            // view renders with whatever state was set before the failure.
            try
            {
                // cul is passed as received and may be null; GetCulture decides what a missing
                // culture means.
                GetCulture(cul);
                GetInfoBasic();


            }

            catch (Exception ex)
            {

            }
            // View() resolves the view by the action name, here Introduce.
            return View();
        }
        public ActionResult Policy(string cul = null)
        {
            try
            {
                // Same order as Introduce: culture first, then the shared page data.
                GetCulture(cul);
                GetInfoBasic();

            }

            catch (Exception ex)
            {

            }
            // Renders the Policy view even if the setup above failed.
            return View();
        }
        public ActionResult FAQ(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

            }

            catch (Exception ex)
            {

            }
            // Renders the FAQ view even if the setup above failed.
            return View();
        }
        public ActionResult Rules(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

            }

            catch (Exception ex)
            {

            }
            // Renders the Rules view even if the setup above failed.
            return View();
        }
        public ActionResult Post(string cul = null)
        {
            try
            {
                // Same order as the other static pages; the caught exception variable goes unused
                // here too.
                GetCulture(cul);
                GetInfoBasic();


            }

            catch (Exception objEx)
            {

            }
            // View() returns the GET view named Post; the form posts go to PostAngleSaid and
            // PostNews.
            return View();
        }
    }
}
