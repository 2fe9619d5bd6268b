/*
 * Defines an empty Form subclass; its constructor adds no controls or settings.
 */
using System.Windows.Forms;

namespace DotWrapper
{
    public class FrmConfigurationErrorPage : Form
    {
        #region Constructor and Destructor

        public FrmConfigurationErrorPage() 
        {
            
        }
        #endregion
    }
}
