/*
 * Two actions serve photo pages from one list kept in _cache under the key "Photo". On a miss, the
 * list is loaded from the photo service and cached for 27 hours, but only when it is nonempty.
 * PhotoDetail looks up a photo in that list by id and session language, raises its view count and
 * fills ViewBag with neighbour and sharing data. ListPhoto filters the same list by name. Both
 * actions call GetCulture and GetInfoBasic first, and any exception returns the view with no
 * model.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Security;
using www.Core.Contract.DataContract;
using System.Xml.Serialization;
using System.Runtime.Caching;
namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async  Task<ActionResult> PhotoDetail(string cul, long id)
        {
            try
            {
                // Any id of zero or below skips all lookups and redirects to Index.
                if (id > 0)
                {
                    GetCulture(cul);
                    GetInfoBasic();
                    var photos = _cache["Photo"] as List<RelaxPhotoDataContract>;
                    // An empty service result is not cached, so the next request asks the service
                    // again; photos becomes that empty list and the lookup below yields null.
                    if (photos == null)
                    {
                        var lstPhoto = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());
                        if (lstPhoto.Any())
                        {
                            var cacheExpiration = new CacheItemPolicy
                            {
                                AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                            };
                            _cache.Set("Photo", lstPhoto, cacheExpiration);
                        }
                        photos = lstPhoto;
                    }
                    // A null Session["LanguageCode"] converts to 0, so it then only matches photos
                    // whose Languagecode is 0.
                    var cachedPhoto = photos.FirstOrDefault(x => x.Id == id && x.Languagecode == Convert.ToInt32(Session["LanguageCode"]));
                    if (cachedPhoto is RelaxPhotoDataContract)
                    {
                        // The count is raised on the cached object itself, and re-setting the
                        // entry restarts its 27-hour expiry on each view.
                        await Task.Run(() => cachedPhoto.View++);
                        _cache.Set("Photo", photos, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        // Previous and next navigation only walks the session language's photos in
                        // categories 6 and 7, in cached list order, and the shown photo itself, so it
                        // is found in the walk whatever its category.
                        var listPhoto = photos.Where(p => (p.CategoryId == 7 || p.CategoryId == 6 || p == cachedPhoto) && p.Languagecode == cachedPhoto.Languagecode).ToList();
                        // Neighbours are clamped at the ends: with three photos and i = 0, Back is
                        // the photo itself and Next is index 1; with i = 2, Next is the photo
                        // itself.
                        int i = listPhoto.IndexOf(cachedPhoto);
                        ViewBag.Next = listPhoto[i >= listPhoto.Count - 1 ? i : i + 1];
                        ViewBag.Back = listPhoto[i <= 0 ? i : i - 1];
                        // The share link is built from the request's culture segment plus the
                        // photo's Id and Tag.
                        ViewBag.url = "http://photosite.example/Home/PhotoDetail/" + cul + "/" + cachedPhoto.Id + "/" + cachedPhoto.Tag;
                        ViewBag.Image = "http://photosite.example/" + cachedPhoto.Image;
                        ViewBag.Title = cachedPhoto.Name;
                        ViewBag.Decription = Utility.GetResource.GetResouceValue(Session["Culture"], "lblDecriptionPhoto");
                        ViewBag.Keyword = cachedPhoto.Name;

                    }
                    else
                    {
                        // When the photo is not in the cache, only a generic title is set, yet the
                        // view below still receives the service's result, which may be null.
                        ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblTitlePhoto");
                    }
                    // The model passed to the view comes from the service, not from the cached
                    // list, in the session's language.
                    var photo = await Task.Run(() => _photoController.GetPhotoDataContracts().FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])));
                    return View(photo);
                }
                return RedirectToAction("Index", "Home");
            }
            catch (Exception e)
            {
                // The exception is discarded and the view renders with no model.
                return View();
            }
        }

        public async Task<ActionResult> ListPhoto(string cul, string keySearch)
        {
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                var photos = _cache["Photo"] as List<RelaxPhotoDataContract>;
                if (photos == null)
                {
                    var lstPhoto = await Task.Run(() => _photoController.GetPhotoDataContracts().ToList());
                    if (lstPhoto.Any())
                    {
                        var cacheExpiration = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("Photo", lstPhoto, cacheExpiration);
                    }
                    photos = lstPhoto;
                }

                // Name matching ignores Languagecode, so matches from every language are included.
                var data = photos.Where(p => Utility.ConvertToUnSign(p.Name).ToLower().Contains(Utility.ConvertToUnSign(keySearch).ToLower())).ToList();

                // Exclusion is by Id alone, so a category 6 or 7 photo is left out whenever any
                // language's photo with that Id already matched.
                var otherPhotos = photos.Where(p => !data.Select(d => d.Id).Contains(p.Id)
                && (p.CategoryId == 6 || p.CategoryId == 7)).ToList();
                data = data.Concat(otherPhotos).ToList();
                ViewBag.KeySearch = keySearch;
                // The list is already built; Task.Run only wraps it in a task.
                return View(await Task.Run(() => data));

            }
            catch (Exception e)
            {
                return View();
            }
        }
    }
}
