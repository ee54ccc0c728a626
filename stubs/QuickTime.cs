// Stand-in for the QuickTime player control, which is on no registry: renders a player element for VideoURL.
using System.Web.UI;

namespace QuickTimeControl
{
    public class QuickTime : Control
    {
        public string VideoURL { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            w.AddAttribute("src", VideoURL);
            w.AddAttribute("controls", "controls");
            w.RenderBeginTag("video");
            w.RenderEndTag();
        }
    }
}
