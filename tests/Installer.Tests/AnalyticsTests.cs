/*
 * Exercises analytics reporting end to end: the HTTP retry rules, the fields every report carries,
 * steps that must send nothing, and the unhandled thread exception path that reports the error and
 * cleans up. Each report carries a unique marker so a test can pick out its own post.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using AnalyticsReporting;
using Networking;
using Xunit;
using ZenveNo.Installation.Configuration;
using ZenveNo.Professional;
using ZenveNo.Professional.Analytics;

namespace Installer.Tests
{
    /// <summary>Analytics, error handlers and finalize.</summary>
    public class AnalyticsTests
    {
        /// <summary>
        /// Single fails when the marker was posted more than once, so a duplicate send also fails
        /// the calling test.
        /// </summary>
        private static Dictionary<string, string> Sent(string marker)
        {
            AnalyticsManager.GetManager().Report(new Dictionary<string, string> { { "event", marker } });
            Assert.True(Fx.WaitFor(() => Fx.Posts(marker).Any()));
            return Fx.Json(Fx.Posts(marker).Single().Body);
        }

        /// <summary>
        /// A 503 is retried once and the second answer, ok, is returned after 2 requests; a 404 is
        /// not retried and gives the empty string after 1 request.
        /// </summary>
        [Theory]
        [InlineData(503, 2, "ok")]
        [InlineData(404, 1, "")]
        public void Send_RetriesOnServerErrorAndStopsOnClientError(int firstStatus, int requests, string result)
        {
            string path = "/flaky" + firstStatus;
            int count = 0;
            // The handler answers firstStatus only on its first hit and 200 with ok afterwards, so
            // the request count shows how often Send tried.
            Fx.Routes[path] = r => Interlocked.Increment(ref count) == 1 ? (firstStatus, Fx.Bytes("no")) : (200, Fx.Bytes("ok"));
            var request = (HttpWebRequest)WebRequest.Create(Fx.Url + path.Substring(1));
            request.Method = "GET";

            Assert.Equal(result, new HttpHelper().Send(request));
            Assert.Equal(requests, Fx.Log.Count(r => r.Path == path));
        }

        [Fact]
        public void Report_PostsBaseAndExtraParamsWithSecKey()
        {
            Fx.NewRun();
            var body = Sent("t10-report");
            Assert.Equal("Lumora", body["product"]);
            Assert.Equal("lumora-setup", body["acnm"]);
            Assert.Matches("^\\d{17}$", body["session_id"]);
            Assert.NotEmpty(body["id"]);
            Assert.Equal(AnalyticsManager.GetManager().GetSecKey(), Fx.Posts("t10-report").Single().SecKey);
        }

        [Fact]
        public void ReportStep_SendsNothingForEmptySettingOrUnknownStep()
        {
            Fx.NewRun();
            CmdReader.CmdParams[Constants.Settings.DownloadURL] = "";
            // Between the two markers only ReportStep could post, so a counter exactly one higher,
            // such as 5 then 6, proves neither call sent anything.
            int before = int.Parse(Sent("t10-before")["message_counter"]);
            Assert.False(AnalyticsReporter.ReportStep(1));
            Assert.False(AnalyticsReporter.ReportStep(9));
            Assert.Equal(before + 1, int.Parse(Sent("t10-after")["message_counter"]));
        }

        [Fact]
        public void ThreadException_ReportsErrorAndFinalizes()
        {
            Fx.NewRun();
            Directory.CreateDirectory(Fx.WorkDir);
            string download = Path.Combine(Fx.WorkDir, "Lumora.zip"), pending = Path.Combine(Fx.Root, "pending.txt");
            File.WriteAllText(download, "zip");
            Environment.SetEnvironmentVariable("MOVEFILE_PENDING", pending);
            // The slow reply checks that the handler waits for the error report: the post must
            // already be recorded when the handler returns.
            Fx.Routes["/analytics"] = r => { Thread.Sleep(500); return (200, Fx.Bytes("OK")); };
            try
            {
                ZenveNoManager.GetManager().ThreadExceptionEventHandler(this, new ThreadExceptionEventArgs(new InvalidOperationException("t14-fault")));

                var error = Fx.Json(Fx.Posts("t14-fault").Single().Body);
                Assert.Equal("error", error["event"]);
                Assert.False(Directory.Exists(Fx.WorkDir));
                // The downloaded file must be listed in the pending file, followed by a tab and a
                // newline.
                Assert.Contains(download + "\t\n", File.ReadAllText(pending));
            }
            finally
            {
                Fx.Routes.TryRemove("/analytics", out _);
                Fx.Bind();
            }
        }
    }
}
