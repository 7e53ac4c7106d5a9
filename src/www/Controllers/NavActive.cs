using System;
using System.Web;
using System.Web.Mvc;

namespace www.Controllers
{
    public static class NavActive
    {
        /// <summary>
        /// The comparison is exact and case-sensitive, so "Home" and "home" do not match.
        /// </summary>
        public static string NavActives(this HtmlHelper htmlHelper, string actionName, string controllerName)
        {

            // GetRequiredString throws when the route has no controller or action value.
            var currentController = htmlHelper.ViewContext.RouteData.GetRequiredString("controller");
            var currentAction = htmlHelper.ViewContext.RouteData.GetRequiredString("action");

            // Determine if this is the current controller/action, and if so, return the desired string
            if (controllerName == currentController && currentAction == actionName) return "active";
            return String.Empty;
        }
    }
}
