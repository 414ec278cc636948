namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// HASH算法类型枚举
    /// </summary>
    public enum HashAlgorithmType
    {
        /// <summary>
        /// SHA1
        /// </summary>
        HashSHA1,
        /// <summary>
        /// MD5
        /// </summary>
        HashMD5,
        /// <summary>
        /// 3DES
        /// </summary>
        Hash3DES

    }
}
