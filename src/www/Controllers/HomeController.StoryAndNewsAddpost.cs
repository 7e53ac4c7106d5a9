/*
 * Handles two visitor posting forms: one turns a YouTube watch link into a photo entry, the other
 * stores a news story with an uploaded image. Both call GetCulture and GetInfoBasic first. They
 * then apply a per-browser throttle, kept in a cookie that holds a post count and the minute of
 * the day of the last post. Next they check the form fields in a fixed order and return the view
 * with a localized message at the first failure. On success each adds one record through its data
 * controller, appends it to the list under a shared cache key and writes a fresh throttle cookie.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using Core.Contract.DataContract;
using www.Core.Contract;
using www.Core.Contract.DataContract;
using www.Core.Entity.Data;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using System.Data.SqlClient;


namespace www.Controllers
{
	public partial class HomeController : Controller
	{
		/// <summary>
		/// Posts a video as a RelaxPhotoDataContract whose image is the clip's thumbnail. Every
		/// outcome, including success and any exception, returns the same view and differs only in
		/// ViewBag.Message.
		/// </summary>
		public async Task<ActionResult> StoryAddpost(FormCollection collection)
		{
			try
			{
				GetCulture(null);
				GetInfoBasic();

				// The list is filtered and copied with ToList before the new item is added, so the
				// page rendered for this request never lists the entry just posted.
				List<RelaxPhotoDataContract> photos = (List<RelaxPhotoDataContract>)_cache["Photo"];
				if (photos == null) photos = new List<RelaxPhotoDataContract>();
				ViewBag.PhotoComic = photos
									.Where(p => p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]))
									.OrderByDescending(p => p.Id).ToList();
                // This cookie counts video posts separately from the "timepostStory" cookie used
                // by NewsAddpost.
                HttpCookie reqCookies = Request.Cookies["timepostVideo"];
                if (reqCookies != null)
                {
                    // The count must exceed 7 to block. A stored count of 7 still passes and is
                    // written back as 8, and the next post is refused, so eight posts get through
                    // per cookie.
                    if (Convert.ToInt32(reqCookies["times"]) > 7)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
                        return View();
                    }
                    // The difference in minutes of the day, wrapped over 1440. Last post at 600
                    // and now 600 gives 0, which is refused. Last post at 599 gives 1, which
                    // passes. Last post at 1439 and now 0 gives 1, so midnight does not reset it.
                    // Only a post in the same clock minute is blocked.
                    if ((((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440 < 1)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
                        return View();
                    }
                }

                var name = collection["txtName"];
				var url = collection["txtUrl"];

				if (string.IsNullOrEmpty(name))
				{
					ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblTitle");
					return View();
				}
				if (string.IsNullOrEmpty(url))
				{
					ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblUrl");
					return View();
				}
				if (!url.Contains("www.youtube.com"))
				{
					ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblErrorUrl");
					return View();
                }
                var code = url.IndexOf('?') > 0 ? url.Substring(url.IndexOf("v=") + 2) : null;
				if (string.IsNullOrEmpty(code))
				{
					ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblErrorUrl1");
					return View();
				}
				await Task.Run(() =>
				{
					// The thumbnail URL is built from the video code. The Tag is the unsigned name
					// with apostrophes and dots removed and spaces turned into dashes.
					var item = new RelaxPhotoDataContract()
					{
						Active = 1,
						Image = "https://i.ytimg.com/vi/" + code + "/hqdefault.jpg",
						CategoryId = 0,
						Date = DateTime.Now,
						Languagecode = Convert.ToInt32(Session["LanguageCode"]),
						Tag = Utility.ConvertToUnSign(name).Replace("'", "").Replace(".", "").Replace(' ', '-'),
						Detail = name,
						Name = name,
						Userid = Convert.ToInt32(Session["UserId"])
					};
					// The cache, the success message and the cookie change only when Add returns a
					// positive id. A zero or negative id leaves the page with no message at all.
					var id = _photoController.Add(new List<RelaxPhotoDataContract>() { item });
					if (id > 0)
                    {
                        // The cached list is read again rather than reused from above. The new
                        // item is appended with its database id, and the entry is stored back with
                        // a fresh 27-hour absolute expiry.
                        var lstPhoto = (List<RelaxPhotoDataContract>)_cache["Photo"];
                        if (lstPhoto == null) lstPhoto = new List<RelaxPhotoDataContract>();
                        item.Id = id;
                        lstPhoto.Add(item);
                        _cache.Set("Photo", lstPhoto, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
                        HttpCookie aCookie = new HttpCookie("timepostVideo");
                        // A missing cookie or a missing "times" value counts as 0, so the first
                        // post writes "1".
                        aCookie["times"] = (Convert.ToInt32(reqCookies != null ? reqCookies["times"] ?? "0" : "0") + 1).ToString();
                        // Stores the current minute of the day (0 to 1439), which the spacing
                        // check above compares against.
                        aCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
                        Response.Cookies.Add(aCookie);
					}
					
				});
			}
			catch (Exception)
			{
				// Any exception from the steps above lands here and replaces whatever message was
				// set.
				ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDecription");
			}
			return View();
		}
		/// <summary>
		/// Posts a news story with an image. Unlike StoryAddpost, it has no catch, so exceptions
		/// from conversion, storage or file saving propagate.
		/// </summary>
		public async Task<ActionResult> NewsAddpost(FormCollection collection, HttpPostedFileBase file)
		{
				GetCulture(null);
				GetInfoBasic();
				List<SelectListItem> categories = new List<SelectListItem>();
				SelectListItem item1 = new SelectListItem();
				item1.Text = "Business people";
				item1.Value = "1";
				item1.Selected = true;

				SelectListItem item2 = new SelectListItem();
				item2.Text = "Government Agencies";
				item2.Value = "2";

				SelectListItem item3 = new SelectListItem();
				item3.Text = "Mass Organization";
				item3.Value = "3";

				SelectListItem item4 = new SelectListItem();
				item4.Text = "Management Agencies";
				item4.Value = "4";
				SelectListItem item5 = new SelectListItem();
				item5.Text = "Political organization";
				item5.Value = "5";
				categories.Add(item1);
				categories.Add(item2);
				categories.Add(item3);
				categories.Add(item4);
				categories.Add(item5);
				// The five categories are fixed here with values 1 to 5, and the first is
				// preselected.
				ViewBag.category = new SelectList(categories, "Value", "Text");
				HttpCookie reqCookies = Request.Cookies["timepostStory"];
				if (reqCookies != null)
				{
					if (Convert.ToInt32(reqCookies["times"]) > 7)
					{
						ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblmaxPost");
						return View();
					}
					if ((((DateTime.Now.Hour * 60) + DateTime.Now.Minute) - Convert.ToInt32(reqCookies["hour"]) + 1440) % 1440 < 1)
					{
						ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblspacehour");
						return View();
					}
				}
				var name = collection["txtName"];
				var categoryId = collection["categoryID"];
				var summary = collection["txtSummary"];
				var detail = collection["requestEdit"];
				if (string.IsNullOrEmpty(name))
				{
					ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblTitle");
					return View();
				}
				if (string.IsNullOrEmpty(categoryId))
				{
					ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblCategory");
					return View();
				}
				if (string.IsNullOrEmpty(summary))
				{
					ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDescription");
					return View();
				}
				if (string.IsNullOrEmpty(detail))
				{
					ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblDetail");
					return View();
				}
				if (file == null)
				{
					ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblImage");
					return View();
				}
				// The name must be at least 5 characters and end in ".jpg" or ".png" with exactly
				// that case. "a.png" passes, while ".png" and "a.PNG" are refused.
				if (file.FileName.Length < 5 || !(file.FileName.EndsWith(".jpg") || file.FileName.EndsWith(".png")))
				{
					ViewBag.Message =  Utility.GetResource.GetResouceMessage(Session["Culture"], "lblImage");
					return View();
				}
				var path = ConfigurationManager.AppSettings["PhotoUrl"];
				await Task.Run(() =>
				{
					name = name.Replace("'", "");
					var fileInfo = new System.IO.FileInfo(System.IO.Path.GetFileName(file.FileName));

					var strExtension = fileInfo.Extension;
					// The stored name is the user id followed by year, month, day, hour, minute,
					// second and tick count joined by underscores, plus the original extension.
					// For user 5 it looks like "5_Y_M_D_h_m_s_ticks.jpg".
					var strUniqueName = Convert.ToString(Session["UserId"]) + "_" + DateTime.Now.Year + "_" +
									  DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour
									  + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" +
									  DateTime.Now.Ticks;
					var strNewFileName = strUniqueName + strExtension;
					// The story is stored as ActiveType.NoAction with its detail HTML-encoded. Its
					// Image is the PhotoUrl setting joined to the new file name, the same relative
					// path the file is saved under.
					var itemStory = new RelaxStoryDataContract()
					{
						Active = (int)ActiveType.NoAction,
						Name = name,
						Tag = Utility.ConvertToUnSign(name).Replace("'", "").Replace(".", "").Replace(' ', '-'),
						Decription = summary,
						Priority = 1,
						Keyword = name,
						Languagecode = Convert.ToInt32(Session["LanguageCode"]),
						Detail = HttpUtility.HtmlEncode(detail),
						IsDefault = 0,
						View = 0,
						Image = path + strNewFileName,
						Date = DateTime.Now,
						CategoryId = Convert.ToInt32(categoryId),
						Userid = Convert.ToInt32(Session["UserId"]),
						Report = 0,
						UserBrower = 0,
						Like = 0
					};
					// As with the video post, nothing below runs unless Add returns a positive id.
					var id = _storyController.Add(new List<RelaxStoryDataContract>() {itemStory});
					if (id > 0)
					{
						var stories = (List<RelaxStoryDataContract>)_cache["News"];
						if(stories==null) stories = new List<RelaxStoryDataContract>();
						itemStory.Id = id;
						stories.Add(itemStory);
						_cache.Set("News", stories, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
						// The file is written only after the record and the cache entry exist.
						// PhotoUrl is mapped under the application root, so it has to be a
						// relative path.
						file.SaveAs(Server.MapPath("~/" + path + strNewFileName));
						ViewBag.Message = Utility.GetResource.GetResouceMessage(Session["Culture"], "lblPostSuccess");
						var aCookie = new HttpCookie("timepostStory");
						aCookie["times"] = (Convert.ToInt32(reqCookies != null ? reqCookies["times"] ?? "0" : "0") + 1).ToString();
						aCookie["hour"] = ((DateTime.Now.Hour * 60) + DateTime.Now.Minute).ToString();
						Response.Cookies.Add(aCookie);
					}
				});
			return View();
		}
	}
}
