/*
 * Builds installation packages from the configured product settings, screens them against
 * exclusivity, class and requirement rules, and turns their progress events into progress-bar
 * notifications. LoadPackages calls CreatePackages, which adds each accepted package to
 * _packageDictionary and subscribes OnPackageStateChanged to its ProgressEvent.
 * PrepareInstallation then gives eligible packages their download, extract and run info and
 * activates them; it also sets Activated, so later LoadPackages calls do nothing. User choices
 * arrive through RegisterConfirmed and RegisterDeclined, which can discard the remaining pending
 * packages once a limit is reached. Quit stops every package and then removes the work directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System;
using System.IO.Pipes;
using System.Web;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Events;
using ZenveNo.Installation.WinForm;
using ZenveNo.UILayouts.ControlLayout;
using ZenveNo.UILayouts.ProductLayouts;
using ZenveNo.Professional.Analytics;

namespace ZenveNo.Installation.Packages
{
    public class PackageManager
    {

        #region Progress indicator fields 

        /// <summary>
        /// general progress in percents
        /// </summary>
        private double ProgressPercents = 0;

        /// <summary>
        /// averaged download bandwidth
        /// </summary>
        private double AverageBandwidth = 0;

        /// <summary>
        /// package installation success counter
        /// </summary>
        private int CompleteCounter = 0;
        /// <summary>
        /// package progress counter
        /// </summary>
        private int ProgressCounter = 0;
        
        /// <summary>
        /// counter of confirmed optional products
        /// </summary>
        private int ConfirmedOptionalCounter = 0;
        /// <summary>
        /// the maximum possible number of confirmed optional products
        /// </summary>
        private int MaxConfirmedOptional = 0;
        
        /// <summary>
        /// counter of declined optional products
        /// </summary>
        private int DeclinedOptionalCounter = 0;
        /// <summary>
        /// the maximum possible number of declined optional products
        /// </summary>
        private int MaxDeclinedOptional = 0;
        
        /// <summary>
        /// total size of all packages downloaded
        /// </summary>
        private long TotalDownloadedSize = 0;
        /// <summary>
        /// total size of packages to download
        /// </summary>
        private long TotalSizeToDownload = 0;

        /// <summary>
        /// The last total in bits (bytes times 8), as written by CalculateBandwidth.
        /// </summary>
        private long LastTotalDownloadBits;
        /// <summary>
        /// Makes each OnPackageStateChanged call finish before the next one starts, so the counters
        /// and totals it changes stay consistent.
        /// </summary>
        private readonly object _progressBarLock = new object();
        /// <summary>
        /// Marks the last progress notification; it drives the 100 ms throttle and is the start of
        /// the interval that CalculateBandwidth measures.
        /// </summary>
        private DateTime LastProgressUpdateTime = DateTime.Now;

        #endregion

        #region Parameters

        /// <summary>
        /// path for installation package
        /// </summary>
        public string InstallationDir { get; set; }

        /// <summary>
        /// UninstallDisplayName of particular product in system registry
        /// </summary>
        public string UninstallEntry { get; set; }

        /// <summary>
        /// Only PrepareInstallation sets this; once it is true, LoadPackages returns 0 without
        /// loading again.
        /// </summary>
        private bool _activated;

        public bool Activated
        {
            get
            {
                return _activated;
            }
            private set
            {
                _activated = value;
            }
        }

        /// <summary>
        /// Set by LoadPackages; PrepareInstallation loads packages only while this is false.
        /// </summary>
        private bool _parsed;

        public bool Parsed
        {
            get
            {
                return _parsed;
            }
            private set
            {
                _parsed = value;
            }
        }


        #endregion

        /// <summary>
        ///dictionary for package listing
        /// </summary>
        protected readonly Dictionary<string, InstallationPackage> _packageDictionary;

        /// <summary>
        /// Name of the accepted exclusive package; packages parsed after it are denied.
        /// </summary>
        private string _exclusiveGuardPackageName = String.Empty;

        /// <summary>
        /// Created with this manager in the constructor; CreatePackages gives it the settings of
        /// each accepted product, and LoadPackages subscribes to its OnLayoutShown.
        /// </summary>
        internal ZenveNo.UILayouts.ProductLayouts.ProductLayoutManager LayoutManager;

        /// <summary>
        /// With a null new name and DelayUntilReboot, Windows only records the path for deletion at
        /// the next reboot.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "MoveFileEx", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool MoveFileEx(string existingFileName, string newFileName, MoveFileFlags flags);

        /// <summary>
        /// For title "App" and version "2.1" the default uninstall name is "App 2.1", and with an
        /// empty version it is just "App". A previous installation path from the registry is used
        /// only if it is non-blank and rooted; otherwise the configured default applies, falling
        /// back to Program Files combined with the title.
        /// </summary>
        public PackageManager()
        {
            _packageDictionary = new Dictionary<string, InstallationPackage>();
            LayoutManager = new ProductLayoutManager(this);
            TotalDownloadedSize = 0;
            TotalSizeToDownload = 0;
            CompleteCounter = ProgressCounter = 0;
            LastProgressUpdateTime = DateTime.Now;
            // This list must exist before CreatePackages runs, since the class checks read it and
            // accepted packages add to it.
            _prodClasses = new List<string>();
            string title = ConfigParser.GetConfig().GetConfigValue(
                ConfigConsts.PRODUCT_TITLE,
                "");
            string version = ConfigParser.GetConfig().GetConfigValue(
                ConfigConsts.PRODUCT_VERSION,
                "");
            UninstallEntry = ConfigParser.GetConfig().GetConfigValue(
                ConfigConsts.UNINSTALL_DISPLAY_NAME,
                title + (String.IsNullOrWhiteSpace(version) ? String.Empty : " " + version));


            InstallationDir = ZenveNo.Infrastructure.RegistryUtils.GetPreviousInstallationPath(UninstallEntry);
            if (String.IsNullOrWhiteSpace(InstallationDir) ||
                !Path.IsPathRooted(InstallationDir))
            {

                InstallationDir = ConfigParser.GetConfig().GetConfigValue(
                    ConfigConsts.DEFAULT_INSTALLATION_DIR,
                    Path.Combine(KnownFolders.GetPath(KnownFolder.ProgramFiles),
                                 title));
            }

            // Lets KnownFolders resolve the name "InstallationDir" to this manager's directory.
            KnownFolders.OnKnownPathParsing += KnownFoldersOnOnKnownPathParsing;
        }

        /// <summary>
        /// Fills only a path that is still empty, so a path already resolved elsewhere wins. The
        /// name check ignores case, so "installationdir" also matches. InstallationDir is read when
        /// the path is resolved, so a later change to it is picked up.
        /// </summary>
        private void KnownFoldersOnOnKnownPathParsing(string knownName, ref string knownPath)
        {
            if (!string.IsNullOrEmpty(knownPath))
            {
                return;
            }

            if (knownName.ToLower() == "InstallationDir".ToLower())
            {
                knownPath = InstallationDir;
            }
        }

        /// <summary>
        /// Helper method for directory cleaning - changes attributes of a target folder recursively
        /// </summary>
        /// <param name="di">target folder</param>
        private static void _cleanDirHelper(DirectoryInfo di)
        {
            // Works depth first, subfolders before files. Only file attributes are reset here; the
            // root folder's own attributes are set by the caller.
            foreach (var sd in di.GetDirectories())
            {
                _cleanDirHelper(sd);
            }
            foreach (var fi in di.GetFiles())
            {
                fi.Attributes = FileAttributes.Normal;
            }
        }

        /// <summary>
        /// Clean directory before deleting
        /// This function exists bacause on some OS , even as administrator, you can't delete folders (read-only akribly).
        /// </summary>
        /// <param name="dir"> The directory to clean</param>
        private static void _cleanDirForDeletion(string dir)
        {
            // Clears read-only attributes, registers the top-level files and the folder for
            // deletion at the next reboot, and then tries an immediate recursive delete. An
            // IOException in the first stage is ignored, and the finally block still attempts the
            // delete.
            try
            {
                _cleanDirHelper(new DirectoryInfo(dir) { Attributes = FileAttributes.Normal });
                var files = Directory.GetFiles(dir, "*", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    if (File.Exists(file))
                    {
                        // Only files directly in the folder are registered one by one; files in
                        // subfolders are not listed here.
                        MoveFileEx(file, null, MoveFileFlags.DelayUntilReboot);
                    }
                }
                if (Directory.Exists(dir))
                {
                    MoveFileEx(dir, null, MoveFileFlags.DelayUntilReboot);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
            try
            {
                // Runs whether or not the steps above succeeded; any failure is ignored, leaving
                // whatever was registered for reboot deletion.
                Directory.Delete(dir, true);
            }
            catch (Exception)
            {
            }
            }
        }

        /// <summary>
        /// Function for workdir cleaning
        /// </summary>
        public static void CleanWorkDir()
        {
            // Cleanup runs inside a lock on the configured WorkDir value, and only if that
            // directory exists.
            lock (ConfigParser.GetConfig().WorkDir)
            {
                if (Directory.Exists(ConfigParser.GetConfig().WorkDir))
                {
                    _cleanDirForDeletion(ConfigParser.GetConfig().WorkDir);
                }
            }
        }

        /// <summary>
        /// A package is eligible if its state is between CheckStart and the state before Download,
        /// or if it is Error, which retries it. Each eligible package is matched by name to the
        /// first product setting with that name. Only a match with a non-empty Name gets its info
        /// set and is activated. Returns how many Activate calls returned true.
        /// </summary>
        internal int PrepareInstallation()
        {
            if(!Parsed)
                LoadPackages();

            var activatedCount = 0;
            var settings = ConfigParser.GetConfig().GetProductsSettings();
            foreach (var pair in _packageDictionary)
            {
                if ((pair.Value.InstallationState >= InstallationPackage.State.CheckStart && pair.Value.InstallationState < InstallationPackage.State.Download) ||
                    pair.Value.InstallationState == InstallationPackage.State.Error) //this package had errors - retry !
                {
                    var prod = settings.FirstOrDefault(p => p.Name == pair.Key);

                    if (!String.IsNullOrEmpty(prod.Name))
                    {
                        pair.Value.SetDownloadInfo(prod);
                        pair.Value.SetExtractInfo(prod, InstallationDir);
                        var additionalParams = ConfigParser.GetConfig().
                            GetConfigValue(ConfigConsts.ADDITIONAL_RUN_PARAMS, "");

                        // Extra run parameters are appended after a space; for example "/S" plus
                        // "/norestart" gives "/S /norestart". An empty config value adds nothing.
                        prod.RunParams += String.IsNullOrEmpty(additionalParams)
                                              ? string.Empty
                                              : " " + additionalParams;

                        pair.Value.SetRunInfo(prod);
                        // A retried package was counted complete: uncount it so that it is
                        // counted again when its new run ends.
                        if (pair.Value.CompletionCounted)
                        {
                            CompleteCounter--;
                            pair.Value.CompletionCounted = pair.Value.ProgressCounted = false;
                        }
                        activatedCount += (pair.Value.Activate() ? 1 : 0);
                    }
                }
            }

            // Set even when no package was activated, which stops any later LoadPackages call.
            Activated = true;

            return activatedCount;
        }

        /// <summary>
        /// Marks the named package Displayed when its product layout is shown.
        /// </summary>
        private void OnProductLayoutShown(string packageName, int layoutIndex)
        {
            InstallationPackage pack = _packageDictionary[packageName];
            if (pack == null)
            {
                return;
            }
            pack.InstallationState = InstallationPackage.State.Displayed;
        }

        /// <summary>
        /// Returns the number of packages in the dictionary after loading, including any that were
        /// already there.
        /// </summary>
        internal virtual int LoadPackages()
        {
            if (Activated)
                return 0;

            LayoutManager.OnLayoutShown += OnProductLayoutShown;

            CreatePackages(ConfigParser.GetConfig().GetProductsSettings());

            Parsed = true;

            return _packageDictionary.Count();
        }

        /// <summary>
        /// Virtual factory used by CreatePackages, so a derived manager can supply its own package
        /// type.
        /// </summary>
        public virtual InstallationPackage CreatePackage(ProductSettings settings)
        {
            return new InstallationPackage(settings);
        }

        /// <summary>
        /// Sets the limits on optional, confirmed and declined products.
        /// </summary>
        protected virtual void SetOptionalProductsFlowLimitations(out int maxOptional, out int maxConfirmed, out int maxDeclined)
        {
            // The base class sets no limits; with int.MaxValue, the checks in RegisterConfirmed
            // and RegisterDeclined practically never trigger a discard.
            maxOptional = int.MaxValue;
            maxConfirmed = int.MaxValue;
            maxDeclined = int.MaxValue;
        }

        /// <summary>
        /// Products whose name is already in the dictionary are skipped, so repeated calls add only
        /// new products. Optional products beyond the optional limit get no package at all. Each
        /// created package starts in CheckStart. A package that fails a check is marked Discard and
        /// is not added to the dictionary or the layout manager. A package that passes adds its
        /// classes and exclusive name, which affects every later product. The method ends by
        /// waiting for remote layout resources.
        /// </summary>
        internal void CreatePackages(List<ProductSettings> settings)
        {
            int maxOptional;
            // The confirmed and declined limits are written straight into the fields that
            // RegisterConfirmed and RegisterDeclined compare against, and both counters restart at
            // 0.
            SetOptionalProductsFlowLimitations(out maxOptional, out MaxConfirmedOptional, out MaxDeclinedOptional);

            int curOptional = 0;
            ConfirmedOptionalCounter = 0;
            DeclinedOptionalCounter = 0;
            foreach (ProductSettings currSettings in settings)
            {
                if (!_packageDictionary.Any(w => w.Key == currSettings.Name))
                {
                    // curOptional counts only optional products that passed. For example, with a
                    // limit of 2, optional products after the second accepted one are skipped,
                    // while mandatory products are still processed.
                    if (!currSettings.IsOptional || curOptional < maxOptional)
                    {
            InstallationPackage package = CreatePackage(currSettings);
            package.InstallationState = InstallationPackage.State.CheckStart;

                    // When either list is null, no checks run and the package goes straight to
                    // CheckPassed.
                    if (currSettings.PreInstall.RequirementList != null &&
                        currSettings.PreInstall.RequirementsList != null)
                    {
                        var requirementHandlers = new RequirementHandlers();

                        ProductSettings prodSettings = currSettings;
                        bool handlersResult = false;

                        // The checks run in order and only the first matching rule applies. An
                        // exclusive product is rejected if any optional product was already
                        // accepted, and the message names every package that has AllowShow set.
                        if (prodSettings.Exclusive && curOptional > 0)
                        {
                            string info = "Exclusive Package - prohibited- exists similar package";
                            foreach (var pair in _packageDictionary)
                            {
                                if (pair.Value.AllowShow)
                                {
                                    info += pair.Key + ", ";
                                }
                            }

                            info = info.TrimEnd(new Char[] {',', ' '}) + " is already exists.";

                            prodSettings.PreInstall.UnfulfilledRequirementType = "Exclusive";
                            prodSettings.PreInstall.UnfulfilledRequirementDelta = info;
                        }
                        else if (!string.IsNullOrEmpty(_exclusiveGuardPackageName))
                        {
                            prodSettings.PreInstall.UnfulfilledRequirementType = "ExclusiveDenial";
                            prodSettings.PreInstall.UnfulfilledRequirementDelta =
                                "Exclusive Package - present package denied by exclusive package " +
                                _exclusiveGuardPackageName + ". Can't install multiple mutually exclusive packages.";
                        }
                        else if (_prodClasses.Contains(prodSettings.Class))
                        {
                            prodSettings.PreInstall.UnfulfilledRequirementType = "ExclusiveDenial";
                            prodSettings.PreInstall.UnfulfilledRequirementDelta =
                                "Exclusive Package - present package denied by already presented Classes " +
                                prodSettings.Class + ". Can't install multiple mutually exclusive packages.";
                        }
                        else if ((prodSettings.Classes != null) && _prodClasses.Intersect(prodSettings.Classes).Any())
                        {
                            prodSettings.PreInstall.UnfulfilledRequirementType = "ExclusiveDenial";
                            prodSettings.PreInstall.UnfulfilledRequirementDelta =
                                "Exclusive Package - present package denied by already presented Classes " +
                                string.Join(",", _prodClasses) + ". Can't install multiple mutually exclusive packages.";
                        }
                        else
                        {
                            // The requirement handlers run only when no exclusivity rule matched;
                            // in every other branch handlersResult stays false. They receive
                            // PreInstall by ref, so they can fill in the unfulfilled-requirement
                            // fields.
                            handlersResult = requirementHandlers.HandlersResult(
                                ref prodSettings.PreInstall);
                        }

                        if (!handlersResult)
                        {
                            // The reason and its details are written back into the product's
                            // settings XML.
                            ConfigParser.GetConfig().SetProductSettingsXml(prodSettings, "UnfulfilledRequirementType",
                                prodSettings.PreInstall.UnfulfilledRequirementType);
                            ConfigParser.GetConfig().SetProductSettingsXml(prodSettings, "UnfulfilledRequirementDelta",
                                prodSettings.PreInstall.UnfulfilledRequirementDelta);
                            package.ProdSettings = prodSettings;
                            package.InstallationState = InstallationPackage.State.Discard;
                            // The package is dropped here, so its classes are not recorded and it
                            // does not count toward curOptional.
                            continue;
                        }
                    }

                    package.InstallationState = InstallationPackage.State.CheckPassed;

                    // Classes are recorded only after the checks pass, so later products that
                    // share a class are denied.
                    if (!string.IsNullOrEmpty(currSettings.Class))
                    {
                        _prodClasses.Add(currSettings.Class);
                    }

                    if (currSettings.Classes != null)
                    {
                        foreach (var className in currSettings.Classes)
                        {
                            if (string.IsNullOrEmpty(className))
                            {
                                continue;
                            }

                            _prodClasses.Add(className);
                        }
                    }

                    if (currSettings.IsOptional)
                    {
                        curOptional++;

                    }

                    // The name recorded here makes every later product fail with ExclusiveDenial.
                    if (currSettings.Exclusive)
                    {
                        _exclusiveGuardPackageName = currSettings.Name;
                    }

                    // Dictionary.Add throws ArgumentException if another package already has the
                    // same ID.
                    _packageDictionary.Add(package.GetID(), package);
                    package.ProgressEvent += OnPackageStateChanged;
                    LayoutManager.AddProductSettings(currSettings);
                }
            }
            }

            // The config key is "Product" followed by the constant, with a default of 0 ms.
            var remoteResourcesGraceTimeMs = ConfigParser.GetConfig().GetIntValue(
                    "Product" + ConfigConsts.REMOTE_LAYOUTS_RESOURCES_MAX_GRACETIME_MS, 0);

            LayoutManager.WaitForProductsSettingsControlsResources(remoteResourcesGraceTimeMs);
        }

        /// <summary>
        /// Stops progress-bar resets first, then quits each package with the given cleanup flag.
        /// The work directory is removed whatever the flag, and the method returns true.
        /// </summary>
        internal bool Quit(bool doCleanup)
        {
            ProgressBarUpdater.DisableProgressBarReset();

            foreach (var pair in _packageDictionary)
            {
                pair.Value.Quit(doCleanup);
            }
            CleanWorkDir();
            return true;
        }

        /// <summary>
        /// Only a known name increases the counter and is marked Skipped, but the limit is checked
        /// for any name. For example, with a limit of 2, the second decline discards every package
        /// still pending.
        /// </summary>
        internal void RegisterDeclined(string name)
        {
            if (_packageDictionary.ContainsKey(name))
            {
                DeclinedOptionalCounter++;
                _packageDictionary[name].InstallationState = InstallationPackage.State.Skipped;
            }

            if ((DeclinedOptionalCounter >= MaxDeclinedOptional))
                DiscardPendingPackages(string.Empty, "declined products limit reached");
        }

        /// <summary>
        /// Uses the same comparison that RegisterConfirmed uses to decide when to discard.
        /// </summary>
        public bool MaxConfirmedPackagesReached
        {
            get
            {
                return ConfirmedOptionalCounter >= MaxConfirmedOptional;
            }
        }

        public bool MaxDeclinedPackagesReached
        {
            get
            {
                return DeclinedOptionalCounter >= MaxDeclinedOptional;
            }
        }

        /// <summary>
        /// For example, with a limit of 1, the first confirmation marks that package Confirmed and
        /// then discards every other pending package.
        /// </summary>
        internal void RegisterConfirmed(string name)
        {
            if (_packageDictionary.ContainsKey(name))
            {
                ConfirmedOptionalCounter++;
                _packageDictionary[name].InstallationState = InstallationPackage.State.Confirmed;
            }

            if ((ConfirmedOptionalCounter >= MaxConfirmedOptional))
                DiscardPendingPackages(string.Empty, "confirmed products limit reached");
        }

        /// <summary>
        /// A non-empty initName is first declined through RegisterDeclined, which can itself call
        /// back here with an empty name when the declined limit is reached. Pending packages are
        /// those with AllowShow set that are neither Confirmed nor Skipped. Each one gets the given
        /// reason, or "ignore other products" if none is given, and is marked Discard.
        /// </summary>
        internal void DiscardPendingPackages(string initName, string reason = null)
        {
            if (!string.IsNullOrEmpty(initName))
            {
                RegisterDeclined(initName);
            }

            foreach (var pair in _packageDictionary)
            {
                if (pair.Value.AllowShow && !pair.Value.Confirmed && pair.Value.InstallationState != InstallationPackage.State.Skipped)
                {
                    ControlSettings checkBoxSettings;
                    // Analytics is written only when the CheckBox control's Checked value parses
                    // as a bool: "true" reports "denied" and "false" reports "ignored". A value
                    // such as "yes" skips it.
                    if (pair.Value.ProdSettings.ControlsLayouts.Controls.TryGetValue("CheckBox", out checkBoxSettings) &&
                        !string.IsNullOrEmpty(checkBoxSettings.Checked()))
                    {
                        bool cbState;
                        if (bool.TryParse(checkBoxSettings.Checked(), out cbState))
                        {
                            string outStr;
                            if (cbState)
                            {
                                outStr = "denied";
                            }
                            else
                            {
                                outStr = "ignored";
                            }

                            AnalyticsManager.GetManager().AddBaseParam("MainProdStatus", outStr, true);
                        }
                    }

                    pair.Value.SetDiscardMessage(string.IsNullOrEmpty(reason) ? "ignore other products" : reason);

                    pair.Value.InstallationState = InstallationPackage.State.Discard;
                }
            }
        }

        /// <summary>
        /// Names that are not in the dictionary are ignored.
        /// </summary>
        internal void DiscardPackage(string name, string message)
        {
            if (_packageDictionary.ContainsKey(name))
            {
                InstallationPackage package = _packageDictionary[name];
                package.SetDiscardMessage(message);

                package.InstallationState = InstallationPackage.State.Discard;
            }

        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an unknown name.
        /// </summary>
        public InstallationPackage GetPackageByName(string name)
        {
            return _packageDictionary[name];
        }

        /// <summary>
        /// Counts only packages with AllowShow set.
        /// </summary>
        internal int CountSelectedPackages()
        {
            int cnt = 0;
            foreach (var pair in _packageDictionary)
            {
                if (pair.Value.AllowShow)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// True when every package is counted either as downloading or as complete. For example, 3
        /// packages with 1 downloading and 2 complete gives true.
        /// </summary>
        internal bool AllPackagesAccounted()
        {
            return _packageDictionary.Count() == ProgressCounter + CompleteCounter;
        }

        /// <summary>
        /// All updates happen under the lock. A package counts as downloading from the first event
        /// at or past Download that has downloaded bytes; at that point its total size joins
        /// TotalSizeToDownload. Nothing is reported until every package is counted. Updates are
        /// limited to one every 100 ms unless progress is at 100.
        /// </summary>
        internal void OnPackageStateChanged(InstallationPackage pack)
        {
            lock (_progressBarLock)
            {
            /**
             * calculate count of processed packages and generel approximate load size on progress bar
             */
            if ((pack.InstallationState >= InstallationPackage.State.Download) && pack.Size.GetDownloadedSize() > 0)
            {
                if (!pack.ProgressCounted)
                {
                    TotalSizeToDownload += pack.Size.GetTotalSize();
                    pack.ProgressCounted = true;
                    ProgressCounter++;
                }
                // This adds the bytes the package received since its previous event, so its events
                // add up to its downloaded size. Percent is that sum divided by the total size,
                // for example 50 of 200 gives 25.
                TotalDownloadedSize += pack.Size.GetDownloadedSize();
                // Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 13.5
                // becomes 14.
                ProgressPercents = Math.Round(100d * TotalDownloadedSize / TotalSizeToDownload);
            }
            
            //calculate acquired count of processed packages
            if (pack.InstallationCompleted && !pack.CompletionCounted)
            {
                // Moves the package from the downloading count to the completed count, so the sum
                // that AllPackagesAccounted checks stays the same. For example, downloading 1 and
                // complete 0 become 0 and 1.
                CompleteCounter++;
                if (pack.ProgressCounted)
                {
                    ProgressCounter--;
                }
                pack.CompletionCounted = true;
            }

            // For example, with 3 packages of which only 2 are counted, no notification is sent.
            if (_packageDictionary.Count() > ProgressCounter + CompleteCounter)
                return;
            /*
             * check completion of all packages
             */
            if (ProgressPercents > 100 || _packageDictionary.Count() == CompleteCounter)
            {
                // Also clamps the value when every package is complete, even if the byte totals
                // show less.
                ProgressPercents = 100;
            }
            // limit progress bar update frequency 
            if ((DateTime.Now - LastProgressUpdateTime).TotalMilliseconds < 100 &&
                ProgressPercents != 100)
            {
                return;
            }

            // The sample count runs from 1 to 50 and then restarts at 1. A count of 1 gives the
            // old average zero weight, so the average becomes the new sample. At count 2 it is
            // half the old average plus half the new sample.
            _bandwidthSamples = _bandwidthSamples < 50 ? _bandwidthSamples + 1 : 1;
            // CalculateBandwidth runs before LastProgressUpdateTime is updated, so it measures the
            // time since the previous notification.
            AverageBandwidth = (AverageBandwidth*(_bandwidthSamples - 1))/_bandwidthSamples +
                             CalculateBandwidth(TotalDownloadedSize)/_bandwidthSamples;

            LastProgressUpdateTime = DateTime.Now;

            //notify the progress bar
            ProgressEventArgs progressArgs;

            string error = string.Empty;

            // Errors are reported only for packages that are not shown to the user, whichever
            // package raised this event.
            var failed = _packageDictionary.Values.FirstOrDefault(p => p.InstallationState == InstallationPackage.State.Error && !p.AllowShow);
            // The error comes from the first errored package that has AllowShow unset, not
            // necessarily from the package that raised this event.
            if (failed != null)
            {
                error = failed.GetError();
            }

            // The final argument is true only when every package is complete.
            progressArgs = new ProgressEventArgs(error, Convert.ToInt32(ProgressPercents), TotalDownloadedSize,
                                                 TotalSizeToDownload, AverageBandwidth,
                                                 _packageDictionary.Count() == CompleteCounter);

            //notify a progress bar listener (ProgressBarUpdater);
            ProgressBarUpdater.HandleProgress(progressArgs);
            }
        }

        /// <summary>
        /// Returns bits per millisecond, which equals kilobits per second. For example, going from
        /// 1,000 to 2,000 bytes (8,000 to 16,000 bits) over 100 ms gives 80. The first call with a
        /// non-zero total only records the baseline and returns 0, as does any call with a zero
        /// total or no elapsed time.
        /// </summary>
        private double CalculateBandwidth(long totalDownloadedSize)
        {
            double bandwidth = 0;

            double timeTakenMSec = (DateTime.Now - LastProgressUpdateTime).TotalMilliseconds;
            if (totalDownloadedSize > 0 && timeTakenMSec > 0)
            {
                long totalBits = totalDownloadedSize*8;

                if (LastTotalDownloadBits > 0)
                {
                    bandwidth = (totalBits - LastTotalDownloadBits)/timeTakenMSec;
                }
                LastTotalDownloadBits = totalBits;
            }

            return bandwidth;
        }

        /// <summary>
        /// Classes taken by accepted packages; CreatePackages checks new products against them and
        /// adds to them.
        /// </summary>
        private List<string> _prodClasses;

        /// <summary>
        /// Position in the 1 to 50 cycle that weights the running bandwidth average.
        /// </summary>
        private int _bandwidthSamples;
    }
}
