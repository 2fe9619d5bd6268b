/*
 * Empty Form subclass; its constructor leaves every default unchanged.
 */
using System.Windows.Forms;

namespace ZenveNo
{
    public class FrmDownloadErrorPage : Form
    {
        public FrmDownloadErrorPage() 
        {
        }
    }
}
