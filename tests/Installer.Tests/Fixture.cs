using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using InstallerApp;
using SetupFormBinding;
using Xunit;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Events;
using ZenveNo.Installation.Packages;
using ZenveNo.Installation.WinForm;
using ZenveNo.Professional;
using ZenveNo.Professional.Analytics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Installer.Tests
{
    /// <summary>One request the local server got.</summary>
    public class Req
    {
        public string Method, Path, Query, Body, SecKey;
    }

    /// <summary>
    /// Process-wide set-up: a local HTTP server (config, packages, analytics), temp folders, and
    /// the program's singletons joined as Bootstrapper.Main joins them.
    /// </summary>
    public static class Fx
    {
        public static readonly Assembly App = typeof(Bootstrapper).Assembly;
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "itest-" + Guid.NewGuid().ToString("N"));
        public static readonly string InstallDir = Path.Combine(Root, "inst"), WorkDir = Path.Combine(Root, "work");
        public static readonly string Url;
        public static readonly ConcurrentQueue<Req> Log = new ConcurrentQueue<Req>();
        /// <summary>Responses by path; other POSTs get 200 "OK", other GETs 404.</summary>
        public static readonly ConcurrentDictionary<string, Func<Req, (int, byte[])>> Routes = new ConcurrentDictionary<string, Func<Req, (int, byte[])>>();
        public static FrmParent Parent;

        static Fx()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() => { while (true) { var c = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); } }) { IsBackground = true }.Start();
            Routes["/remote.xml"] = r => (200, Bytes("<Config><Settings><Setting Name='RemoteLoaded' Value='yes'/></Settings></Config>"));
            Routes["/dynamic.xml"] = r => (200, Bytes("<Config><Settings><Setting Name='DynamicConfigLoaded' Value='true'/></Settings></Config>"));
            Directory.CreateDirectory(Root);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Root, true); } catch (Exception) { } };
            // Reports still in flight when the test domain unloads would hang the unload: wait for them as the program does before it exits.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => AnalyticsManager.GetManager().FinalizeReports();

            ResourcesUtils.libraryAssembly = App;
            ZenveNoManager.GetManager().InitInstaller(Args(), App);
            EventManager.GetManager().AddEvent(Constants.EventId.InstallerProcessFinished, FormPageBinder.OnApplicationIdle);
        }

        public static string[] Args() => new[]
        {
            "AnalyticsURL=" + Url + "analytics", "RemoteConfigURL=" + Url + "remote.xml", "DynamicConfigURL=" + Url + "dynamic.xml",
            "DefaultInstallationDir=" + InstallDir, "WorkDir=" + WorkDir, "ProductRemoteLayoutsResourcesMaxGraceTimeMs=0"
        };

        private static void Answer(HttpListenerContext c)
        {
            var r = new Req { Method = c.Request.HttpMethod, Path = c.Request.Url.AbsolutePath, Query = c.Request.Url.Query, SecKey = c.Request.Headers["X-Sec-Key"] };
            using (var reader = new StreamReader(c.Request.InputStream))
            {
                r.Body = reader.ReadToEnd();
            }
            (int code, byte[] body) = Routes.TryGetValue(r.Path, out var route) ? route(r) : r.Method == "POST" ? (200, Bytes("OK")) : (404, Bytes("none"));
            Log.Enqueue(r);
            c.Response.StatusCode = code;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        public static byte[] Bytes(string s) => Encoding.UTF8.GetBytes(s);

        /// <summary>Analytics POSTs (to /analytics or another path) whose body contains the text.</summary>
        public static List<Req> Posts(string text, string path = "/analytics") =>
            Log.Where(r => r.Method == "POST" && r.Path == path && r.Body.Contains(text)).ToList();

        /// <summary>The flat JSON object of a report body.</summary>
        public static Dictionary<string, string> Json(string body) =>
            Regex.Matches(body, "\"(\\w+)\":\"((?:[^\"\\\\]|\\\\.)*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

        /// <summary>A zip holding the product installer stand-in as name/setup.exe.</summary>
        public static byte[] Zip(string name)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                zip.CreateEntryFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.exe"), name + "/setup.exe");
            }
            return stream.ToArray();
        }

        /// <summary>A product whose package the local server serves at path, with an offer check box.</summary>
        public static string Product(string name, bool optional, string path, string check = "false", string attrs = "", string inner = "") =>
            $"<Product Name='{name}' IsOptional='{optional}' Url='{Url}{path}' Extract='true' RunPath='{{InstallationDir}}\\{name}\\setup.exe' RunParams='/quiet' ExitCode='0' {attrs}>{inner}" +
            $"<Controls><Control Key='CheckBox' Name='5668' Checked='{check}' Visible='true'/></Controls></Product>";

        /// <summary>
        /// A new run, as the program starts one: the command line and the settings read again, the
        /// shipped products served here (no offer images) and these products merged in, a new
        /// package manager, the main window bound.
        /// </summary>
        public static PackageManager NewRun(params string[] products)
        {
            Pump(100);
            CmdReader.CmdParams = ResourcesUtils.GetCmdAsDictionary(Args());
            ConfigParser.Reset();
            foreach (var xml in new[] { Product("Lumora", false, "pkg/Lumora.zip") + Product("QuickNotes", true, "pkg/QuickNotes.zip") + Product("PhotoTouch", true, "pkg/PhotoTouch.zip"), string.Concat(products) })
            {
                Assert.True(ConfigParser.GetConfig().MergeXml("<Config><Products>" + xml + "</Products></Config>"));
            }
            ZenveNoManager.GetManager().InitInstaller(new string[0], App);
            Bind();
            return ZenveNoManager.GetManager().PackageManager;
        }

        /// <summary>
        /// Binds the shown main window (a new one after the old was closed) to the program's page
        /// binder. Page loads queued by earlier tests have run by now (NewRun pumps first).
        /// </summary>
        public static void Bind()
        {
            if (Parent == null || Parent.IsDisposed)
            {
                Parent = new FrmParent();
                Parent.Show();
                Pump(200);
            }
            foreach (var page in Parent.pnlContent.Controls.Cast<Control>().ToList())
            {
                page.Dispose();
            }
            Bootstrapper.MainForm = Parent;
            FormPageManager.GetManager().Bind(Parent, FormPageBinder.GetInstance());
        }

        /// <summary>Runs the UI message loop until the condition holds or ms pass.</summary>
        public static bool WaitFor(Func<bool> done, int ms = 10000)
        {
            var time = Stopwatch.StartNew();
            while (!done())
            {
                if (time.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int ms) => WaitFor(() => false, ms);

        public static Form Page => FormPageManager.GetManager().CurrentForm;

        public static T Find<T>(Control root, string name) where T : Control => root.Controls.Find(name, true).OfType<T>().First();
    }
}
