/*
 * Reads and appends url entries in an XML sitemap file at the application root. Each call resolves
 * the path through the current HTTP request, so both methods work only while a request is being
 * handled. WriteUrl loads the whole file, adds an element and saves it back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace www.Controllers
{
    public class XMLClass
    {
        /// <summary>
        /// A virtual path that MapPath resolves against the application root on every call.
        /// </summary>
        private const string _path = "~/sitemap.xml"; 

        public void WriteUrl(string loc,string date,string changefreq,string priority)
        {
            var xml = XElement.Load(System.Web.HttpContext.Current.Request.MapPath(_path));
            // The new url element holds loc and changefreq children. Its names carry no XML
            // namespace.
            xml.Add(new XElement("url", new XElement("loc", new XText(loc)),
                new XElement("changefreq", new XText(changefreq))));
            // Saving rewrites the whole file with the loaded content plus the new element.
            xml.Save(System.Web.HttpContext.Current.Request.MapPath(_path));
        }

        public IEnumerable<XElement> ReadUrl()
        {
            var xml = XElement.Load(System.Web.HttpContext.Current.Request.MapPath(_path));
            // Selects only direct children named url that have no namespace. The file is already
            // in memory, so enumerating the result does not read the file again.
            var query = from page in xml.Elements("url")
                        select page;

            return query;
        }
    }
}
