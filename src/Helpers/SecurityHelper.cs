/*
 * Fills a byte array from the cryptographic generator and maps each byte to one of the 62 letters
 * and digits.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZalriVo.DeviceCheck.Helpers
{
    public static class SecurityHelper
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A random key of letters and digits, e.g. "aZ3kP0qLm7" for length 10.
        /// </summary>
        public static string CreateRandomStringKey(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }

            var key = new StringBuilder(length);
            foreach (var b in bytes)
            {
                // The remainder picks the character: byte 200 gives 200 % 62 = 14, which is 'O'; a
                // length of 0 returns an empty string.
                key.Append(Characters[b % Characters.Length]);
            }

            return key.ToString();
        }
    }
}
