/*
 * Empty MVC controller class with no fields or actions.
 */
using System.Web;
using System.Web.Mvc;
using Data.BO;
using www.Models;

namespace www.Controllers
{
    public class StoryControllers : Controller
    {
      
    }
}
