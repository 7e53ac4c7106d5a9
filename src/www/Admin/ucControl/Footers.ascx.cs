/*
 * Code-behind for a footers user control; its Page_Load handler is empty and adds no behaviour.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace www.Admin.ucControl
{
    public partial class Footers : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
