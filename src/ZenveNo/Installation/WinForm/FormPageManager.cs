using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using InstallerApp;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Professional;

namespace ZenveNo.Installation.WinForm
{
    /// <summary>
    /// Shows the pages of the settings' page list in the main window, one at a time, and gives
    /// their texts in the selected language.
    /// </summary>
    public class FormPageManager
    {
        private const string TextsResource = "\\LanArSetText.txt";

        private static readonly FormPageManager manager = new FormPageManager();

        private FrmParent _parent;
        private IFormPageBinder _binder;
        private List<string> _pages = new List<string>();
        private Dictionary<string, string> _aliases = new Dictionary<string, string>();
        private Dictionary<string, string> _texts = new Dictionary<string, string>();
        private int _index = -1;
        private string _currentName;
        private Form _currentForm;

        public static FormPageManager GetManager()
        {
            return manager;
        }

        public Form CurrentForm
        {
            get { return _currentForm; }
        }

        public void Bind(FrmParent parent, IFormPageBinder binder)
        {
            _parent = parent;
            _binder = binder;
            _pages = ConfigParser.GetConfig().GetPages();
            _aliases = ConfigParser.GetConfig().GetPageAliases();
            _index = -1;
            _currentName = null;
            _currentForm = null;
            parent.Shown += OnParentShown;
        }

        /// <summary>
        /// The first page shows with the window, and the background config load starts then; an
        /// invalid configuration shows the configuration error page instead.
        /// </summary>
        private void OnParentShown(object sender, EventArgs e)
        {
            if (!ZenveNoManager.GetManager().ConfigValid)
            {
                LoadFormName("ErrorWizard");
                return;
            }
            LoadFormName(_pages[0]);
            Bootstrapper.Init();
        }

        /// <summary>
        /// Reads the texts of a locale (key=value lines); a locale without texts falls back to en-US.
        /// </summary>
        public void SetUserSelectedLocale(string locale)
        {
            var assembly = ResourcesUtils.libraryAssembly;
            if (!ResourcesUtils.EmbeddedResourceExists(assembly, locale + TextsResource))
            {
                locale = Constants.Languages.enUS;
            }
            var texts = new Dictionary<string, string>();
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(ResourcesUtils.ResourceName(assembly, locale + TextsResource))))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }
            }
            _texts = texts;
        }

        /// <summary>
        /// Shows the page of a name or alias, on the UI thread. The page already shown is not
        /// loaded again.
        /// </summary>
        public void LoadFormName(string name)
        {
            if (_parent.InvokeRequired)
            {
                _parent.BeginInvoke((MethodInvoker)(() => LoadFormName(name)));
                return;
            }
            string page;
            if (!_aliases.TryGetValue(name, out page))
            {
                page = name;
            }
            if (page == _currentName)
            {
                return;
            }
            Form form = _binder.GetFormPage(page, _parent);
            if (form == null || form == _currentForm)
            {
                return;
            }
            _binder.SetProductLayouts(ZenveNoManager.GetManager().PackageManager.LayoutManager);
            ApplyTexts(form);
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;

            Form old = _currentForm;
            _currentForm = form;
            _currentName = page;
            if (_pages.Contains(page))
            {
                _index = _pages.IndexOf(page);
            }
            _parent.pnlContent.Controls.Add(form);
            form.Show();
            form.BringToFront();
            if (old != null)
            {
                _parent.pnlContent.Controls.Remove(old);
                old.Dispose();
            }
        }

        /// <summary>
        /// Shows the page after the current one in the page list; after the last page nothing.
        /// </summary>
        public void LoadNextForm()
        {
            if (_parent.InvokeRequired)
            {
                _parent.BeginInvoke((MethodInvoker)LoadNextForm);
                return;
            }
            if (_index + 1 < _pages.Count)
            {
                LoadFormName(_pages[_index + 1]);
            }
        }

        private void ApplyTexts(Control control)
        {
            string text;
            if (!string.IsNullOrEmpty(control.Text) && _texts.TryGetValue(control.Text, out text))
            {
                control.Text = text;
            }
            foreach (Control child in control.Controls)
            {
                ApplyTexts(child);
            }
        }
    }
}
