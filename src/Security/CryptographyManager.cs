/*
 * Encodes and decodes passwords through a provider that is chosen again on every call from
 * Utils.PasswordFormat.
 */
namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// 调用不同的加密类型，产生加密字符串
    /// </summary>
    public static class CryptographyManager
    {
        public static string EncodePassowrd(string plainText)
        {
            return LoadProvider().Encrypting(plainText);
        }
        /// <summary>
        /// Uses the same provider choice as encoding, so the stored format must match the current
        /// setting.
        /// </summary>
        public static string DecodePassword(string cypherText)
        {
            return LoadProvider().Decrypting(cypherText);
        }

        private static ICryptographyProvider LoadProvider()
        {
            ICryptographyProvider cryptoService;
            // Encrypted maps to the symmetric provider and Hashed to the hash provider; any other
            // value falls back to the non-crypto provider.
            switch (Utils.PasswordFormat)
            {
                case PasswordFormat.Encrypted:
                    cryptoService = CryptoFactory.SymmetricCreate();
                    break;
                case PasswordFormat.Hashed:
                    cryptoService = CryptoFactory.HashCreate();
                    break;
                default:
                    cryptoService = CryptoFactory.NonCrptoCreate();
                    break;
            }

            return cryptoService;
        }


    }
}
