/*
 * Registers the MVC routes. Routing tries them in the order added and takes the first that fits,
 * so the constrained detail shapes come before the unconstrained Search and Default ones.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace www
{
    // The URL shapes the site builds: /Home/NewsDetail/{cul}/{catId}/{id}/{tag},
    // /Home/PhotoDetail/{cul}/{id}/{tag}, /Home/ListPhoto/{cul}/{keySearch}, /{controller}/{action}/{cul}.
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // The WebForms admin pages (.aspx) and handlers such as OAuthStandIn.axd are left to
            // their own handlers instead of MVC.
            routes.IgnoreRoute("{resource}.aspx/{*pathInfo}");
            // Tag is optional, so /Home/NewsDetail/vi/3/41 fits with catId 3 and id 41. A
            // PhotoDetail URL fails the action constraint and falls through to Detail.
            routes.MapRoute("CategoryDetail", "{controller}/{action}/{cul}/{catId}/{id}/{tag}",
                new { tag = UrlParameter.Optional },
                new { action = "NewsDetail|StoryDetail|AngleSaidDetail", catId = @"\d+", id = @"\d+" },
                new[] { "www.Controllers" });
            routes.MapRoute("Detail", "{controller}/{action}/{cul}/{id}/{tag}",
                new { tag = UrlParameter.Optional },
                new { action = "PhotoDetail|VideoDetail", id = @"\d+" },
                new[] { "www.Controllers" });
            routes.MapRoute("Search", "{controller}/{action}/{cul}/{keySearch}",
                new { },
                new[] { "www.Controllers" });
            routes.MapRoute("Default", "{controller}/{action}/{cul}",
                new { controller = "Home", action = "Index", cul = UrlParameter.Optional },
                new[] { "www.Controllers" });
        }
    }
}
