using System.Web.Mvc;

namespace www.Controllers
{
    /// <summary>
    /// The output cache the paging partials name; its settings come from the cache profile given
    /// (Web.config caching/outputCacheSettings).
    /// </summary>
    public class CustomOutputCacheAttribute : OutputCacheAttribute
    {
    }
}
