#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using www.Core.Contract;
using www.Core.Contract.DataContract;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using www.Models;
using System.IO;
using System.Net.Mail;
using Core.Contract.DataContract;
using System.Data.Entity;
using System.Runtime.Caching;
#endregion

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Fills the menu, advert and video lists in ViewBag for the layout, reading each from the
        /// shared memory cache first. A fetched list is cached only when it has items, so an empty
        /// result is fetched again on the next call. The "Video" key is also read and written by
        /// Index, so both see the same list.
        /// </summary>
        private void GetInfoBasic()
        {
            var menus = (List<RelaxMenuDataContract>)_cache["Menu"];
            var adverts = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
            var videos = (List<RelaxVideoDataContract>)_cache["Video"];

            if (menus == null)
            {
                // The menu cache holds every menu (the admin pages share the "Menu" key); the site's
                // menus are those of type 1 in the session language, newest Id first.
                menus = _menuController.GetMenuDataContracts().ToList();
                if (menus.Count() > 0)
                {
                    // The entry is dropped 27 hours after it was set, whether or not it is read in
                    // the meantime.
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Menu", menus, policy);
                }
            }
            // Filtering a cached list with Where builds a new list, so the cached entry itself is
            // not narrowed.
            ViewBag.RelaxMenuDataContracts = menus.Where(p => p.Active == 1 && p.Type == (int)typeMenu.TopMenu && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(p => p.Id).ToList();

            if (adverts == null)
            {
                adverts = _advertiseController.GetAdvertiseDataContracts().ToList();
                if (adverts.Count() > 0)
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Advertise", adverts, policy);
                }
            }
            ViewBag.RelaxAdvertiseDataContracts = adverts.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).ToList();

            if (videos == null)
            {
                videos = _videoController.GetVideoDataContracts().ToList();
                if (videos.Count() > 0)
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Video", videos, policy);
                }
            }
            // Skip(0) has no effect. The view gets the six active videos with the highest Id.
            ViewBag.RelaxVideoDataContracts = videos.Where(p => p.Active == 1).OrderByDescending(o => o.Id).Skip(0).Take(6).ToList();
        }
        #region Method

        public async Task<JsonResult> BackToIndex(int pageIndex)
        {
            IEnumerable<RelaxPhotoDataContract> photoDataContracts = new List<RelaxPhotoDataContract>();
            IEnumerable<RelaxVideoDataContract> videoDataContracts = new List<RelaxVideoDataContract>();
            IEnumerable<RelaxMenuDataContract> menuDataContracts = new List<RelaxMenuDataContract>();
            IEnumerable<RelaxAdvertiseDataContract> advertiseDataContracts = new List<RelaxAdvertiseDataContract>();

            // Paging is done in memory after the full story list is fetched.
            // IndexOfPage(pageIndex) supplies the skip count; page 1 holds the newest stories.
            var stories = _defaultClient.GetDefaultDataContracts(ref photoDataContracts, ref videoDataContracts, ref menuDataContracts, ref advertiseDataContracts)
                    .Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 11 || p.CategoryId == 13))
                    .OrderByDescending(o => o.Id).Skip(IndexOfPage(pageIndex)).Take(DefaultPageSize).ToList();

            var fetching = new
            {
                _dataContracts = stories
            };
            return Json(fetching, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Items to skip before page pageIndex (pages count from 1, as in the GetPaginated readers).
        /// </summary>
        private static int IndexOfPage(int pageIndex)
        {
            return pageIndex <= 1 ? 0 : (pageIndex - 1) * DefaultPageSize;
        }

        /// <summary>
        /// Stores the feedback as an enquiry, as the Contact form does (the admin Contact page lists
        /// it), and mails it through Web.config's mail settings.
        /// </summary>
        public async Task<JsonResult> FeedbackForm(string FullName, string Email, int CategoryId, int TypeFeedback, string Content)
        {
            const string mailSender = "reply@mail.example";
            string mailReceiver = "hello@mail.example";
            const string title = "Relax - feedback";

            var feedback = new RelaxContactDataContract
            {
                Name = FullName,
                Email = Email,
                Title = title,
                Detail = HttpUtility.HtmlEncode(Content),
                Date = DateTime.Now,
                Type = 2,
                Active = 0,
                IsAnswer = 0
            };
            var flag = await Task.Run(() => _contactController.Add(feedback));
            var contacts = (List<RelaxContactDataContract>)_cache["Contact"];
            feedback.Id = flag;
            if (flag > 0 && contacts != null) contacts.Add(feedback);

            // Send Email
            String path = Server.MapPath("~/Scripts/Templates/feedback.html");
            var templateText = System.IO.File.ReadAllText(path);
            // The template uses {0}, {1} and {2} for name, email and content.
            var textFinal = string.Format(templateText, HttpUtility.HtmlEncode(FullName), HttpUtility.HtmlEncode(Email), HttpUtility.HtmlEncode(Content));
            new Utility().SendMail(mailSender, null, mailReceiver, textFinal, TypeFeedback == 1 ? "[Góp ý] Nội dung feedback từ hệ thống Relax" : "[Quảng cáo] Vấn đề quảng cáo trên Relax");

            return Json(new { success = "1", flag = flag }, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
