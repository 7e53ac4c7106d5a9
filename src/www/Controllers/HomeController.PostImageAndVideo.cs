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
                if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = 1; return RedirectToAction("Login", "Account"); }
                GetCulture(null);
                GetInfoBasic();
                var listType = new List<SelectListItem>();
                listType.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageComic"), Value = "6", Selected = true });
                listType.Add(new SelectListItem() { Text = Utility.GetResource.GetResouceValue(Session["Culture"], "lblImageSexy"), Value = "7" });
                var lstCategoryI = listType;
                ViewBag.Typeimage = lstCategoryI;

                var reqCookies = Request.Cookies["timepost"];
                if (reqCookies != null)
                {
                    int time = Convert.ToInt32(reqCookies["times"]);
                    double isHour = (((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440;
                    if (time > 7)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                        return View();
                    }
                    if (isHour < 1)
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
                Action DoAsyncWork = () =>
                {
                    if (string.IsNullOrEmpty(title))
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblTitle");
                        return;
                    }
                    title = title.Replace("'", "");
                    var detail = string.Empty;
                    var url = "Images/ImgComic/";
                    var image = string.Empty;
                    if (files.Count == 1)
                    {
                        var file = files[0];
                        if (file != null)
                        {
                            var fileSize = file.ContentLength;
                            if (fileSize > 5242880)
                            {
                                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblImagelengh");
                                return;
                            }
                            var extensionName = GetImageExtension(file.FileName);
                            if (extensionName == null)
                            {
                                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblMessagePostImage");
                                return;
                            }
                            var time1 = Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                            var fileName = time1 + extensionName;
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
                        double maxLength = 0;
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
                                maxLength = maxLength + file.ContentLength;
                            }
                        }
                        if (maxLength > 5242880)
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
                                var time1 = Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks;
                                var fileName = time1 + "_" + i + extensionName;
                                file.SaveAs(Server.MapPath("~/" + url + fileName));
                                detail += "<img src='/" + url + fileName + "' alt='" + title + "' /> <br />";
                            }
                        }
                    }
                    var relaxPhotoDataContracts = new RelaxPhotoDataContract()
                    {
                        Active = 2,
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
                    var idPhoto = _photoController.Add(new List<RelaxPhotoDataContract>() { relaxPhotoDataContracts });
                    if (idPhoto > 0)
                    {
                        var lstPhotosLast3 = (List<RelaxPhotoDataContract>)_cache["Photo"];
                        relaxPhotoDataContracts.Id = idPhoto;
                        if (lstPhotosLast3 == null) lstPhotosLast3 = _photoController.GetPhotoDataContracts().ToList();
                        else lstPhotosLast3.Add(relaxPhotoDataContracts);
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                        _cache.Set("Photo", lstPhotosLast3, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        var savedCookie = new HttpCookie("timepost");
                        savedCookie["times"] = ((Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"])) + 1).ToString();
                        savedCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                        Response.Cookies.Add(savedCookie);
                    }
                };
                await Task.Run(DoAsyncWork);

            }
            catch (Exception)
            {
                ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
            }
            return View();
        }

        private static string GetImageExtension(string fileName)
        {
            var extension = System.IO.Path.GetExtension(System.IO.Path.GetFileName(fileName));
            if (string.IsNullOrEmpty(extension)) return null;
            return MimeMapping.GetMimeMapping(extension).StartsWith("image/", StringComparison.OrdinalIgnoreCase) ? extension : null;
        }

        #endregion


        #region Post Video

        [HttpPost]
        public async Task<ActionResult> PostVideo(FormCollection collection)
        {
            if (!Convert.ToBoolean(Session["Success"])) { Session["check"] = 2; return RedirectToAction("Login", "Account"); }
            var reqCookies = Request.Cookies["timepostVideo"];
            if (reqCookies != null)
            {
                var time = Convert.ToInt32(reqCookies["times"]);
                double isHour = (((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440;
                if (time > 3)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                    return View();
                }
                if (isHour < 1)
                {
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                    return View();
                }
            }

            Action doAsyncWork = () =>
            {
                var code = collection["code"].IndexOf('&') > 0 ? collection["code"].Substring(0, collection["code"].IndexOf('&')) : collection["code"];
                var name = collection["name"];
                name = name.Replace("'", "");
                var client = new WebClient();
                var url = "Images/Video/";
                url = url + Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Ticks + ".jpg";
                client.DownloadFile(new Uri(Request.Url, string.Format(System.Configuration.ConfigurationManager.AppSettings["VideoThumbUrl"], code)), Server.MapPath("~/" + url));
                client.Dispose();
                var relaxVideoDataContracts = new RelaxVideoDataContract()
                {
                    Active = 2,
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
                var idVideo = _videoController.Add(new List<RelaxVideoDataContract>() { relaxVideoDataContracts });
                if (idVideo > 0)
                {
                    var idlastVideos = (List<RelaxVideoDataContract>)_cache["Video"];
                    relaxVideoDataContracts.Id = idVideo;
                    if (idlastVideos == null) idlastVideos = _videoController.GetVideoDataContracts().ToList();
                    else idlastVideos.Add(relaxVideoDataContracts);
                    _cache.Set("Video", idlastVideos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                    ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                    var savedCookie = new HttpCookie("timepostVideo");
                    savedCookie["times"] = ((Convert.ToInt32(reqCookies == null ? "0" : reqCookies["times"])) + 1).ToString();
                    savedCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                    Response.Cookies.Add(savedCookie);
                }
            };
            await Task.Run(doAsyncWork);
            return View();
        }
        #endregion
    }
}
