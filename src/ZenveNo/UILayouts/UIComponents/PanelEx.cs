using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// The product layouts' background panel; it behaves as a plain Panel.
    /// </summary>
    public class PanelEx : Panel
    {
    }
}
