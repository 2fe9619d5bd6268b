/*
 * Form subclass whose constructor does nothing beyond the base Form setup.
 */
using System.Windows.Forms;

namespace ZenveNo
{
    public class FrmSplash : Form
    {
        public FrmSplash() 
        {
            
        }
    }
}
