using System.Configuration;
using System.Reflection;

namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    ///  Create all kinds of cryptographic algorithm intances.
    /// </summary>
    public static class CryptoFactory
    {
        #region Fields

        private static readonly string securityAss =
            ConfigurationManager.AppSettings["RenneDor.Ezsocio.SecurityAssembly"];
        private static readonly string symmetricAlgo =
            ConfigurationManager.AppSettings["RenneDor.Ezsocio.SymmetricAlgorithmType"];
        #endregion

        #region Public Method

        /// <summary>
        /// Creates the specific symmetric algorithm.from config file.
        /// </summary>
        /// <returns></returns>
        public static ICryptographyProvider SymmetricCreate()
        {
            var curAssembly = Assembly.Load(securityAss);
            var factory = (ISymmetricAlgorithmCreate)curAssembly.CreateInstance(symmetricAlgo);

            return factory.Create();
        }

        /// <summary>
        /// Creates the specific Hash algorithm.from config file.
        /// </summary>
        /// <returns></returns>
        public static ICryptographyProvider HashCreate()
        {
            return new HashAlgorithmProvider();
        }

        /// <summary>
        /// Give an empty implement for UnityContainer because it can't null-object an input parameter.
        /// </summary>
        /// <returns></returns>
        public static ICryptographyProvider NonCrptoCreate()
        {
            return new NonCryptoProvider();
        }
        #endregion
    }
}
