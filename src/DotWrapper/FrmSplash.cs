using System.Windows.Forms;

namespace DotWrapper
{
    /// <summary>
    /// Placeholder splash step with no content or behaviour of its own.
    /// </summary>
    public class FrmSplash : Form
    {
        public FrmSplash() 
        {
            
        }
    }
}
