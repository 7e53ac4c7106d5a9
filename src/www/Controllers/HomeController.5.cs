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
        /// Fills the menu, advert and video lists in ViewBag, reading each from the shared memory
        /// cache first. A fetched list is cached only when it has items, so an empty result is
        /// fetched again on the next call. The "Video" key is also read and written by Index, so
        /// both see the same list.
        /// </summary>
        private async void LoadMenuAdvertiseVideo()
        {
            var _menuFetching = (List<RelaxMenuDataContract>)_cache["Menu"];
            var _advertiseFetching = (List<RelaxAdvertiseDataContract>)_cache["Advertise"];
            var _videoFetching = (List<RelaxVideoDataContract>)_cache["Video"];

            if (_menuFetching == null)
            {
                // The menu cache holds only rows with Active == 1 and Menu == 1, newest Id first.
                // The Paticular filter runs after caching, so the cached list keeps every
                // Paticular value.
                _menuFetching = await Task.Run(() =>
                    (from a in _defaultClient.GetMenuDataContract()
                     where a.Active == 1 && a.Menu == 1
                     orderby a.Id descending
                     select a).ToList());
                if (_menuFetching.Count() > 0)
                {
                    // This is an absolute expiry despite the variable name. The entry is dropped
                    // 27 hours after it was set, whether or not it is read in the meantime.
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Menu", _menuFetching, slidingOptions);
                }
            }
            // Filtering a cached list with Where builds a new list, so the cached entry itself is
            // not narrowed.
            ViewBag.RelaxMenuDataContracts = _menuFetching.Where(p => p.Paticular == 0).ToList();

            if (_advertiseFetching == null)
            {
                _advertiseFetching = await Task.Run(() => _defaultClient.GetAdvertiseDataContracts());
                if (_advertiseFetching.Count() > 0)
                {
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Advertise", _advertiseFetching, slidingOptions);
                }
            }
            ViewBag.RelaxAdvertiseDataContracts = _advertiseFetching.Where(p => p.Position == 1).ToList();

            if (_videoFetching == null)
            {
                _videoFetching = await Task.Run(() => _defaultClient.GetVideoDataContracts());
                if (_videoFetching.Count() > 0)
                {
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Video", _videoFetching, slidingOptions);
                }
            }
            // Skip(0) has no effect. The view gets the six active videos with the highest Id.
            ViewBag.RelaxVideoDataContracts = _videoFetching.Where(p => p.Active == 1).OrderByDescending(o => o.Id).Skip(0).Take(6).ToList();
        }
        #region Method

        public async Task<ActionResult> Index(string cul)
        {
            IEnumerable<RelaxPhotoDataContract> photoDataContracts = new List<RelaxPhotoDataContract>();
            IEnumerable<RelaxVideoDataContract> videoDataContracts = new List<RelaxVideoDataContract>();
            IEnumerable<RelaxMenuDataContract> menuDataContracts = new List<RelaxMenuDataContract>();
            IEnumerable<RelaxAdvertiseDataContract> advertiseDataContracts = new List<RelaxAdvertiseDataContract>();

            var lPhotoDataContract = (List<RelaxPhotoDataContract>)_cache["Photo"];

            // The four ref lists are passed only to satisfy the call signature. This method never
            // reads them afterwards. The story list is fetched on every request and is not cached.
            var lData = await Task.Run(() => _defaultClient.GetDefaultDataContracts(ref photoDataContracts, ref videoDataContracts, ref menuDataContracts, ref advertiseDataContracts));

            // Convert.ToInt32 turns a missing session value into 0. Only active stories in
            // category 11 or 13 for the session language are kept, and this is the first page
            // only.
            var _dataFetching = await Task.Run(() => lData
                    .Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 11 || p.CategoryId == 13))
                    .OrderByDescending(o => o.Id).Skip(0).Take(DefaultPageSize).ToList());

            var isprinting = CheckPermission(3);
            if (isprinting)
            {
                // Set runs even when the list came from the cache. Each permitted request
                // therefore moves the photo entry's expiry to 27 hours from now.
                var _photoFetching = lPhotoDataContract ?? await Task.Run(_defaultClient.GetPhotoDataContracts);
                if (_photoFetching.Count() > 0)
                {
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Photo", _photoFetching, slidingOptions);
                }
                ViewBag._photoDataContract = _photoFetching.Where(p => p.Active == 1).OrderByDescending(o => o.Id).Skip(0).Take(4).ToList();
            }
            else
            {
                ViewBag._photoDataContract = new List<RelaxPhotoDataContract>();
            }

            var isCmadd = CheckPermission(2);
            if (isCmadd)
            {
                var _comicFetching = (List<RelaxRagcomicMemeDataContract>)_cache["Meme"] ?? await Task.Run(_defaultClient.GetRagcomicMemeDataContracts);
                if (_comicFetching.Count() > 0)
                {
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Meme", _comicFetching, slidingOptions);
                }

                int index = 0;
                // This calls ToString on the session value, so Session["LanguageCode"] must be set
                // here. Language code 2 selects meme type 3, and every other language selects type
                // 0.
                if (Session["LanguageCode"].ToString() == "2") index = 3;
                ViewBag._memeDataContract = _comicFetching.Where(p => p.Active == 1 && p.Type == index).OrderByDescending(o => o.Id).Skip(0).Take(4).ToList();
            }
            else
            {
                ViewBag._memeDataContract = new List<RelaxRagcomicMemeDataContract>();
            }

            var isAd = CheckPermission(1);
            if (isAd)
            {
                var _videoFetching = (List<RelaxVideoDataContract>)_cache["Video"] ?? await Task.Run(_defaultClient.GetVideoDataContracts);
                if (_videoFetching.Count() > 0)
                {
                    var slidingOptions = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };

                    _cache.Set("Video", _videoFetching, slidingOptions);
                }
                // Videos are split by Relax value 1 and 2 into two lists. Each list holds the nine
                // newest by CreatedDate rather than by Id.
                ViewBag._videoDataContract = _videoFetching.Where(p => p.Active == 1 && p.Relax == 1).OrderByDescending(o => o.CreatedDate).Skip(0).Take(9).ToList();
                ViewBag._videoDataContractOwner = _videoFetching.Where(p => p.Active == 1 && p.Relax == 2).OrderByDescending(o => o.CreatedDate).Skip(0).Take(9).ToList();
            }
            else
            {
                ViewBag._videoDataContract = new List<RelaxVideoDataContract>();
                ViewBag._videoDataContractOwner = new List<RelaxVideoDataContract>();
            }

            return View(_dataFetching);
        }

        public async Task<JsonResult> BackToIndex(int pageIndex)
        {
            IEnumerable<RelaxPhotoDataContract> photoDataContracts = new List<RelaxPhotoDataContract>();
            IEnumerable<RelaxVideoDataContract> videoDataContracts = new List<RelaxVideoDataContract>();
            IEnumerable<RelaxMenuDataContract> menuDataContracts = new List<RelaxMenuDataContract>();
            IEnumerable<RelaxAdvertiseDataContract> advertiseDataContracts = new List<RelaxAdvertiseDataContract>();

            // Paging is done in memory after the full story list is fetched.
            // IndexOfPage(pageIndex) supplies the skip count, and the filter matches Index so the
            // pages line up with the first page.
            var _dataFetching = _defaultClient.GetDefaultDataContracts(ref photoDataContracts, ref videoDataContracts, ref menuDataContracts, ref advertiseDataContracts)
                    .Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 11 || p.CategoryId == 13))
                    .OrderByDescending(o => o.Id).Skip(IndexOfPage(pageIndex)).Take(DefaultPageSize).ToList();

            var fetching = new
            {
                _dataContracts = _dataFetching
            };
            return Json(fetching, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Stores the feedback first and mails it afterwards. If reading the template or sending
        /// the mail throws, the stored record remains and no JSON is returned.
        /// </summary>
        public async Task<JsonResult> FeedbackForm(string FullName, string Email, int CategoryId, int TypeFeedback, string Content)
        {
            const string mailSender = "reply@mail.example";
            string mailReceiver = "hello@mail.example";
            const string sSmtpClient = "mail.example";
            const string sDisplay = "Solsalia - feedback";

            // Every TypeFeedback value other than 2 is stored as Suggestions.
            var iTypeFeedback = RelaxFeedbackTypeDataContractType.Suggestions;
            if (TypeFeedback == 2)
            {
                iTypeFeedback = RelaxFeedbackTypeDataContractType.Advert;
            }

            var feedbackDataContracts = new RelaxFeedbackDataContract
                                            {
                                                Active = true,
                                                AddedBy = HttpContext.User.Identity.Name,
                                                Content = Content,
                                                CreatedDate = DateTime.Now,
                                                Deleted = 0,
                                                De = 1,
                                                Email = Email,
                                                FullName = FullName
                                            };
            // Send keeps the reader's address, while the mail itself always goes from mailSender
            // to mailReceiver.
            feedbackDataContracts.Send = feedbackDataContracts.Email;
            feedbackDataContracts.Receiver = mailReceiver;
            // Sender is set to 1 only for these three user names. For everyone else it keeps its
            // default value.
            if (HttpContext.User.Identity.Name == "editor1" || HttpContext.User.Identity.Name == "editor2" || HttpContext.User.Identity.Name == "editor3")
            {
                feedbackDataContracts.Sender = 1;
            }
            feedbackDataContracts.Title = sDisplay;
            feedbackDataContracts.ReApply = 0;
            feedbackDataContracts.Type = iTypeFeedback;
            feedbackDataContracts.Viewed = 0;

            // The insert result is passed back to the client as flag. The mail is sent whatever
            // that result is.
            var flag = await Task.Run(() => _defaultClient.InsertFeedbackDataContracts(feedbackDataContracts));

            // Send Email
            String path = Server.MapPath("~/Scripts/Templates/feedback.html");
            var templateText = System.IO.File.ReadAllText(path);
            // The template must use {0}, {1} and {2} for name, email and content. Any other
            // literal brace in the file must be doubled, or string.Format throws a
            // FormatException. Each value is HTML-encoded because the body is sent as HTML.
            var textFinal = string.Format(templateText, HttpUtility.HtmlEncode(FullName), HttpUtility.HtmlEncode(Email), HttpUtility.HtmlEncode(Content));

            MailMessage mailMsg = new MailMessage();
            // These flags request delivery status notifications for success, delay and failure.
            // They take effect only if the SMTP server supports them.
            mailMsg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.Delay | DeliveryNotificationOptions.OnFailure;

            mailMsg.IsBodyHtml = true;
            mailMsg.From = new MailAddress(mailSender, sDisplay, System.Text.Encoding.UTF8);
            mailMsg.To.Add(mailReceiver);

            // Only TypeFeedback 1 gets the first subject. Every other value, including ones stored
            // as Suggestions, gets the second subject.
            mailMsg.Subject = TypeFeedback == 1 ? "[Góp ý] Nội dung feedback từ hệ thống SolsaLia" : "[Quảng cáo] Vấn đề quảng cáo trên SolsaLia";
            mailMsg.Body = textFinal;
            const bool useDefaultCredential = true;
            // Port 25 is set explicitly on the client, and the credentials are assigned on the
            // following line.
            var smtp = new SmtpClient { UseDefaultCredentials = useDefaultCredential, Host = sSmtpClient, Port = 25 };
            smtp.Credentials = new System.Net.NetworkCredential("hello@mail.example", "<SMTP_PASSWORD>");
            smtp.Send(mailMsg);

            return Json(new { success = "1", flag = flag }, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
