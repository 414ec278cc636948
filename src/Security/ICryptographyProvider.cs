namespace RenneDor.Ezsocio.Core.Security
{
    public interface ICryptographyProvider
    {
        /// <summary>
        /// 数据加密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        string Encrypting(string source);
        /// <summary>
        /// 数据解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        string Decrypting(string source);
    }
}
