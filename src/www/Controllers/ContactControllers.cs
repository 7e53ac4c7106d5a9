/*
 * MVC controller with a MemoryCache field and an empty constructor, and no actions.
 */
using System.Runtime.Caching;
using www.Controllerss;
using System.Web.Mvc;

namespace www.Controllers
{
    public class ContactControllers : Controller
    {
        private readonly ObjectCache _cache = MemoryCache.Default;
        public ContactControllers()
        {

        }
    }
}
