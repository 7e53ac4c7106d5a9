/*
 * Holds a registration form's user name and email address, both required, with the display labels
 * the view shows for them.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;
using System.Security.Cryptography;
using System.Web.Security;

namespace ThirdPartySignup.Models
{
    public class RegisterLinkedInModel
    {
        [Display(Name = "User name")]
        [Required]
        public string UserName { get; set; }

        [Required]
        [DataType(DataType.EmailAddress)]
        [Display(Name = "Email address")]
        public string Email { get; set; }
    }
}
