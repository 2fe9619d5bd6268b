using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace ZenveNo.UILayouts.ControlLayout
{
    /// <summary>
    /// The attributes of one product layout control (Key, Name, Text, Image, Visible, Checked ...),
    /// plus the image that an http(s) Image attribute names once it has been fetched.
    /// </summary>
    public class ControlSettings
    {
        private readonly Dictionary<string, string> _attributes;

        private Thread _imageFetch;

        private volatile Image _image;

        public ControlSettings(Dictionary<string, string> attributes)
        {
            _attributes = attributes ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// The raw Checked attribute, or "" when it is missing.
        /// </summary>
        public string Checked()
        {
            return GetAttribute("Checked");
        }

        /// <summary>
        /// The value of an attribute, or "" when it is missing.
        /// </summary>
        internal string GetAttribute(string name)
        {
            string value;
            return _attributes.TryGetValue(name, out value) && value != null ? value : string.Empty;
        }

        /// <summary>
        /// The fetched image, or null while it is not (yet) fetched.
        /// </summary>
        internal Image Image
        {
            get { return _image; }
        }

        /// <summary>
        /// Starts fetching the Image URL in the background; only once, and only for http(s) URLs.
        /// </summary>
        internal void FetchImage()
        {
            string url = GetAttribute("Image");
            if (_imageFetch != null ||
                !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                  url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            _imageFetch = new Thread(() =>
            {
                try
                {
                    using (var client = new WebClient())
                    using (var stream = new MemoryStream(client.DownloadData(url)))
                    using (var image = Image.FromStream(stream))
                    {
                        // A copy, so the image does not depend on the stream that is disposed here.
                        _image = new Bitmap(image);
                    }
                }
                catch (Exception)
                {
                    // A failed fetch leaves the image empty; the layout shows without it.
                }
            });
            _imageFetch.IsBackground = true;
            _imageFetch.Start();
        }

        /// <summary>
        /// Waits up to ms for the image fetch; true when there is none or it has ended.
        /// </summary>
        internal bool WaitForImage(int ms)
        {
            return _imageFetch == null || _imageFetch.Join(Math.Max(ms, 0));
        }
    }
}
