using System;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.ProductLayouts
{
    /// <summary>
    /// Base of the product layout templates; HandleChanges fits a template to its host.
    /// </summary>
    public abstract class ProductControl : UserControl
    {
        public virtual void HandleChanges()
        {
        }

        public virtual void HandleChanges(object sender, EventArgs e)
        {
        }
    }
}
