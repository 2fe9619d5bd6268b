using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Packages;
using ZenveNo.UILayouts.ControlLayout.Templates;

namespace ZenveNo.UILayouts.ProductLayouts
{
    public delegate void LayoutShownHandler(string packageName, int layoutIndex);

    /// <summary>
    /// Holds the optional products the package manager keeps, shows each one's ProductLayout6 on
    /// the offers page and registers the user's decisions with the package manager.
    /// </summary>
    public class ProductLayoutManager
    {
        private readonly PackageManager _packageManager;

        private readonly List<ProductSettings> _products = new List<ProductSettings>();

        /// <summary>
        /// One layout per product, built when it is first shown (after the image grace time).
        /// </summary>
        private readonly List<ProductLayout6> _layouts = new List<ProductLayout6>();

        private int _shownIndex = -1;

        /// <summary>
        /// Raised with the product's name and index each time its layout is shown.
        /// </summary>
        public event LayoutShownHandler OnLayoutShown;

        public ProductLayoutManager(PackageManager packageManager)
        {
            _packageManager = packageManager;
        }

        /// <summary>
        /// Keeps optional products only and starts fetching the images their controls name by URL.
        /// </summary>
        public void AddProductSettings(ProductSettings settings)
        {
            if (!settings.IsOptional)
            {
                return;
            }

            settings.ControlsLayouts.FetchResources();
            _products.Add(settings);
            _layouts.Add(null);
        }

        /// <summary>
        /// Waits up to ms in all for the products' images.
        /// </summary>
        public void WaitForProductsSettingsControlsResources(int ms)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(Math.Max(ms, 0));
            foreach (var product in _products)
            {
                product.ControlsLayouts.WaitForResources(deadline);
            }
        }

        /// <summary>
        /// Shows in host the layout of the first product at or after index whose package still
        /// awaits the user's decision, raises OnLayoutShown and returns that index. Returns -1 (and
        /// shows nothing) when there is none or a confirmed/declined limit is reached. Loads the
        /// packages first when the package manager has not yet.
        /// </summary>
        public int ShowLayout(int index, Control host)
        {
            if (!_packageManager.Parsed)
            {
                _packageManager.LoadPackages();
            }

            if (_packageManager.MaxConfirmedPackagesReached || _packageManager.MaxDeclinedPackagesReached)
            {
                return -1;
            }

            for (; index >= 0 && index < _products.Count; index++)
            {
                // Products already decided (or installed, on a second pass) are not offered again.
                InstallationPackage.State state = _packageManager.GetPackageByName(_products[index].Name).InstallationState;
                if (state != InstallationPackage.State.CheckPassed && state != InstallationPackage.State.Displayed)
                {
                    continue;
                }

                if (_layouts[index] == null)
                {
                    _layouts[index] = new ProductLayout6(_products[index].ControlsLayouts);
                }

                host.Controls.Clear();
                host.Controls.Add(_layouts[index]);
                _layouts[index].HandleChanges();
                _shownIndex = index;

                if (OnLayoutShown != null)
                {
                    OnLayoutShown(_products[index].Name, index);
                }
                return index;
            }
            return -1;
        }

        /// <summary>
        /// Registers the user's decision for the shown product as confirmed or declined.
        /// </summary>
        public void RegisterDecision()
        {
            if (_shownIndex < 0)
            {
                return;
            }

            ProductSettings product = _products[_shownIndex];
            if (product.ControlsLayouts.Accepted())
            {
                _packageManager.RegisterConfirmed(product.Name);
            }
            else
            {
                _packageManager.RegisterDeclined(product.Name);
            }
            _shownIndex = -1;
        }

        /// <summary>
        /// Leaves the offers: every optional product still undecided is discarded.
        /// </summary>
        public void LeaveOffers()
        {
            _packageManager.DiscardPendingPackages(string.Empty);
        }
    }
}
