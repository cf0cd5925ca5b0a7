/*
 * Builds a decimal tracking string by seeding Random from cryptographic bytes mixed with the
 * clock, optionally behind a prefix.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Galnelin.Executables.N100003a.Processing
{
    internal static class TrackingGenerator
    {
        internal static string GenerateTrackingNumber()
        {
            var crypt = new RNGCryptoServiceProvider();
            var bytes = new byte[32];
            crypt.GetBytes(bytes);
            crypt.Dispose();
            // The last eight random bytes make the seed.
            long seed = 0;
            for (int i = 0; i < bytes.Length; i++)
                seed = (seed << 8) | bytes[i];
            // Masking to 31 bits makes the int cast non-negative.
            var rnd = new Random((int)((seed ^ DateTime.Now.Ticks) & 0x7FFFFFFF));
            // Next() yields 0 to Int32.MaxValue−1, so the result has 1 to 10 digits with no
            // padding.
            return rnd.Next().ToString();
        }
        internal static string GenerateTrackingNumber(string prefix)
        {
            return prefix + GenerateTrackingNumber();
        }
    }
}
