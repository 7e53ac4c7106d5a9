/*
 * Code-behind for a banners user control whose load handler does nothing.
 */
using System;

namespace www.Admin.ucControl
{
    public partial class Banners : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
