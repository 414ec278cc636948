using System;
using System.Security.Cryptography;
using System.Text;

namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// The hash algorithm provider: SHA-256, Base64 encoded.
    /// </summary>
    public class HashAlgorithmProvider : ICryptographyProvider
    {
        /// <summary>
        /// Encryptonging the specified source.
        /// </summary>
        /// <param name="source">The source value to be encryot.</param>
        /// <returns>Encrypted result.</returns>
        public string Encrypting(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new InvalidOperationException("There is no encrypting target. ");
            }
            return Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(source)));
        }

        /// <summary>
        /// Decryptings the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The source unchanged, since a hash cannot be decrypted.</returns>
        public string Decrypting(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new InvalidOperationException("There is no decrypting target.");
            }
            return source;
        }
    }
}
