/*
 * Factory that yields a string encryption provider backed by DESCryptoServiceProvider and exposed
 * through ICryptographyProvider.
 */
using System.Security.Cryptography;

namespace RenneDor.Ezsocio.Core.Security
{
    public class DESCreator : ISymmetricAlgorithmCreate
    {
        /// <summary>
        /// 工厂方法
        /// </summary>
        /// <returns></returns>
        public ICryptographyProvider Create()
        {
            return new SymmetricAlgorithmProvider<DESCryptoServiceProvider>();
        }
    }
}
