/*
 * Handles the POST side of the photo and video forms. Both actions require Session["Success"] and
 * limit posting through a cookie ("timepost" or "timepostVideo"). The cookie counts successful
 * posts and stores the minute of day of the last one. The saving runs in a delegate passed to
 * Task.Run; a saved item is stored with ActiveType.NoAction, gets its new id written back, and is
 * added to the shared cached list ("Photo" or "Video"), or the list is reloaded when the cache is
 * empty. The cookie is rewritten after that, outcomes go to ViewBag.Message, and the same view is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using www.Core.Contract;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using www.Models;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        #region Post Image

        [HttpPost]
        public async Task<ActionResult> PostImage(FormCollection collection)
        {
            try
            {
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.Post; return RedirectToAction("Login", "Account"); }
                // GetCulture gets null here. The type list is built again because every path below
                // returns the form view, which needs it.
                GetCulture(null);
                GetInfoBasic();
                var listType = new List<SelectListItem>();
                listType.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageComic"), Value = "6", Selected = true });
                listType.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageSexy"), Value = "7" });
                ViewBag.Typeimage = listType;

                // The cookie is written without an expiry, so its count lasts for the browser
                // session.
                var reqCookies = Request.Cookies["timepost"];
                if (reqCookies != null)
                {
                    int postCount = Convert.ToInt32(reqCookies["times"]);
                    // "hour" holds hour*60+minute of the last post, and adding 1440 before the
                    // modulo handles midnight. Example: last post at 23:59 (1439), now 00:00 (0):
                    // (0 - 1439 + 1440) % 1440 = 1, which is allowed; a second post in the same
                    // minute gives 0 and is refused.
                    double minutesSinceLastPost = (((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440;
                    // A visitor whose cookie already counts more than 7 posts is refused.
                    if (postCount > 7)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                        return View();
                    }
                    if (minutesSinceLastPost < 1)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                        return View();
                    }
                }
                var files = Request.Files;
                if (files == null)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                    return View();
                }
                string title = collection["txtName"];
                // Each early return inside savePost leaves only ViewBag.Message set and stores
                // nothing.
                Action savePost = () =>
                {
                    if (string.IsNullOrEmpty(title))
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblTitle");
                        return;
                    }
                    // Single quotes are removed before the title is used as name, tag and img alt
                    // text.
                    title = title.Replace("'", "");
                    var detail = string.Empty;
                    var url = "Images/ImgComic/";
                    var image = string.Empty;
                    // One file becomes the post's Image. Several files are instead embedded as img
                    // tags in Detail, and Image stays empty. With no files neither branch runs,
                    // and the photo is stored with an empty Image and Detail.
                    if (files.Count == 1)
                    {
                        var file = files[0];
                        if (file != null)
                        {
                            var fileSize = file.ContentLength;
                            // A single file may be at most 5242880 bytes; the multi-file branch
                            // applies the same limit to the sum of all sizes.
                            if (fileSize > 5242880)
                            {
                                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblImagelengh");
                                return;
                            }
                            // GetImageExtension returns null unless the extension maps to an image
                            // MIME type, and null refuses the post.
                            var extensionName = GetImageExtension(file.FileName);
                            if (extensionName == null)
                            {
                                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                                return;
                            }
                            // The stored name is the user id, the date and time parts and the tick
                            // count. Two uploads in the same second therefore still differ, and
                            // the uploaded name contributes only its extension.
                            var fileStamp = Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                            var fileName = fileStamp + extensionName;
                            image = url + fileName;
                            file.SaveAs(Server.MapPath("~/" + image));
                        }
                        else
                        {
                            ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                            return;
                        }

                    }
                    else if (files.Count > 1)
                    {
                        // This first pass checks every extension and sums the sizes before any
                        // file is saved, so a rejected set writes nothing to disk.
                        double totalLength = 0;
                        for (var i = 0; i < files.Count; i++)
                        {
                            var file = files[i];
                            if (file != null)
                            {
                                if (GetImageExtension(file.FileName) == null)
                                {
                                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                                    return;
                                }
                                totalLength = totalLength + file.ContentLength;
                            }
                        }
                        if (totalLength > 5242880)
                        {
                            ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblImagelengh");
                            return;
                        }
                        for (var i = 0; i < files.Count; i++)
                        {
                            var file = files[i];
                            if (file != null)
                            {
                                var extensionName = GetImageExtension(file.FileName);
                                var fileStamp = Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                                // The loop index is appended so files saved within the same tick
                                // still get distinct names.
                                var fileName = fileStamp + "_" + i + extensionName;
                                file.SaveAs(Server.MapPath("~/" + url + fileName));
                                // Each file adds an img tag with a site-rooted src; Detail is
                                // HTML-encoded as a whole when the contract is built below.
                                detail += "<img src='/" + url + fileName + "' alt='" + title + "' /> <br />";
                            }
                        }
                    }
                    // Tag is the unsigned title with quotes and dots removed and spaces turned
                    // into hyphens. For example, "My pic. 2" gives "My-pic-2" when ConvertToUnSign
                    // leaves plain ASCII as it is. CategoryId comes from the Typeimage drop-down,
                    // and all counters start at zero.
                    var photo = new RelaxPhotoDataContract()
                    {
                        Active = (int)ActiveType.NoAction,
                        Name = title,
                        Tag = Utility.ConvertToUnSign(title).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                        Priority = 1,
                        Languagecode = Convert.ToInt32(Session["LanguageCode"]),
                        Detail = HttpUtility.HtmlEncode(detail),
                        Image = image,
                        IsDefault = 0,
                        View = 0,
                        Date = DateTime.Now,
                        CategoryId = Convert.ToInt32(collection["Typeimage"]),
                        Userid = Convert.ToInt32(Session["UserId"]),
                        Report = 0,
                        UserBrower = 0,
                        Like = 0
                    };
                    // Add returns the new id, and only a positive id updates the cache and the
                    // cookie.
                    var idPhoto = _photoController.Add(new List<RelaxPhotoDataContract>() { photo });
                    if (idPhoto > 0)
                    {
                        var photos = (List<RelaxPhotoDataContract>)_cache["Photo"];
                        photo.Id = idPhoto;
                        // A reload from the store already contains the new photo; otherwise it is
                        // appended to the cached list in place, and Set renews the 27-hour expiry.
                        if (photos == null) photos = _photoController.GetPhotoDataContracts().ToList();
                        else photos.Add(photo);
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                        _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        var savedCookie = new HttpCookie("timepost");
                        // "times" becomes the previous count plus one (1 when there was no
                        // cookie), and "hour" is reset to the current minute of day.
                        savedCookie["times"] = ((Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"])) + 1).ToString();
                        savedCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                        Response.Cookies.Add(savedCookie);
                    }
                };
                await Task.Run(savePost);

            }
            catch (Exception)
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
            }
            return View();
        }

        private static string GetImageExtension(string fileName)
        {
            // Only the extension is mapped. Example: "a.png" gives ".png" because it maps to an
            // image type, while "a.txt" or a name with no extension gives null.
            var extension = System.IO.Path.GetExtension(System.IO.Path.GetFileName(fileName));
            if (string.IsNullOrEmpty(extension)) return null;
            return MimeMapping.GetMimeMapping(extension).StartsWith("image/", StringComparison.OrdinalIgnoreCase) ? extension : null;
        }

        #endregion


        #region Post Video

        [HttpPost]
        public async Task<ActionResult> PostVideo(FormCollection collection)
        {
            if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = (int)checkStory.PostVideo; return RedirectToAction("Login", "Account"); }
            var reqCookies = Request.Cookies["timepostVideo"];
            if (reqCookies != null)
            {
                var postCount = Convert.ToInt32(reqCookies["times"]);
                double minutesSinceLastPost = (((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440;
                // Video posts allow at most 3 earlier posts per cookie, against 7 for photos, with
                // the same one-minute spacing.
                if (postCount > 3)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                    return View();
                }
                if (minutesSinceLastPost < 1)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                    return View();
                }
            }

            Action savePost = () =>
            {
                // Everything from the first '&' on is cut from the code, so "abc123&t=30" becomes
                // "abc123". A '&' at index 0 leaves the code whole because the test is > 0.
                var code = collection["code"].IndexOf('&') > 0 ? collection["code"].Substring(0, collection["code"].IndexOf('&')) : collection["code"];
                var name = collection["name"];
                name = name.Replace("'", "");
                var client = new WebClient();
                var url = "Images/Video/";
                url = url + Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                // The thumbnail address is the VideoThumbUrl app setting with the code formatted
                // in, resolved against the current request URL. It is saved as a .jpg under
                // Images/Video with the same stamp scheme as photo uploads.
                client.DownloadFile(new Uri(Request.Url, string.Format(System.Configuration.ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + url));
                client.Dispose();
                // Videos always get CategoryId 8, and Image holds the downloaded thumbnail's path.
                var video = new RelaxVideoDataContract()
                {
                    Active = (int)ActiveType.NoAction,
                    Priority = 1,
                    Name = name,
                    Tag = Utility.ConvertToUnSign(name).Replace("'", "").Replace(".", "").Replace(' ', '-'),
                    Code = code,
                    Languagecode = Convert.ToInt32(Session["LanguageCode"]),
                    IsDefault = 0,
                    CategoryId = 8,
                    Userid = Convert.ToInt32(Session["UserId"]),
                    Date = DateTime.Now,
                    Report = 0,
                    View = 0,
                    Image = url,
                    Like = 0
                };
                // As with photos, only a positive id adds the video to the "Video" cache (or
                // reloads it) and advances the "timepostVideo" cookie.
                var idVideo = _videoController.Add(new List<RelaxVideoDataContract>() { video });
                if (idVideo > 0)
                {
                    var videos = (List<RelaxVideoDataContract>)_cache["Video"];
                    video.Id = idVideo;
                    if (videos == null) videos = _videoController.GetVideoDataContracts().ToList();
                    else videos.Add(video);
                    _cache.Set("Video", videos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                    var savedCookie = new HttpCookie("timepostVideo");
                    savedCookie["times"] = ((Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"])) + 1).ToString();
                    savedCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                    Response.Cookies.Add(savedCookie);
                }
            };
            await Task.Run(savePost);
            return View();
        }
        #endregion
    }
}
