using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using NorleVo.Utils;
using Common;
using ObvaZaReport.BloggerReport;
using System.Net.Mail;
// ReSharper disable InconsistentNaming
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Returns one page of photos for the photo feed as { content: ... }. The page size is 20,
        /// the category is 156 and the filter string is empty. page is passed on unchanged, so
        /// GetPhotoDataPaging decides how pages are numbered and what happens on zero or negative
        /// values. AllowGet is required because MVC otherwise refuses to serialise JSON for a GET
        /// request. Exceptions are not caught here and reach the framework's error handling.
        /// </summary>
        public async Task<ActionResult> GetPhotoSexyDataContract(int page)
        {
            var brokeness = await ServiceBroker.PhotoDALC.GetPhotoDataPaging(page, 20, 156, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Builds the main news page. All data loading sits in one try block. If any step throws,
        /// the ViewBag entries set before it stay in place, the exception message goes into
        /// objQueryItem.Result.Message, and the view is still rendered.
        /// </summary>
        public async Task<ActionResult> News(string cul = null)
        {
            try
            {
                // Every action calls GetCulture before loading anything. Keep that order when
                // adding steps.
                GetCulture(cul);
                GetInfoBasic();

                // When the category is found, it becomes the current category and its ID and
                // LinkURL are stored in session under NewsCategory1 and NewsCategory2. When it is
                // not found, those session keys keep whatever an earlier request stored.
                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.NewsCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["NewsCategory1"] = category.ID;
                    Session["NewsCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                // GetData arguments are positional. News listings pass 4 as the second argument,
                // while the photo, video and advice pages pass 5.
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;


                // This section number is set separately from the feed's number: this page passes
                // 202, while GetNewsDataContract pages category 201.
                GetEntityR(202, this);
                // This is read after SetCurrentCategory has run, when a category was found.
                ViewBag.ListNewsCategory = Common.Common.CurrentListNewsCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
                var objQueryItem = new QueryItem();
                // This is a read-only query, so AsNoTracking skips change tracking. It takes only
                // rows that are active and neither deleted nor mark-deleted, orders them by
                // CreatedName descending and keeps at most 10.
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                // An empty result becomes null, so the view must test Item for null rather than
                // for an empty list.
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                // On failure the view receives an item-less QueryItem that carries the exception
                // message.
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetNewsDataContract(int page)
        {
            // Returns one page of 20 news items from category 201 in the same { content: ... }
            // shape as the other feeds.
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 201, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Same steps as News, except the section number passed to GetEntityR is 203.
        /// </summary>
        public async Task<ActionResult> HotNews(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.NewsCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["NewsCategory1"] = category.ID;
                    Session["NewsCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;




                GetEntityR(203, this);
                ViewBag.ListNewsCategory = Common.Common.CurrentListNewsCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetHotNewsDataContract(int page)
        {
            // Category 204 here is the same number that TechnologyNews passes to GetEntityR.
            // HotNews itself passes 203.
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 204, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Same steps as News with section 204. ListCategory is not set on this page.
        /// </summary>
        public async Task<ActionResult> TechnologyNews(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.NewsCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["NewsCategory1"] = category.ID;
                    Session["NewsCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;




                GetEntityR(204, this);
                ViewBag.ListNewsCategory = Common.Common.CurrentListNewsCategory;

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetTechnologyNewsDataContract(int page)
        {
            // Returns one page of 20 items from category 205.
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 205, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Shows one news item. catId and id default to 0 when absent from the route and are passed
        /// to GetOneNews as they are.
        /// </summary>
        public async Task<ActionResult> NewsDetail(string cul, long catId = 0, long id = 0)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.NewsCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["NewsCategory1"] = category.ID;
                    Session["NewsCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                // The single item goes into the same NewsCategoryDetail entry that list pages fill
                // with the latest ten.
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.NewsDALC.GetOneNews(catId, id);
                ViewBag.NewsCategoryDetail = objQueryItem;


                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
            }

            catch (Exception objEx)
            {
                // On failure only NewsCategoryDetail is replaced, with an item-less QueryItem. No
                // error message is passed to the view.
                ViewBag.NewsCategoryDetail = new QueryItem()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// Photo landing page. Only the photo category list and ListCategory are loaded here; items
        /// arrive through the JSON feed.
        /// </summary>
        public async Task<ActionResult> Photo(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.PhotoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.PhotoCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> PhotoComic(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.PhotoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.PhotoCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        /// <summary>
        /// cul has no default here, but a missing string parameter still binds to null, as in the
        /// other actions.
        /// </summary>
        public async Task<ActionResult> PhotoSexy(string cul)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.PhotoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.PhotoCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// id defaults to 0 when absent and is passed to GetOnePhoto as is.
        /// </summary>
        public async Task<ActionResult> PhotoDetail(string cul = null, long id = 0)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // PhotoDetail is set before the category list is read, so it survives a failure in
                // GetData.
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.PhotoDALC.GetOnePhoto(id);
                ViewBag.PhotoDetail = objQueryItem;

                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.PhotoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.PhotoCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
            }
            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        /// <summary>
        /// Search results are page 1 with 30 items. keySearch may be null or empty and is passed
        /// through unchanged.
        /// </summary>
        public async Task<ActionResult> ListPhoto(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                // The search text is stored before the query runs, so the view can show it even
                // when the query throws.
                ViewBag.KeySearch = keySearch;
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.PhotoDALC.GetListPhoto(1, 30, keySearch);
                ViewBag.ListPhoto = objQueryItem;

            }
            catch (Exception objEx)
            {
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> Video(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // The Vieo spelling is used consistently in the service name, the session keys and
                // the ViewBag entry. Renaming one would break the view or the session readers.
                var category = await ObvaZaReport.BloggerReport.ServiceBroker.VieoCategoryDALC.GetOtherById((int)Constant.VideoCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["VieoCategory1"] = category.ID;
                    Session["VieoCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.VieoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.VieoCategory = otherCategory;
                ViewBag.ListNewsCategory = Common.Common.CurrentListNewsCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

                // The view always gets a non-null objQueryItem. It is empty on success and carries
                // the message on failure.
                var objQueryItem = new QueryItem();
                ViewBag.objQueryItem = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetVideooDataContract(int page)
        {
            // Returns one page of 20 videos from category 126.
            var brokeness = await ServiceBroker.VideoCategoryDALC.GetVideoDataPaging(page, 20, 126, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        public async Task<ActionResult> VideoDetail(string cul, long id = 0)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // The video is fetched first but stored in ViewBag last. If the category list
                // throws, VideoDetail is never set.
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.VideoDALC.GetOneVideo(id);
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.VieoCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.VideoCategory = otherCategory;
                // ListVideoCategory is filled from the news category list held in Common.
                ViewBag.ListVideoCategory = Common.Common.CurrentListNewsCategory;
                ViewBag.VideoDetail = objQueryItem;
            }
            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }


        /// <summary>
        /// Same as ListPhoto: page 1, 30 items, keySearch passed through unchanged.
        /// </summary>
        public async Task<ActionResult> ListVideo(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.KeySearch = keySearch;
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.VideoDALC.GetListVideo(1, 30, keySearch);
                ViewBag.ListVideo = objQueryItem;

            }
            catch (Exception objEx)
            {
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// Stories overview. The view reads CategoryChild1 to CategoryChild5 as category ids for
        /// its sub-sections. This page sets five of them; StoryComic and others set three.
        /// </summary>
        public async Task<ActionResult> Story(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.CategoryChild1 = (int)Constant.StoryCategory2;
                ViewBag.CategoryChild2 = (int)Constant.StoryCategory6;
                ViewBag.CategoryChild3 = (int)Constant.StoryCategory22;
                ViewBag.CategoryChild4 = (int)Constant.StoryCategory11;
                ViewBag.CategoryChild5 = (int)Constant.StoryCategory15;
                GetEntityR(304, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> StoryComic(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.CategoryChild1 = (int)Constant.StoryCategory1;
                ViewBag.CategoryChild2 = (int)Constant.StoryCategory17;
                ViewBag.CategoryChild3 = (int)Constant.StoryCategory21;
                GetEntityR(402, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// Returns one page of 20 items from category 401. StoryComic passes 402 to GetEntityR.
        /// </summary>
        public async Task<ActionResult> GetStoryComicDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 401, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Sets five sub-section ids, then passes section 302. Its feed pages category 303.
        /// </summary>
        public async Task<ActionResult> StoryLove(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.CategoryChild1 = (int)Constant.StoryCategory3;
                ViewBag.CategoryChild2 = (int)Constant.StoryCategory4;
                ViewBag.CategoryChild3 = (int)Constant.StoryCategory5;
                ViewBag.CategoryChild4 = (int)Constant.StoryCategory20;
                ViewBag.CategoryChild5 = (int)Constant.StoryCategory23;

                GetEntityR(302, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetStoryLoveDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 303, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// No CategoryChild values are set here, so the view must tolerate their absence.
        /// </summary>
        public async Task<ActionResult> StoryShort(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                GetEntityR(403, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetStoryShortDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 404, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// These sub-section ids are literal numbers rather than Constant values. The page passes
        /// section 303 and its feed pages category 305.
        /// </summary>
        public async Task<ActionResult> StoryVova(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.CategoryChild1 = 395;
                ViewBag.CategoryChild2 = 396;
                ViewBag.CategoryChild3 = 397;
                GetEntityR(303, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetStoryVovaDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 305, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Literal sub-section ids, as in StoryVova. The page passes section 502 and its feed pages
        /// category 501.
        /// </summary>
        public async Task<ActionResult> StoryGhost(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.CategoryChild1 = 430;
                ViewBag.CategoryChild2 = 431;
                ViewBag.CategoryChild3 = 432;
                GetEntityR(502, this);

                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }

        public async Task<ActionResult> GetStoryGhostDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 501, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Same steps as NewsDetail, but the current category comes from Constant.StoryCategory and
        /// is stored under the StoryCategory1 and StoryCategory2 session keys.
        /// </summary>
        public async Task<ActionResult> StoryDetail(string cul, long catId = 0, long id = 0)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.StoryCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["StoryCategory1"] = category.ID;
                    Session["StoryCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.NewsDALC.GetOneNews(catId, id);
                ViewBag.NewsCategoryDetail = objQueryItem;


                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
            }

            catch (Exception objEx)
            {
                ViewBag.NewsCategoryDetail = new QueryItem()
                {
                    Item = null
                };
            }

            return View();
        }
        /// <summary>
        /// News search: page 1, 30 items, keySearch passed through unchanged.
        /// </summary>
        public async Task<ActionResult> List(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                ViewBag.KeySearch = keySearch;
                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.NewsDALC.GetList(1, 30, keySearch);
                ViewBag.ListNews = objQueryItem;

            }
            catch (Exception objEx)
            {
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// Advice overview. otherCategory is fetched first but stored only after the latest-ten
        /// query, so a failure in that query leaves NewsCategory unset.
        /// </summary>
        public async Task<ActionResult> AngleSaid(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                GetEntityR(301, this);
                var objQueryItem = new QueryItem();
                var listItem = await new BloggerDbContext().News.AsNoTracking().Where(s => s.Active == true && s.Deleted == false && s.MarkDeleted == false).OrderByDescending(s => s.CreatedName).Take(10).ToListAsync();
                objQueryItem.Item = listItem.Any() ? listItem : null;
                ViewBag.NewsCategoryDetail = objQueryItem;
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// Advice sub-pages load only the category list and section number; items come from the
        /// matching feed. This page passes 101 and its feed pages category 102.
        /// </summary>
        public async Task<ActionResult> AngleSaidLove(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                GetEntityR(101, this);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetAngleSaidLoveDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 102, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Section 103 here; the feed pages category 110.
        /// </summary>
        public async Task<ActionResult> AngleSaidFamily(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                GetEntityR(103, this);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetAngleSaidFamilyDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 110, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Section 105 here; the feed pages category 109.
        /// </summary>
        public async Task<ActionResult> AngleSaidWorkplace(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                GetEntityR(105, this);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetAngleSaidWorkplaceDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 109, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Section 108 here. The feed below pages category 109, the same number as the workplace
        /// feed.
        /// </summary>
        public async Task<ActionResult> AngleSaidPregnancy(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 5, true, int.MaxValue, 0, true, false, true, true);
                GetEntityR(108, this);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;

            }

            catch (Exception objEx)
            {
                ViewBag.objQueryItem = new QueryItem()
                {
                    Item = null,
                    Result = new ResultBase()
                    {
                        Message = objEx.Message
                    }
                };
                ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                {
                    Item = null
                };
            }
            return View();
        }
        public async Task<ActionResult> GetAngleSaidPregnancyDataContract(int page)
        {
            var brokeness = await ServiceBroker.NewsDALC.GetNewsDataPaging(page, 20, 109, "");
            return Json(
               new
               {
                   content = brokeness,
               },

               "application/json; charset=utf-8",
               System.Text.Encoding.UTF8,
               JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Looks up Constant.AngleSaidCategory but stores it under the NewsCategory1 and
        /// NewsCategory2 session keys, so it overwrites what the news pages stored.
        /// </summary>
        public async Task<ActionResult> AngleSaidDetail(string cul, long catId = 0, long id = 0)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                var category = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetOtherById((int)Constant.AngleSaidCategory);
                if (category != null)
                {
                    Common.Common.SetCurrentCategory(category.ID);
                    Session["NewsCategory1"] = category.ID;
                    Session["NewsCategory2"] = category.LinkURL;
                }
                else
                {
                    ViewBag.ListNewsCategoryDetail = new NewsCategoryDetailResult()
                    {
                        Item = null
                    };
                }

                var objQueryItem = await ObvaZaReport.PrirebexAcademy.ServiceBroker.NewsDALC.GetOneNews(catId, id);
                ViewBag.NewsCategoryDetail = objQueryItem;


                var otherCategory = await ObvaZaReport.BloggerReport.ServiceBroker.NewsCategoryDALC.GetData(1, 4, true, int.MaxValue, 0, true, false, true, true);
                ViewBag.NewsCategory = otherCategory;
                ViewBag.ListCategory = Common.Common.CurrentListCategory;
            }

            catch (Exception objEx)
            {
                ViewBag.NewsCategoryDetail = new QueryItem()
                {
                    Item = null
                };
            }
            return View();
        }
        /// <summary>
        /// No try block here, so any exception from these calls reaches the framework's error
        /// handling. GetEntityR runs before GetInfoBasic on this page.
        /// </summary>
        public async Task<ActionResult> Contact(string cul = null)
        {
            GetCulture(cul);
            GetEntityR(603, this);
            GetInfoBasic();
            return View();
        }
        [HttpPost]
        public async Task<ActionResult> Send(FormCollection collection)
        {
            // This anonymous type fixes the shape of result. The reassignment below compiles only
            // because it lists the same property names, with the same types, in the same order. A
            // property added or reordered in one place must be matched in the other.
            var result = new
            {
                success = false,
                msg = "Gửi email không thành công. Vui lòng điền đày đủ thông tin thì mới có thể liên hệ với chúng tôi."
            };

            // Both email and phone must be present and non-empty. A value made only of spaces
            // still passes this check. No other form field is read.
            if (!string.IsNullOrEmpty(collection["email"]) && !string.IsNullOrEmpty(collection["phone"]))
            {
                result = new
                {
                    success = true,
                    msg = "Bạn đã gửi email đi thành công. Xin cảm ơn bạn đã liên hệ với chúng tôi"
                };
            }
            new JsonResult
            {
                Data = result,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };



            // The Contact view is rendered for both outcomes.
            return View("Contact");
        }
        /// <summary>
        /// Static page. Any exception from GetCulture or GetInfoBasic is caught and the view is
        /// rendered anyway. Policy, FAQ, Rules and Post follow the same pattern.
        /// </summary>
        public ActionResult Introduce(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();


            }

            catch (Exception ex)
            {

            }
            return View();
        }
        public ActionResult Policy(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

            }

            catch (Exception ex)
            {

            }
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
            return View();
        }
        public ActionResult Post(string cul = null)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();


            }

            catch (Exception objEx)
            {

            }
            return View();
        }
    }
}
