using System.Windows.Forms;

namespace Proteus
{
    /// <summary>A browser pane that shows an information page (the completion report overview of the report wizard).</summary>
    public class InfoWebBrowser : WebBrowser
    {
    }
}
