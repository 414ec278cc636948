using System;

namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// The hash algorithm provider, just a test provider.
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
            return source;
        }

        /// <summary>
        /// Decryptings the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>After decryting result.</returns>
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
