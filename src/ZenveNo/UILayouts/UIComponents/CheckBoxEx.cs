using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// The installer's check box; it behaves as a plain CheckBox.
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
    }
}
