using ZenveNo.UILayouts.ProductLayouts;
using System.Windows.Forms;

namespace DotWrapper
{
    /// <summary>
    /// Placeholder options step; applying a product layout currently changes nothing.
    /// </summary>
    public class FrmOptionalPage : Form
    {
        #region Constructor and Destructor

        public FrmOptionalPage() 
        {
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Accepts the chosen layout but ignores it.
        /// </summary>
        internal void ApplyProductLayout(ProductLayoutManager selectedProductLayout)
        {
        }
        #endregion
    }
}
