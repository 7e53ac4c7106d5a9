using System;

namespace www.Admin
{
    public partial class Type : System.Web.UI.Page
    {
    }
}
