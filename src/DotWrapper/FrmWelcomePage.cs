using System.Windows.Forms;

namespace DotWrapper
{
    /// <summary>
    /// Placeholder welcome step; the ZenveNo form of the same name holds the layout.
    /// </summary>
    public class FrmWelcomePage : Form
    {
        #region Constructor and Destructor

        public FrmWelcomePage() 
        {
         
        }


        #endregion
    }
}
