/*
 * Runs once at start: Razor becomes the only view engine, the HttpContext filter is added only
 * when the Mono runtime type exists, and then the routes register.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace www
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new RazorViewEngine());
            if (Type.GetType("Mono.Runtime") != null)
                GlobalFilters.Filters.Add(new MonoHttpContextFilter());
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
