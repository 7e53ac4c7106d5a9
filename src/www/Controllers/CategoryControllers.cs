/*
 * MVC controller holding the process-wide MemoryCache; only an empty constructor is defined.
 */
using System.Runtime.Caching;
using System.Web.Mvc;
using www.Controllerss;
using www.Models;

namespace www.Controllers
{
    public class CategoryControllers : Controller
    {
        private readonly ObjectCache _cache = MemoryCache.Default;
        public CategoryControllers()
        {

        }
    }
}
