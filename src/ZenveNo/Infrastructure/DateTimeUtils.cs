using System;

namespace ZenveNo.Infrastructure
{
    public static class DateTimeUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Milliseconds since the Unix epoch (UTC), now.
        /// </summary>
        public static long UnixTimeMSNow
        {
            get { return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds; }
        }
    }
}
