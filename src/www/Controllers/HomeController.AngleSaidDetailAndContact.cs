/*
 * Serves the story detail page and the contact page and form, keeping the story list and the
 * contact list in the shared _cache under "News" and "Contact", each with an absolute expiry 27
 * hours after it was last set. The detail action reads or fills the cached story list, counts a
 * view, fills page metadata and then loads the story for the view. The contact GET shows the first
 * active type 1 entry from the cached contacts. The contact POST checks the form, stores it as an
 * inactive type 2 entry, adds it to the cached list and redirects to the GET action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Core.Contract.DataContract;
using System.Web.Security;
using System.Threading.Tasks;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        public async Task<ActionResult> AngleSaidDetail(string cul,long catId, long id)
        {
            // A non-positive id redirects to Index before any culture or data work, using the
            // culture kept in session.
            if (id <= 0) return RedirectToAction("Index", "Home", new { cul = Session["Culture"] });
            GetCulture(cul);
            GetInfoBasic();
           // A missing cache entry casts to null, which sends control to the loading branch below.
           var stories = (List<RelaxStoryDataContract>) _cache["News"];
    
            if (stories == null)
            {
                stories = await Task.Run(() => _storyController.GetStoryDataContracts().ToList());
                // An empty result is not cached, so each later request loads the list again until
                // a story exists.
                if (stories.Any())
                {
                    var policy = new System.Runtime.Caching.CacheItemPolicy
                    {
                        AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("News", stories, policy);
                }
            }
            // Sidebar list: active stories of the same category in the session language, newest Id
            // first, limited to DefaultPageSize.
            ViewBag.AngleSaidCategory = stories.Where(p => p.CategoryId == catId && p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])).OrderByDescending(p => p.Id).Skip(0).Take(DefaultPageSize).ToList();
            var cachedStory = stories.FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]));

            if (cachedStory != null)
            {
                // The stored view count is raised first, then the cached copy is raised by one so
                // the cached list shows the new count without a reload; setting it again also
                // restarts the 27-hour expiry.
                await Task.Run(() => _storyController.UpdateView(id));
                cachedStory.View = cachedStory.View + 1;
                _cache.Set("News", stories, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                ViewBag.url = "http://site.example/Home/AngleSaidDetail/" + cul + "/" + cachedStory.CategoryId + "/" + cachedStory.Id + "/" + cachedStory.Tag;
                ViewBag.Image = "http://site.example/" + cachedStory.Image;
                ViewBag.Title = cachedStory.Name;
                ViewBag.Decription = cachedStory.Decription;
                ViewBag.Keyword = cachedStory.Keyword;
            }
            else
            {
                // With no cached match, only a localized default title is set and no share
                // metadata.
                ViewBag.Title = Utility.GetResource.GetResouceValue(Session["Culture"], "lblAngleSaidTitle");
            }

            // The story passed to the view comes from a fresh call rather than the cache; when
            // nothing matches id and language, the view gets null.
            var detail = await Task.Run(()=> _storyController.GetStoryDataContracts().FirstOrDefault(p => p.Id == id && p.Languagecode == Convert.ToInt32(Session["LanguageCode"])));

            return View(detail);

          
        }
        public async Task<ActionResult> Contact(string cul)
        {
            // Any failure while loading is swallowed, so the page still renders from whatever the
            // cache holds.
            try
            {
                GetCulture(cul);
                GetInfoBasic();
                if (_cache["Contact"] == null)
                {
                    var datas = await Task.Run(() => _contactController.GetContactDataContracts());
                    if (datas.Any())
                    {
                        var policy = new System.Runtime.Caching.CacheItemPolicy
                        {
                            AbsoluteExpiration = System.DateTimeOffset.Now.AddHours(27)
                        };
                        _cache.Set("Contact", datas.ToList(), policy);
                    }
                }
            }
            catch (Exception)
            {

            }


            var contacts = (List<RelaxContactDataContract>) _cache["Contact"];

            // With no cached contacts the list is empty and the view receives null.
            if (contacts == null) contacts = new List<RelaxContactDataContract>();
            var contact = await Task.Run(() => contacts.FirstOrDefault(p => p.Type == 1 && p.Active == 1));
            return View(contact);
        }

        [ValidateInput(false)]
        [HttpPost]
        public async Task<ActionResult> Contact(FormCollection collection)
        {
            try
            {
                var name = collection["txtName"];
                var company = collection["txtCompany"];
                var address = collection["txtAddress"];
                var tel = collection["txtTel"];
                var email = collection["txtEmail"];
                var detail = collection["txtDetail"];
                // Every field is required; a missing one shows the form again with a resource message
                // and saves nothing.
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(address) || string.IsNullOrEmpty(tel) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(detail))
                {
                   Mesage(Utility.GetResource.GetResouceValue(Session["Culture"], "lblMessageContact"));
                    // Calls the GET action directly with a null culture, so the form is shown
                    // again with the message instead of a redirect.
                    return await Contact((string)null);
                }

                long n;
                // The phone must parse as a number once its spaces are taken out; a leading plus
                // sign and numbers of up to 18 digits pass.
                var isNumeric = long.TryParse(tel.Replace(" ", ""), out n);
                if (!isNumeric)
                {
                    Mesage(Utility.GetResource.GetResouceValue(Session["Culture"], "lblMessageContact"));
                    return await Contact((string)null);
                }
                Action lam = () =>
                {
                    // New entries are stored as type 2, inactive and unanswered, with the detail
                    // HTML-encoded; the type 1 entry shown on the GET page is never replaced here.
                    var item = new RelaxContactDataContract
                    {
                        Name = name,
                        Company = company,
                        Address = address,
                        Tel = tel,
                        Active = 0,
                        Date = DateTime.Now,
                        Detail = HttpUtility.HtmlEncode(detail),
                        Email = email,
                        Type = 2,
                        IsAnswer = 0
                    };
                    var id = _contactController.Add(item);
                    // Only a positive id from Add counts as saved; then the item gets that id and
                    // is appended to the cached list, or to a new list when none is cached.
                    if (id > 0)
                    {
                        ViewBag.Message = Utility.GetResource.GetResouceValue(Session["Culture"], "lblSendInfo");
                        var contacts = (List<RelaxContactDataContract>) _cache["Contact"];
                        if (contacts == null) contacts = new List<RelaxContactDataContract>();
                        item.Id = id;
                        contacts.Add(item);

                        _cache.Set("Contact", contacts, new System.Runtime.Caching.CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });

                    }
                };

                await Task.Run(lam);


            }
            catch (Exception)
            {

            }

            // Redirects to the GET action whether saving succeeded, failed or threw.
            return RedirectToAction("Contact");
        }
    }
}
