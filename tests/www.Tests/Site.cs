using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;

// The tests share one database and one site; run one at a time (parallel business-layer writes deadlock).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace www.Tests
{
    // A browser session against the site that tools/test.sh started (SITE_URL): cookies, GETs and
    // WebForms postbacks that send back the page's hidden fields with the clicked button's name.
    public class Site
    {
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        public static readonly string Url = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8090/").TrimEnd('/');
        readonly HttpClient _http;
        public string Html { get; private set; }
        public Uri Location { get; private set; }
        /// <summary>The cookies this browser holds.</summary>
        public CookieContainer Cookies { get; } = new CookieContainer();

        public Site()
        {
            _http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        public string Get(string path)
        {
            Read(_http.GetAsync(Url + path).Result);
            // A page that fails to open fails the test with the site's own exception, not with a later assertion.
            var error = Regex.Match(Html, "<h1>([^<]*)</h1>\\s*<h2 class=\"exceptionMessage\">([^<]*)");
            if (error.Success) throw new InvalidOperationException(path + ": " + error.Groups[1].Value + ": " + WebUtility.HtmlDecode(error.Groups[2].Value));
            return Html;
        }

        public string Post(string path, IDictionary<string, string> fields)
        {
            return Read(_http.PostAsync(Url + path, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>Posts the current page back as its form does, with these fields set.</summary>
        public string PostBack(params string[] nameValues)
        {
            return Send(new FormUrlEncodedContent(Fields(nameValues)));
        }

        /// <summary>The same, as a multipart form carrying one uploaded file.</summary>
        public string PostBackWithFile(string fileField, string fileName, byte[] content, params string[] nameValues)
        {
            var form = new MultipartFormDataContent();
            foreach (var f in Fields(nameValues)) form.Add(new StringContent(f.Value), f.Key);
            form.Add(new ByteArrayContent(content), fileField, fileName);
            return Send(form);
        }

        Dictionary<string, string> Fields(string[] nameValues)
        {
            var fields = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            for (int i = 0; i < nameValues.Length; i += 2) fields[nameValues[i]] = nameValues[i + 1];
            return fields;
        }

        string Send(HttpContent content)
        {
            var action = Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value;
            return Read(_http.PostAsync(new Uri(Location, WebUtility.HtmlDecode(action)), content).Result);
        }

        string Read(HttpResponseMessage response)
        {
            Location = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        /// <summary>A name no other run has used: the prefix, a dash and eight random hex digits.</summary>
        public static string Unique(string prefix)
        {
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The grid row (&lt;tr&gt;) of the page that shows this text, or null.</summary>
        public string Row(string text)
        {
            return Regex.Matches(Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text));
        }

        /// <summary>The same, paging through the grid as a user would (the shared database may hold more than a page),
        /// each page posted with these fields (the list's filters).</summary>
        public string FindRow(string grid, string text, params string[] fields)
        {
            for (int page = 2; Row(text) == null && Html.Contains("&#39;Page$" + page + "&#39;"); page++)
                PostBack(fields.Concat(new[] { "__EVENTTARGET", "ctl00$ContentPlaceHolder1$" + grid, "__EVENTARGUMENT", "Page$" + page }).ToArray());
            return Row(text);
        }

        /// <summary>The postback name of a control in this row: a LinkButton's __doPostBack target or an input's name.</summary>
        public static string Target(string row, string control)
        {
            return Regex.Match(row, "(ctl00\\$[^&\"]*\\$" + control + ")[&\"]").Groups[1].Value;
        }

        /// <summary>The page's anti-forgery token.</summary>
        public string Token()
        {
            return Regex.Match(Html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>On the Login page: picks the provider stand-in and signs in there under this user name.</summary>
        public void SignIn(string user)
        {
            PostBack("__RequestVerificationToken", Token(), "provider", "google");
            PostBack("username", user, "signin", "Sign in");
        }

        /// <summary>A visitor in this language, signed in from the image posting page (and brought back to it).</summary>
        public static Site VisitorSignedIn(string user, string culture = "en-US")
        {
            var site = new Site();
            site.Get("/Home/Index/" + culture);
            site.Get("/Home/PostImage");
            site.SignIn(user);
            return site;
        }

        /// <summary>A news item, story or advice added through the business layer (active, by login 1, its body encoded as posted).</summary>
        public static long Story(string name, int category, int language = 1)
        {
            return new www.Controllerss.StoryController().Add(new List<RelaxStoryDataContract>
            {
                new RelaxStoryDataContract { Name = name, Tag = "t", Detail = WebUtility.HtmlEncode("<b>body</b>"), Languagecode = language, CategoryId = category, Date = DateTime.Now, Active = 1, Userid = 1 }
            });
        }

        /// <summary>A photo added the same way; with an English name, it gets an English translation too.</summary>
        public static long Photo(string name, int category, int language = 1, int priority = 0, string english = null)
        {
            var photo = new List<RelaxPhotoDataContract>
            {
                new RelaxPhotoDataContract { Name = name, Tag = "t", Image = "a.jpg", Languagecode = language, CategoryId = category, Date = DateTime.Now, Active = 1, Userid = 1, Priority = priority }
            };
            if (english != null) photo.Add(new RelaxPhotoDataContract { Name = english, Tag = "t", Image = "a.jpg", Languagecode = 2 });
            return new www.Controllerss.PhotoController().Add(photo);
        }

        /// <summary>A fresh visitor opens the page after the home page has reloaded the shared lists.</summary>
        public static Site Visit(string path)
        {
            new Site().Get("/Home/Index/vi-VN");
            var site = new Site();
            site.Get(path);
            return site;
        }

        public static Site AdminLoggedIn(string user = "admin", string password = "admin123")
        {
            var site = new Site();
            site.Get("/Admin/LoginAdmin.aspx");
            site.PostBack("txtUsername", user, "txtPassword", password, "btnlogin", "Đăng nhập");
            return site;
        }
    }
}
