using System;

namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// 没有加密算法的加解密接口实现
    /// </summary>
    public class NonCryptoProvider : ICryptographyProvider
    {
        #region ICryptographyProvider 成员

        /// <summary>
        /// 加密源
        /// </summary>
        /// <param name="source"></param>
        /// <returns>返回原文</returns>
        public string Encrypting(string source)
        {
            return source;
        }

        /// <summary>
        /// 解密源
        /// </summary>
        /// <param name="source"></param>
        /// <returns>无加密算法不支持解密方法</returns>
        public string Decrypting(string source)
        {
            throw new Exception("");
        }

        #endregion
    }
}
