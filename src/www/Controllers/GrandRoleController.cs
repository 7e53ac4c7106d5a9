/*
 * MVC controller that keeps a reference to MemoryCache.Default and declares only an empty
 * constructor, so it exposes no actions.
 */
using System.Runtime.Caching;
using System.Transactions;
using System.Web.Mvc;
using www.Controllers;
using www.Controllerss;
using www.Models;
using www.Core.Contract.DataContract;

namespace www.Controllers
{
    public class GrandRoleController : Controller
    {
        private readonly ObjectCache _cache = MemoryCache.Default;

        public GrandRoleController()
        {

        }
    }
}
