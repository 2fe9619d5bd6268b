using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using Networking;
using ZenveNo.Infrastructure;

namespace ZenveNo.Professional.Analytics
{
    /// <summary>
    /// Sends one analytics report: the parameters as one JSON object, POSTed with the sec key in
    /// the X-Sec-Key header.
    /// </summary>
    public class AnalyticsClient
    {
        public const string SecKeyHeader = "X-Sec-Key";

        private readonly string _url;

        private readonly Dictionary<string, string> _parameters;

        private readonly bool _enabled;

        private readonly string _secKey;

        private readonly Stopwatch _sendTime = new Stopwatch();

        private volatile bool _sending;

        private volatile bool _finished;

        public AnalyticsClient(string url, Dictionary<string, string> parameters, bool enabled, string secKey)
        {
            _url = url;
            _parameters = parameters;
            _enabled = enabled;
            _secKey = secKey;
        }

        /// <summary>
        /// Starts the POST in the background; does nothing when the client is disabled or has no URL.
        /// </summary>
        public void ReportAnalytics()
        {
            Uri uri;
            if (!_enabled || !Uri.TryCreate(_url, UriKind.Absolute, out uri))
            {
                return;
            }

            var request = WebRequest.Create(uri) as HttpWebRequest;
            if (request == null)
            {
                return;
            }
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Headers.Add(SecKeyHeader, _secKey);

            _sendTime.Start();
            _sending = true;
            new HttpHelper().SendAsync(request, JSONParser.DictionaryToJson(_parameters), response => _finished = true);
        }

        /// <summary>
        /// Milliseconds the send has been in flight; long.MaxValue when there is nothing to wait
        /// for (disabled, not sent, or finished).
        /// </summary>
        public long GetPendingTimeInMs()
        {
            if (!_sending || _finished)
            {
                return long.MaxValue;
            }
            return _sendTime.ElapsedMilliseconds;
        }
    }
}
