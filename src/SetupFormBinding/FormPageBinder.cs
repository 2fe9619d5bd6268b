using ZenveNo.Installation.WinForm;
using System;
using System.Windows.Forms;
using ZenveNo.UILayouts.ProductLayouts;
using Shared.Classes.ProductAgents.resources.Extensions;
using InstallerApp;

namespace SetupFormBinding
{
    /// <summary>
    /// Maps a page name to a new form instance, and passes product layouts to the optional offers
    /// page.
    /// </summary>
    class FormPageBinder : IFormPageBinder
    {
        private ZenveNo.FrmOptionalPage optionalPage;

        private Form currentForm;

        private static FormPageBinder instance = null;

        /// <summary>
        /// Lazily creates one shared binder on first call; later calls return the same instance.
        /// </summary>
        public static FormPageBinder GetInstance()
        {
            if (instance == null)
            {
                instance = new FormPageBinder();
            }
            return instance;
        }

        /// <summary>
        /// Each call builds a fresh form. A name that matches no branch returns the previously
        /// built form, or null if none has been built yet.
        /// </summary>
        public System.Windows.Forms.Form GetFormPage(string formName, FrmParent formParent)
        {
            if (formName == StringEx.GetString("vy7Z59bN"))
            {
                currentForm = new ZenveNo.FrmSplash();
            }
            else if (formName == StringEx.GetString("vy7Z59uN"))
            {
                currentForm = new ZenveNo.FrmWelcomePage();
            }
            else if (formName == StringEx.GetString("vy7Z58sN"))
            {
                currentForm = new ZenveNo.FrmOptionalPage();
                // Keeps the typed reference so SetProductLayouts can reach it; only the most
                // recently built optional page is kept.
                optionalPage = (ZenveNo.FrmOptionalPage)currentForm;
            }
            else if (formName == StringEx.GetString("vy7Z5Q/i"))
            {
                currentForm = new ZenveNo.FrmProgressPage();
            }
            else if (formName == StringEx.GetString("vy7Z5Q/y"))
            {
                currentForm = new ZenveNo.FrmFinishPage();
            }
            else if (formName == StringEx.GetString("uL2m8sOv57Cu57iX"))
            {
                currentForm = new ZenveNo.FrmDownloadErrorPage();
            }
            else if (formName == StringEx.GetString("yKmo/LD9p62m+rm8"))
            {
                currentForm = new ZenveNo.FrmConfigurationErrorPage();
            }
            return currentForm;
        }

        public void SetProductLayouts(ProductLayoutManager layoutManager)
        {
            // If the optional page has not been built yet, the layouts are dropped and are not
            // replayed later.
            if (optionalPage != null)
            {
                optionalPage.AttachLayoutManager(layoutManager);
            }
        }

        public static bool OnApplicationIdle(Object sender, EventArgs e)
        {
            // BeginInvoke queues the page load on the main form's UI thread and returns at once,
            // so the load runs after this handler.
            Bootstrapper.MainForm.BeginInvoke((MethodInvoker)(() => FormPageManager.GetManager().LoadFormName(StringEx.GetString("uYeq3dCF2aLa1Miy"))));
            return true;
        }
    }
}
