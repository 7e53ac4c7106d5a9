/*
 * MVC controller with no actions; its one field refers to MemoryCache.Default.
 */
using System.Web;
using System.Web.Mvc;
using System.Runtime.Caching;
using Data.BO;
using www.Models;

namespace www.Controllers
{
    public class StaffControllers : Controller
    {
         private readonly ObjectCache _cache = MemoryCache.Default;
    }
}
