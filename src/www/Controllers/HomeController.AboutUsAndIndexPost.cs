/*
 * Serves the About page from a list of client logins kept in the shared memory cache under
 * "UserClient". On a cache miss the list is loaded through the login controller and cached for 27
 * hours. The posted Index form returns the default view.
 */
using Core.Contract.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using www.Models;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        // GET: About us
        public async Task<ActionResult> AboutUs()
        {
            try
            {
                List<RelaxLoginsDataContract> login = (List<RelaxLoginsDataContract>)_cache.Get("UserClient");

                if (login == null)
                {
                    // Runs the synchronous lookup on a thread-pool thread so the action can await
                    // it.
                    login = await Task.Run(() => _loginController.GetAllClientUser().ToList());
                    // An empty result is not cached, so the next request queries again.
                    if (login.Any())
                    {
                        var policy = new CacheItemPolicy
                        {
                            AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                        };

                        _cache.Set("UserClient", login.ToList(), policy);
                    }
                }

                // This is null when no active record has Id 1004, so the view gets a null model.
                var loginItem = login.FirstOrDefault(p => p.Id == 1004 && p.Active == 1);
                return View(loginItem);
            }
            catch
            {
            }

            // Reached only when an exception is thrown above, and the view then has no model.
            return View();
        }

        [HttpPost]
        public async Task<ActionResult> Index(FormCollection collection)
        {
            try
            {
                List<RelaxLoginsDataContract> login = (List<RelaxLoginsDataContract>)_cache.Get("UserClient");
            }
            catch
            {
            }

            return View();
        }
    }
}
