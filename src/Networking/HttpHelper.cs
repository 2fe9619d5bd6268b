/*
 * Sends an HTTP request with an optional body and returns the response text, or an empty string if
 * no attempt succeeds. SendAsync runs Send through a delegate's BeginInvoke and hands the result
 * to the caller's callback. Send retries on server errors and on failures that return no response,
 * and it builds each attempt from a fresh copy made by CloneRequest, because an HttpWebRequest can
 * only be sent once. A non-empty "Result2" response header is stored as a base parameter of the
 * analytics manager.
 */
using ZenveNo.Professional.Analytics;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Networking
{
    internal class HttpHelper
    {
        /// <summary>
        /// The callback runs on the worker thread that executes the delegate, not on the caller's
        /// thread.
        /// </summary>
        public void SendAsync(HttpWebRequest request, string body, Action<string> callback)
        {
            var o = (Action)(() =>
            {
                callback(Send(request, body));
            });

            // The delegate is passed as AsyncState so the completion callback can reach it and
            // call EndInvoke on it.
            o.BeginInvoke(new AsyncCallback(iar =>
            {
                var c = (Action)iar.AsyncState;
                c.EndInvoke(iar);
            }), o);
        }

        /// <summary>
        /// Exceptions other than WebException and IOException are not caught here and leave the
        /// method.
        /// </summary>
        public string Send(HttpWebRequest request, string body = "")
        {
            string offerHeader = "";
            string resultString = "";
            bool successfulTransfer = false;
            // Set to false only by an error response whose status is not 5xx, which ends the loop
            // early.
            bool retry = true;

            // try up to 3 times
            for (int i = 0; i < 3 && !successfulTransfer && retry; i++)
            {
                try
                {
                    if (i > 0)
                    {
                        // wait 5s,10s,...
                        Thread.Sleep(i * 5000);
                    }
                    // The caller's request is never sent itself, so every attempt starts from an
                    // unused copy.
                    HttpWebRequest webRequest = CloneRequest(request);
                    webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                    // The method is checked on the original request. A POST with an empty body
                    // writes nothing to the request stream.
                    if (!String.IsNullOrEmpty(body) && request.Method == "POST")
                    {
                        using (var streamWriter = new StreamWriter(webRequest.GetRequestStream()))
                        {
                            streamWriter.Write(body);
                            streamWriter.Flush();
                            streamWriter.Close();
                        }
                    }
                    var httpResponse = webRequest.GetResponse() as HttpWebResponse;
                    if (httpResponse != null && webRequest.HaveResponse)
                    {
                        // Only a successful read sets successfulTransfer, so the header comes from
                        // the single successful attempt.
                        offerHeader = httpResponse.GetResponseHeader("Result2");
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            resultString = streamReader.ReadToEnd();
                            successfulTransfer = true;
                        }
                    }
                }
                catch (WebException ex)
                {
                    if (ex.Response != null)
                    {
                        using (var r = (HttpWebResponse)ex.Response)
                        {
                            using (StreamReader sr = new StreamReader(r.GetResponseStream()))
                            {
                                // A 503 gives 5 and the loop tries again, while a 404 gives 4 and
                                // stops it. A WebException with no response, such as a timeout,
                                // leaves retry unchanged, so the loop keeps trying.
                                retry = ((int)r.StatusCode) / 100 == 5;
                                // The error body is read and discarded.
                                sr.ReadToEnd();
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
            }

            if (!String.IsNullOrEmpty(offerHeader))
            {
                // Override is allowed, so a later header replaces the value stored from an earlier
                // call.
                AnalyticsManager.GetManager().AddBaseParam("result2", offerHeader, true);
            }

            return resultString;
        }

        /// <summary>
        /// Copies the URI, the headers, the method and a positive ContentLength. Headers that
        /// Headers.Add rejects are set through the property with the same name minus dashes, so
        /// "User-Agent" goes to UserAgent. If that property is missing or does not take a string,
        /// the header is dropped without an error, which is why Content-Length is copied separately
        /// below.
        /// </summary>
        private HttpWebRequest CloneRequest(HttpWebRequest request)
        {
            HttpWebRequest clone = (HttpWebRequest)WebRequest.Create(request.RequestUri);
            foreach (var h in request.Headers.AllKeys)
            {
                try
                {
                    clone.Headers.Add(h, request.Headers[h]);
                }
                catch
                {
                    try
                    {
                        clone.GetType().GetProperty(h.Replace("-", "")).SetValue(clone, request.Headers[h], null);
                    }
                    catch
                    { }
                }
            }
            clone.Method = request.Method;
            if (request.ContentLength > 0)
            {
                clone.ContentLength = request.ContentLength;
            }
            return clone;
        }
    }
}
