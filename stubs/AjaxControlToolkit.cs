// Stand-in for AjaxControlToolkit (not served here): the admin pages declare TabContainer, TabPanel and
// CalendarExtender and never call them. The tabs render as plain sections, one after another, each under
// its HeaderText; the calendar extender renders nothing (the date is typed into its TextBox).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false), PersistChildren(true)]
    public class TabContainer : WebControl
    {
        public TabContainer() : base(HtmlTextWriterTag.Div) { }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class TabPanel : WebControl
    {
        public TabPanel() : base(HtmlTextWriterTag.Fieldset) { }

        public string HeaderText { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Legend);
            writer.WriteEncodedText(HeaderText ?? "");
            writer.RenderEndTag();
            base.RenderContents(writer);
        }
    }

    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
    }
}
