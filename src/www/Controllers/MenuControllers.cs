/*
 * MVC controller with no actions that holds the process-wide MemoryCache.Default instance in a
 * read-only field.
 */
using Core.Contract;
using Data.BO;
using Data.DAO;
using System.Resources;
using System.Runtime.Caching;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace www.Controllers
{
    public class MenuControllers : Controller
    { 
        private readonly ObjectCache _cache = MemoryCache.Default;
    }

     
}
