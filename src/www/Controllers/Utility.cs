/*
 * Static and instance helpers for the web controllers: display labels for integer flags, file
 * deletion, HTML mail sending, text cleanup and validation, reversible string encryption and
 * localized resource lookup. The methods share no state, so each can be called on its own and in
 * any order. Mail settings and resource base names come from configuration and the Constant class
 * rather than from parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace www.Controllers
{
    public class Utility
    {
        /// <summary>
        /// Only the value 1 picks the first label; every other integer, including 0 and negatives,
        /// gets the second.
        /// </summary>
        public static string Gender(int sex)
        {
            return sex == 1 ? "Nam" : "Nữ";
        }
        public static string Active(int active)
        {
            return active == 1 ? "Hoạt động" : "Không hoạt động";
        }
        public static string Isanswer(int isanswer)
        {
            return isanswer == 1 ? "tr. lời" : "chưa tr. lời";
        }
        

        public void DeleteFile(string path)
        {
            var file = new FileInfo(path);
            if (File.Exists(path)) file.Delete();
        }
        /// <summary>
        /// Returns false when the recipient fails the pattern or when any exception is raised while
        /// sending.
        /// </summary>
        public bool SendMail(string mailfrom, string password, string mailto, string content, string subject)
        {
            // The pattern is unanchored, so a recipient passes if any part of it looks like an
            // address.
            Regex regEmail = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            bool isEmail = regEmail.IsMatch(mailto);
            if (!isEmail)
            {
                return false;
            }
            // The addresses are built before the try block, so a malformed address throws to the
            // caller instead of returning false.
            MailMessage mail = new MailMessage()
            {
                From = new MailAddress(mailfrom)
            };
            mail.To.Add(new MailAddress(mailto));
            mail.Subject = subject;
            mail.IsBodyHtml = true;
            mail.Body = content;
            mail.Priority = MailPriority.High;
            try
            {
                // the server (or pickup folder) comes from Web.config's system.net/mailSettings
                SmtpClient smtp = new SmtpClient();
                // Mono's SmtpClient takes only the network part of mailSettings: the delivery method and folder too
                var settings = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                smtp.DeliveryMethod = settings.DeliveryMethod;
                smtp.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                smtp.Send(mail);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Trims only spaces, then deletes each listed symbol anywhere in the string; for example "
        /// a-b.c " becomes "abc". Letters, digits, inner spaces and accented characters are kept.
        /// </summary>
        public string Nomalized(string str)
        {
            str = str.TrimStart(' ').TrimEnd(' ');
            char[] reservedWords = { ',', '.', '\'', ';', ':', '?', '/', '<', '>', '"', '{', '}', '|', '\\', '+', '=', '-', '_', ')', '(', '*', '&', '^', '%', '$', '#', '@', '!', '`', '~' };
            foreach (char t in reservedWords.Where(t => str.Contains(t.ToString())))
            {
                str = str.Replace(t.ToString(), "");
            }
            return str;
        }
        public bool IsValidImage(string path)
        {
            // With no dot, LastIndexOf returns -1, so the whole path is compared. Only these exact
            // spellings match, so "Jpg" is rejected.
            var filetype = path.Substring(path.LastIndexOf('.') + 1);
            return (filetype == "jpg" || filetype == "JPG" || filetype == "JPEG" || filetype == "jpeg" || filetype == "png" || filetype == "PNG");
        }
        public bool IsValidEmail(string email)
        {
            // The final label must be two or three letters or one to three digits, optionally
            // inside square brackets.
            return Regex.IsMatch(email, @"^.+\@(\[?)[a-zA-Z0-9\-\.]+\.([a-zA-Z]{2,3}|[0-9]{1,3})(\]?)$");
        }
        public bool IsValidUrl(string url)
        {
            return
                Regex.IsMatch(url, @"^(http|https|ftp)\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(:[a-zA-Z0-9]*)?/?([a-zA-Z0-9\-\._\?\,\'/\\\+&%\$#\=~])*[^\.\,\)\(\s]$");
        }

        /// <summary>
        /// The key string is hashed with MD5 into 16 bytes, which serve as the Triple DES key.
        /// Decrypt rebuilds the key the same way, so both calls must get the same key string. ECB
        /// with PKCS7 pads to 8-byte blocks: "hello" becomes 8 cipher bytes and 12 Base64
        /// characters.
        /// </summary>
        public string Encrypt(string key, string toEncrypt)
        {
            var toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
            var objMD5CryptoService = new MD5CryptoServiceProvider();
            var securityKeyArray = objMD5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(key));
            var cspCrypter = new TripleDESCryptoServiceProvider { Key = securityKeyArray, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
            var objTransform = cspCrypter.CreateEncryptor();
            var resultArray = objTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        public string Decrypt(string key, string toDecrypt)
        {
            // Input must be Base64 from Encrypt; bad Base64 or a wrong key makes the conversion or
            // padding check throw.
            var toEncryptArray = Convert.FromBase64String(toDecrypt);
            var objMD5CryptoService = new MD5CryptoServiceProvider();
            var securityKeyArray = objMD5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(key));
            var cspCrypter = new TripleDESCryptoServiceProvider { Key = securityKeyArray, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
            var objTransform = cspCrypter.CreateDecryptor();
            var resultArray = objTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }
        /// <summary>
        /// First strips printable ASCII that is neither letter, digit nor space, for example 33 '!'
        /// through 47 '/'. Then it removes diacritics, so "Việt" becomes "Viet".
        /// </summary>
        public static string ConvertToUnSign(string text)
        {
            for (int i = 33; i < 48; i++)
            {
                text = text.Replace(((char)i).ToString(), "");
            }

            for (int i = 58; i < 65; i++)
            {
                text = text.Replace(((char)i).ToString(), "");
            }

            for (int i = 91; i < 97; i++)
            {
                text = text.Replace(((char)i).ToString(), "");
            }

            for (int i = 123; i < 127; i++)
            {
                text = text.Replace(((char)i).ToString(), "");
            }
            Regex regex = new Regex(@"\p{IsCombiningDiacriticalMarks}+");
            // FormD splits accented letters into a base letter plus combining marks, which the
            // regex then deletes. The letters đ and Đ do not decompose, so they are replaced
            // explicitly.
            string strFormD = text.Normalize(System.Text.NormalizationForm.FormD);
            return regex.Replace(strFormD, String.Empty).Replace('\u0111', 'd').Replace('\u0110', 'D');
        }

        #region Multi-language

        public static class GetResource
        {
            public static string GetResouceValue(object culture = null, string colName = null)
            {
                try
                {
                    // The culture only selects the resource base name, while the resource set is
                    // looked up with the thread's CurrentCulture.
                    culture = culture ?? "vi-VN";
                    var rmFilename = Constant.ResourceFile.Resource + culture.ToString().Trim();
                    var rm = new ResourceManager(rmFilename, Assembly.GetExecutingAssembly());
                    var resourceSet = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
                    // Any failure, including a missing resource set or key, is swallowed, and the
                    // method returns null.
                    return resourceSet.GetString(colName);
                }
                catch (Exception)
                {
                }
                return null;
            }

            public static string GetResouceMessage(object culture, string colName)
            {
                try
                {
                    culture = culture ?? "vi-VN";
                    // Same lookup as GetResouceValue, but it builds the name from the message
                    // resource prefix.
                    var rmFilename = Constant.ResourceFile.Message + culture.ToString().Trim();
                    var rm = new ResourceManager(rmFilename, Assembly.GetExecutingAssembly());
                    var resourceSet = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
                    return resourceSet.GetString(colName);
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        #endregion

    }
}
