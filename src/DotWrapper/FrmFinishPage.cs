/*
 * Empty Form subclass whose constructor adds no controls or settings.
 */
using System.Windows.Forms;

namespace DotWrapper
{
    public class FrmFinishPage : Form
    {
        public FrmFinishPage() 
        {
        }
    }
}
