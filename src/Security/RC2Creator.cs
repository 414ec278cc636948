/*
 * Factory that returns a symmetric cryptography provider parameterised with the framework's
 * RC2CryptoServiceProvider.
 */
using System.Security.Cryptography;

namespace RenneDor.Ezsocio.Core.Security
{
    public class RC2Creator : ISymmetricAlgorithmCreate
    {
        public ICryptographyProvider Create()
        {
            return new SymmetricAlgorithmProvider<RC2CryptoServiceProvider>();
        }
    }
}
