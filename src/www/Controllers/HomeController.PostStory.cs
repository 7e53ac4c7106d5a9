/*
 * Handles the POST of the story form. After the login check it rebuilds the story categories for
 * the view and applies the "timepostStory" cookie limit. It then checks the required fields and
 * the cover image type, and stores the story on a pool thread. The insert, the "News" cache update
 * and the saving of the cover file run inside a RequiresNew TransactionScope, which is completed
 * only after all three succeed. ValidateInput(false) lets the detail field carry markup, which is
 * HTML-encoded before storing, and ValidateAntiForgeryToken requires the form's anti-forgery
 * token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Microsoft.CSharp.RuntimeBinder;
using Core.Contract.DataContract;
using www.Core.Entity.Data;
using www.Models;
using HttpCookie = System.Web.HttpCookie;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        #region Post story
       [HttpPost]
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PostStory(FormCollection collection)
        {
            if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostStory; return RedirectToAction("Login", "Account"); }
            GetCulture();
            GetInfoBasic();

            List<SelectListItem> storyTypes;
            try
            {
                // This must match the list in the GET PostStory action, because the view is
                // redisplayed after every POST.
                storyTypes = new List<SelectListItem>
                {
                    new SelectListItem()
                    {
                       
                        Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryLove"),
                        Value = "11",
                        Selected = true,
                    },
                    new SelectListItem()
                    {
                        Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryShort"),
                        Value = "12"
                    },
                    new SelectListItem()
                    {
                        Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryComic"),
                        Value = "13"
                    },
                    new SelectListItem()
                    {
                        Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryVova"),
                        Value = "14"
                    },
                     new SelectListItem()
                    {
                        Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblStoryGhost"),
                        Value = "15"
                    }
                };  
                ViewBag.StoryType = storyTypes;
          
                //kiểm tra spam
                var reqCookies = Request.Cookies["timepostStory"];
                if (reqCookies != null)
                {
                    // A missing "times" counts as 0; more than 7 posts in the cookie's lifetime
                    // are refused.
                    if (Convert.ToInt32(reqCookies["times"] ?? "0") > 7)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                        return View();
                    }

                    // Same minute-of-day check as for photos. Example: last post at 600 (10:00),
                    // now 10:00: (600 - 600 + 1440) % 1440 = 0, which is refused; at 10:01 the
                    // result is 1 and the post proceeds.
                    if ((DateTime.Now.Hour*60 + DateTime.Now.Minute - Convert.ToInt32(reqCookies["hour"] ?? "0") + 1440) % 1440 < 1)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                        return View();
                    }
                }

                //lấy nội dung truyền từ form
                const string path = "Images/News/";
                var categoryId = collection["StoryType"];
                var name = collection["txtName"];
                var summary = collection["txtSummary"];
                var detail = collection["txtdetail"];
                // The cover image comes from the "fufile" input. A missing file or any empty text
                // field gives the lblRequire message.
                var file = Request.Files["fufile"];
                //kiem tra dinh dang
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(summary) ||
                    string.IsNullOrEmpty(detail) ||
                    file == null)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblRequire");
                    return View();
                }
                if (string.IsNullOrEmpty(file.FileName))
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                    return View();
                }
                // MimeMapping looks only at the extension of the name, so "cover.jpg" passes and
                // "cover.pdf" is refused.
                if (!MimeMapping.GetMimeMapping(file.FileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                    return View();
                }

                // call service
                await Task.Run(() =>
                {
                    name = name.Replace("'", "");
                    //chỉnh sửa tên File để không bị trùng
                    var extension = (new FileInfo(file.FileName)).Extension;
                    var newFileName = file.FileName.Substring(0,
                        file.FileName.IndexOf(extension, StringComparison.Ordinal));
                    var uniqueName = Convert.ToString(Session["UserId"]) + "_"
                                       + DateTime.Now.Year + "_"
                                       + DateTime.Now.Month + "_"
                                       + DateTime.Now.Day + "_"
                                       + DateTime.Now.Hour + "_"
                                       + DateTime.Now.Minute + "_" +
                                       DateTime.Now.Second + "_" +
                                       DateTime.Now.Ticks;
                    newFileName = file.FileName.Replace(newFileName, uniqueName);
                    //tạo đối tượng RelaxStory
                    var relaxStoryDataContract = new RelaxStoryDataContract
                    {
                        Active = (int)ActiveType.NoAction,
                        Name = name,
                        Tag =Utility.ConvertToUnSign(name).Replace("'","").Replace(".","").Replace(' ', '-'),
                        Decription = summary,
                        Priority = 1,
                        Keyword = name,
                        Languagecode = Convert.ToInt32(Session["LanguageCode"]),
                        Detail = HttpUtility.HtmlEncode(detail),
                        IsDefault = 0,
                        View = 0,
                        Image = path + newFileName,
                        Date = DateTime.Now,
                        CategoryId = Convert.ToInt32(categoryId),
                        Userid = Convert.ToInt32(Session["UserId"]),
                        Report = 0,
                        UserBrower = 0,
                        Like = 0,
                    };
                    // giao dịch
                    using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew,
                        new TransactionOptions {IsolationLevel = IsolationLevel.ReadCommitted}))
                    {
                        try
                        {
                            var id = _storyController.Add(new List<RelaxStoryDataContract>() {relaxStoryDataContract});
                            // Only a positive id updates the cache, saves the file and completes
                            // the scope. The file is saved before Complete, so an exception from
                            // SaveAs leaves the scope without Complete.
                            if (id > 0)
                            {
                                var stories = (List<RelaxStoryDataContract>) _cache["News"];
                                relaxStoryDataContract.Id = id;
                                if (stories == null) stories = _storyController.GetStoryDataContracts().ToList();
                                else stories.Add(relaxStoryDataContract);
                                _cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });

                                file.SaveAs(Server.MapPath("~/" + path + newFileName));
                                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");

                                // Complete follows the insert, the cache update and the file save;
                                // the cookie is written only after it.
                                scope.Complete();

                                //set cookies
                                var cookie = new HttpCookie("timepostStory")
                                {
                                    Values =
                                    {
                                        {"times", ((reqCookies != null ? Convert.ToInt32(reqCookies["times"]) : 0) + 1).ToString()},
                                        {"hour", (DateTime.Now.Hour*60 + DateTime.Now.Minute).ToString()}
                                    }
                                };
                                // As with photos, "times" grows by one and "hour" becomes the
                                // current minute of day.
                                Response.Cookies.Add(cookie);
                            }
                        }
                        catch (TransactionAbortedException tae)
                        {
                            // An aborted transaction shows its own message; any other exception
                            // leaves the task and reaches the outer catch through the await.
                            ViewBag.Message = tae.Message;
                            return;
                        }
                    }
                });
            }
            catch (Exception)
            {
                // Any other failure, before or inside the task, shows the lblDecription message.
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
            }
            // Every path after the login check returns the same form view, and outcomes reach it
            // only through ViewBag.Message.
            return View();
        }
       #endregion
    }
}
