using System.Windows.Forms;
using ZenveNo.UILayouts.ProductLayouts;

namespace ZenveNo.Installation.WinForm
{
    /// <summary>
    /// Builds the page of a name, and hands the product layouts to the page that offers them.
    /// </summary>
    public interface IFormPageBinder
    {
        Form GetFormPage(string formName, FrmParent formParent);

        void SetProductLayouts(ProductLayoutManager layoutManager);
    }
}
