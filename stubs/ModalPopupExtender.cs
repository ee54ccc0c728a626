// Stand-in for AjaxControlToolkit's ModalPopupExtender, which no registry here serves:
// the panel named by PopupControlID is shown only in a response where Show() was called.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        bool shown;
        public string PopupControlID { get; set; }
        public void Show() { shown = true; }
        protected override void OnPreRender(System.EventArgs e)
        {
            // The toolkit renders the panel hidden and shows it by script. Here it is not rendered
            // at all.
            NamingContainer.FindControl(PopupControlID).Visible = shown;
        }
    }
}
