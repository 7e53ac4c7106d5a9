using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using RelaxStoryDataContract = Core.Contract.DataContract.RelaxStoryDataContract;
using RelaxVideoDataContract = www.Core.Contract.DataContract.RelaxVideoDataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> StoryComic(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                // A missing cache entry is treated as an empty list, so the page still renders
                // with no stories rather than failing.
                var storyComic = (List<RelaxStoryDataContract>) _cache["News"];
                if(storyComic == null)
                {
                    storyComic = new List<RelaxStoryDataContract>();
                }

                // Only entries with StoryCode 0 are shown, newest story_id first, at most ten;
                // Skip(0) skips nothing.
                ViewBag.Storycomic = storyComic.Where(p=> p.StoryCode==0).OrderByDescending(p => p.story_id).Skip(0).Take(10).ToList();

                var lVideo = (List<RelaxVideoDataContract>)_cache["Video"];
                if (lVideo == null)
                {
                    lVideo = new List<RelaxVideoDataContract>();
                }
                // The link points at the video list for the same culture value passed in.
                ViewBag.url = "http://stories-site.example/Home/ListVideo/" + cul;
                ViewBag.Image = "//s.ytimg.com/yts/img/youtube_logo_stacked-vfl225ZTx.png";
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"],"lblVideoTitle");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoDecription");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblVideoKeyword");
                
                // The sort runs on a thread-pool thread; with an empty cache it yields an empty
                // list.
                var listVideo = await Task.Run<List<RelaxVideoDataContract>>(() => {
                    List<RelaxVideoDataContract> l = new List<RelaxVideoDataContract>();
                    l = lVideo.OrderByDescending(p => p.video_id).Skip(0).Take(10).ToList();
                    return l; 
                });
                return View(listVideo);
            }
            catch(Exception)
            {

            }
            // Reached only after an exception, which is swallowed; the view then gets no model.
            return View();
        }
    }
}
