/*
 * Factory contract returning a provider that encrypts and decrypts strings.
 */
namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// 对称加密算法创建
    /// </summary>
    public interface ISymmetricAlgorithmCreate
    {
        ICryptographyProvider Create();
    }
}
