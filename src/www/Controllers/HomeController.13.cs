using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data;
using www.Core.Contract.DataContract;
using System.Threading.Tasks;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Shows up to 100 active photos in the session language whose keyword contains keySearch,
        /// plus a 30-item preview of the unsearched list. Any exception falls through to View()
        /// with no model.
        /// </summary>
        public async Task<ActionResult> Index(string cul,string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();

                // When the cache has no "Photo" entry, the page renders an empty list.
                List<RelaxPhotoDataContract> lPhoto = _cache["Photo"] == null ? new List<RelaxPhotoDataContract>() :
                                                            (List<RelaxPhotoDataContract>)_cache["Photo"];

                var fListPhoto = from a in lPhoto
                                where a.Active == MessageConstant.ONE_PERMISSION && a.Languagecode == Convert.ToInt32(Session["LanguageCode"])
                                orderby a.Id descending
                                select a;
                // Only the keyword is lowercased, so an uppercase keySearch never matches. A null
                // keySearch or null Keyword throws here, which lands in the catch.
                var fListPhotoSearch = fListPhoto.Where(o => o.Keyword.ToLower().Contains(keySearch)).Distinct();
                var fListPhotoCon = fListPhotoSearch.OrderByDescending(o => o.Id).Skip(0)
                                              .Take(100).ToList();
                // The preview ignores keySearch; it uses the language and active filter only,
                // newest first.
                ViewBag.RelaxPhotoDataContracts = fListPhoto.Where(o => o.Photo != null).Skip(0)
                                              .Take(30).ToList();
                ViewBag.url = "http://relax.example/Home/ListPhoto/" + cul + "/" + keySearch;
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblListPhoto");
                ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblKeywordDefault");
                ViewBag.Keyword = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionPhoto");

                List<RelaxPhotoDataContract> lPhotoResult = await Task.Run(() => fListPhotoCon);

                return View(lPhotoResult);
            }
            catch (Exception)
            {
            }
            return View();
        }
    }
}
