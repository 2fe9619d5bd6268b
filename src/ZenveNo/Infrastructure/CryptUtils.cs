/*
 * Produces a keyed HMAC-SHA256 digest of a string as 64 lower-case hex characters, for callers
 * that need a text signature of a value.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZenveNo.Infrastructure
{
    public static class CryptUtils
    {
        /// <summary>
        /// HMAC-SHA256 of value (UTF-8) keyed with key (UTF-8), as lower-case hex.
        /// </summary>
        public static string ComputeHash(string value, string key)
        {
            // A null key or value is treated as the empty string instead of being passed on as
            // null.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? "")))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(value ?? ""));
                var hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
