using System.Windows.Forms;

namespace DotWrapper
{
    /// <summary>
    /// Placeholder download error step with no content or behaviour.
    /// </summary>
    public class FrmDownloadErrorPage : Form
    {
        public FrmDownloadErrorPage() 
        {
        }
    }
}
