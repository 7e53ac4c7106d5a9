/*
 * MVC controller with only an empty constructor; it defines no actions here.
 */
using System.Runtime.Caching;
using System.Transactions;
using System.Web.Mvc;
using www.Controllerss;
using www.Core.Contract.DataContract;
using www.Data.BO;
using www.Models;

namespace www.Controllers
{
    public class AdminController : Controller
    {

        public AdminController()
        {

        }
    }
}
