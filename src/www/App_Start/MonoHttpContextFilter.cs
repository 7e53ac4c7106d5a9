using System.Web;
using System.Web.Mvc;

namespace www
{
    // Mono's System.Web has no AspNetSynchronizationContext: after an `await` in an action the
    // request goes on where HttpContext.Current is null, and the view lookup then fails. This
    // global filter puts HttpContext.Current back before the result runs.
    public sealed class MonoHttpContextFilter : IActionFilter, IResultFilter
    {
        static void Restore(ControllerContext c)
        {
            if (HttpContext.Current == null && c.HttpContext != null)
                HttpContext.Current = c.HttpContext.ApplicationInstance.Context;
        }

        public void OnActionExecuting(ActionExecutingContext c) { }
        public void OnActionExecuted(ActionExecutedContext c) { Restore(c); }
        public void OnResultExecuting(ResultExecutingContext c) { Restore(c); }
        public void OnResultExecuted(ResultExecutedContext c) { }
    }
}
