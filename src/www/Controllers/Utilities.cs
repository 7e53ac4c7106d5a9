/*
 * Static helpers turn 1/0 codes into fixed labels, delete a file if present, look up a language
 * name and fill select lists from delimited strings. The instance method GetLanguageCode reads the
 * current request's preferred languages, so it needs a current HttpContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace www.Controllers
{
    #region Utilities
    public class Utilities
    {
        public static string Gender(int sex)
        {
            return sex == 1 ? "Nam" : "Nữ";
        }
        public static string Active(int active)
        {
            return active == 1 ? "Hiển thị" : "Ẩn";
        }
        public static string Isanswer(int isanswer)
        {
            return isanswer == 1 ? "tr. lời" : "chưa tr. lời";
        }
        /// <summary>
        /// For 1 and 0 it returns the label Active gives for the other value.
        /// </summary>
        public static string TooltipActive(int iActive)
        {
            return iActive == 1 ? "Ẩn" : "Hiển thị";
        }

        public static void DeleteFile(string path)
        {
            var file = new System.IO.FileInfo(path);
            // A missing file is a no-op.
            if (System.IO.File.Exists(path)) file.Delete();
        }

        #region Multi-language
        private string GetCultureLanguage()
        {
            string[] iLang = HttpContext.Current.Request.UserLanguages;
            if (iLang == null || iLang.Length == 0)
            {
                return null;
            }
            // Only the first UserLanguages entry is used; CreateSpecificCulture turns a neutral
            // name into a specific one, e.g. "vi" gives "vi-VN", and throws
            // CultureNotFoundException for an unknown name.
            string cultureLanguage = iLang[0].ToLowerInvariant().Trim();
            var culture = System.Globalization.CultureInfo.CreateSpecificCulture(cultureLanguage);
            return culture.Name;
        }

        public int GetLanguageCode()
        {
            string cultureLaguage = GetCultureLanguage();
            // vi-VN maps to 1, zh-CN or zh-TW to 3, anything else including null to 2, e.g.
            // "en-US" gives 2.
            return cultureLaguage == "vi-VN" ? 1 :
                cultureLaguage == "zh-CN" || cultureLaguage == "zh-TW" ? 3 : 2;
        }

        
        #endregion

        public static class Langguage
        {
            public static string SelectLanguageName(List<Core.Contract.DataContract.RelaxLanguageDataContract> lLanguage, int iLanguageCode)
            {
                // Takes the first language whose Id equals the code; no match returns null.
                var model = lLanguage.FirstOrDefault(l => l.Id == iLanguageCode);
                if (model != null)
                    return model.Name;
                return null;
            }
        }

        public static class Dropdownlists
        {
            public static void Addlist(HtmlSelect select, string[] arr, object culture)
            {
                // Clears the list and adds a placeholder item with value "0" ahead of the entries.
                select.Items.Clear();
                select.Items.Add(new ListItem("--Chọn--", "0"));
                char[] splitter = { ',', '.', ';' };
                for (int i = 0; i < arr.Length; i++)
                {
                    // Splits on comma, period or semicolon: piece 0 is the value and piece 1 the
                    // text, e.g. "5,Red" gives value 5, text Red; an entry without a separator
                    // throws IndexOutOfRangeException.
                    string[] temp = arr[i].Split(splitter);
                    ListItem cap = new ListItem(temp[1], temp[0]);
                    select.Items.Add(cap);

                }
            }

            public static void Addlist(DropDownList select, string[] arr, object culture)
            {
                select.Items.Clear();
                select.Items.Add(new ListItem("--Chọn--", "0"));
                char[] splitter = { ',', '.', ';' };
                for (int i = 0; i < arr.Length; i++)
                {
                    string[] temp = arr[i].Split(splitter);
                    ListItem cap = new ListItem(temp[1], temp[0]);
                    select.Items.Add(cap);

                }
            }
        }
    }
    #endregion
}
