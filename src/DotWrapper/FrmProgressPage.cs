/*
 * Form subclass with an empty constructor and no controls of its own.
 */
using System.Windows.Forms;

namespace DotWrapper
{
    public class FrmProgressPage : Form
    {
        #region Constructor and Destructor

        public FrmProgressPage() 
        {
        }

        #endregion
    }
}
