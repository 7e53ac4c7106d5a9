/*
 * Code-behind for the admin Default page, with no logic of its own on load.
 */
using System;
using System.Web.UI;

namespace www.Admin
{
    public partial class Default : Page
    {
        /// <summary>
        /// Empty handler: nothing is set or bound on any request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
