using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;

namespace ZenveNo.Installation.Packages
{
    /// <summary>
    /// One product to install: on Activate a background thread downloads its Url into the work
    /// folder, unpacks it into the installation folder when Extract is set, and runs its RunPath.
    /// </summary>
    public class InstallationPackage
    {
        /// <summary>
        /// PackageManager relies on this order: [CheckStart, Download) and Error are activated.
        /// </summary>
        public enum State
        {
            Discard,
            Skipped,
            CheckStart,
            CheckPassed,
            Displayed,
            Confirmed,
            Download,
            Error
        }

        /// <summary>
        /// Download sizes as PackageManager reads them inside a ProgressEvent.
        /// </summary>
        public class PackageSize
        {
            internal long Delta;
            internal long Total;

            /// <summary>
            /// Bytes received since the previous ProgressEvent.
            /// </summary>
            public long GetDownloadedSize()
            {
                return Delta;
            }

            /// <summary>
            /// Size of the whole file (0 when the server does not tell it).
            /// </summary>
            public long GetTotalSize()
            {
                return Total;
            }
        }

        public delegate void ProgressEventHandler(InstallationPackage package);

        /// <summary>
        /// Raised from the package's thread as bytes arrive and once when its work has ended; raised
        /// also when the package is declined or discarded, so that it is counted as complete.
        /// </summary>
        public event ProgressEventHandler ProgressEvent;

        private State _state;
        private string _url;
        private string _downloadFile;
        private bool _extract;
        private string _installationDir;
        private string _runPath;
        private string _runParams;
        private int _exitCode;
        private string _error = String.Empty;
        private string _discardMessage = String.Empty;
        private Thread _worker;
        private HttpWebRequest _request;
        private volatile bool _quit;

        public InstallationPackage(ProductSettings settings)
        {
            ProdSettings = settings;
            Size = new PackageSize();
        }

        public ProductSettings ProdSettings { get; set; }

        public State InstallationState
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                // A declined or discarded package has no work: it is complete at once, else the
                // manager would wait for it forever.
                if ((value == State.Skipped || value == State.Discard) && !InstallationCompleted)
                {
                    InstallationCompleted = true;
                    RaiseProgress(0);
                }
            }
        }

        /// <summary>
        /// The product is optional, so it is offered to the user.
        /// </summary>
        public bool AllowShow
        {
            get
            {
                return ProdSettings.IsOptional;
            }
        }

        public bool Confirmed
        {
            get
            {
                return InstallationState == State.Confirmed;
            }
        }

        public bool ProgressCounted { get; set; }

        public bool CompletionCounted { get; set; }

        /// <summary>
        /// True once the package's work has ended, with success or with an error.
        /// </summary>
        public bool InstallationCompleted { get; private set; }

        public PackageSize Size { get; private set; }

        public void SetDownloadInfo(ProductSettings settings)
        {
            _url = settings.Url;
            string fileName = Path.GetFileName(new Uri(settings.Url).LocalPath);
            _downloadFile = Path.Combine(ConfigParser.GetConfig().WorkDir,
                                         String.IsNullOrEmpty(fileName) ? GetID() : fileName);
        }

        public void SetExtractInfo(ProductSettings settings, string installationDir)
        {
            _extract = settings.Extract;
            _installationDir = installationDir;
        }

        public void SetRunInfo(ProductSettings settings)
        {
            _runPath = settings.RunPath;
            _runParams = settings.RunParams;
            _exitCode = settings.ExitCode;
        }

        /// <summary>
        /// Starts (or, after an error, starts over) the package's work on a background thread.
        /// Returns false when it is already running.
        /// </summary>
        public bool Activate()
        {
            if (_worker != null && _worker.IsAlive)
            {
                return false;
            }

            _quit = false;
            _error = String.Empty;
            InstallationCompleted = false;
            Size.Delta = Size.Total = 0;
            _state = State.Download;
            _worker = new Thread(Work) { IsBackground = true, Name = "Package " + GetID() };
            _worker.Start();
            return true;
        }

        private void Work()
        {
            try
            {
                Download();
                if (_extract)
                {
                    Extract();
                }
                Run();
            }
            catch (Exception e)
            {
                if (_quit)
                {
                    return;
                }
                _error = GetID() + ": " + e.Message;
                _state = State.Error;
            }

            InstallationCompleted = true;
            RaiseProgress(0);
        }

        private void Download()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_downloadFile));
            _request = (HttpWebRequest)WebRequest.Create(_url);
            using (var response = _request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var file = File.Create(_downloadFile))
            {
                Size.Total = Math.Max(response.ContentLength, 0);
                var buffer = new byte[64 * 1024];
                int read;
                while (!_quit && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, read);
                    RaiseProgress(read);
                }
            }
            if (_quit)
            {
                throw new OperationCanceledException();
            }
        }

        private void Extract()
        {
            using (ZipArchive zip = ZipFile.OpenRead(_downloadFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(_installationDir, ToLocalPath(entry.FullName));
                    if (String.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        /// <summary>
        /// Runs the product's installer, when the product names one, and checks its exit code. A
        /// RunPath that is not rooted is taken in the work folder (the downloaded file's folder).
        /// </summary>
        private void Run()
        {
            if (String.IsNullOrEmpty(_runPath))
            {
                return;
            }

            string path = Path.Combine(Path.GetDirectoryName(_downloadFile),
                                       ToLocalPath(KnownFolders.ResolvePath(_runPath)));
            // Mono starts a managed .exe through the runtime by itself, so no special case here.
            var startInfo = new ProcessStartInfo(path, _runParams ?? String.Empty)
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(path)
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != _exitCode)
                {
                    throw new Exception("installer exit code " + process.ExitCode + ", expected " + _exitCode);
                }
            }
        }

        /// <summary>
        /// Paths in the settings and in zips use '\'; off Windows that is not a separator.
        /// </summary>
        private static string ToLocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private void RaiseProgress(long received)
        {
            Size.Delta = received;
            var handler = ProgressEvent;
            if (handler != null)
            {
                handler(this);
            }
        }

        /// <summary>
        /// Stops a running download; with doCleanup the downloaded file is deleted.
        /// </summary>
        public void Quit(bool doCleanup)
        {
            _quit = true;
            var request = _request;
            if (request != null)
            {
                request.Abort();
            }

            if (doCleanup && _downloadFile != null)
            {
                try
                {
                    File.Delete(_downloadFile);
                }
                catch (Exception)
                {
                }
            }
        }

        public void SetDiscardMessage(string message)
        {
            _discardMessage = message;
        }

        /// <summary>
        /// The product's name.
        /// </summary>
        public string GetID()
        {
            return ProdSettings.Name;
        }

        /// <summary>
        /// The error that ended the package's work; empty when there was none.
        /// </summary>
        public string GetError()
        {
            return _error;
        }
    }
}
