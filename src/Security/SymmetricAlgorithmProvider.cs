/*
 * Encrypts and decrypts strings with any SymmetricAlgorithm type that has a parameterless
 * constructor, such as DES or TripleDES. Plaintext is UTF-8 encoded and passed through an
 * encryptor or decryptor in CryptoTransform, and ciphertext is exchanged as Base64. The interface
 * methods use the Keys and IVs properties, which start as the ASCII bytes of two app settings
 * unless the constructor or setters replace them. One algorithm instance per provider creates a
 * fresh transform on each call.
 */
using System;
using System.Configuration;
using System.Text;
using System.Security.Cryptography;
using System.IO;


namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// 对称密码算法,DES或者TripleDES加解密接口实现
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SymmetricAlgorithmProvider<T> : ICryptographyProvider where T :SymmetricAlgorithm ,new ()
    {
        #region 字段
        /// <summary>
        /// 对称加解密算法
        /// </summary>
        private T provider = new T();
        /// <summary>
        /// 默认密钥,取自配置RenneDor.Ezsocio.SymmetricKey
        /// </summary>
        private byte[] bKeys = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["RenneDor.Ezsocio.SymmetricKey"]);
        /// <summary>
        /// 默认初始化向量,取自配置RenneDor.Ezsocio.SymmetricIV
        /// </summary>
        private byte[] bIVs = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["RenneDor.Ezsocio.SymmetricIV"]); 
        #endregion
        /// <summary>
        /// Keeps the key and IV that the field initializers read from configuration.
        /// </summary>
        public SymmetricAlgorithmProvider()
        {
        }

        /// <summary>
        /// Field initializers run before this body, so both app settings are still read, and must
        /// be present, before these arrays replace them.
        /// </summary>
        public SymmetricAlgorithmProvider(byte[] keys, byte[] ivs)
        {
            bKeys = keys;
            bIVs = ivs;
        }
        #region properties

        /// <summary>
        /// 密钥
        /// </summary>
        public byte[] Keys
        {
            get
            {
                return bKeys;
            }
            set
            {
                bKeys = value;
            }
        }

        /// <summary>
        /// 初始化向量
        /// </summary>
        public byte[] IVs
        {
            get
            {
                return bIVs;
            }
            set
            {
                bIVs = value;
            }
        } 
        #endregion
        #region Members of ICryptograghyProvider

        /// <summary>
        /// 加密源
        /// </summary>
        /// <param name="source"></param>
        /// <returns>返回加密结果，已Base64方式编码</returns>
        public string Encrypting(string source)
        {
            // Uses whatever Keys and IVs hold at call time; Decrypting recovers the text only with
            // the same pair.
            return this.Encrypting(source, Keys, IVs);
        }

        /// <summary>
        /// 解密源
        /// </summary>
        /// <param name="source"></param>
        /// <returns>返回正文结果</returns>
        public string Decrypting(string source)
        {
            return this.Decrypting(source, Keys, IVs);
        }

        #endregion

        /// <summary>
        /// keys and ivs override the stored pair for this call only and must have lengths the
        /// algorithm accepts, or CreateEncryptor throws.
        /// </summary>
        public string Encrypting(string source, byte[] keys, byte[] ivs)
        {
            
            byte[] result = CryptoTransform(provider.CreateEncryptor(keys, ivs), Encoding.UTF8.GetBytes(source));
            return Convert.ToBase64String(result);
        }
        public string Decrypting(string source, byte[] keys, byte[] ivs)
        {
            
            // Reverses Encrypting: Base64 back to bytes, decrypt, then UTF-8 decode; input that is
            // not valid Base64 throws FormatException.
            byte[] result = CryptoTransform(provider.CreateDecryptor(keys, ivs), Convert.FromBase64String(source));
            return Encoding.UTF8.GetString(result); 
        }

        /// <summary>
        /// Writes the whole input through a write-mode CryptoStream into memory; FlushFinalBlock
        /// emits the last padded block, and without it the final partial block would be missing
        /// from the output.
        /// </summary>
        private byte[] CryptoTransform(ICryptoTransform cryptoTransform,byte[] bSrcs)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, cryptoTransform,
         CryptoStreamMode.Write);

           

            try
            {
                 cs.Write(bSrcs, 0, bSrcs.Length);
                 cs.FlushFinalBlock();
                 ms.Position = 0;
               
            }
            finally
            {
                ms.Close();
                cs.Close();
            }
            // MemoryStream.ToArray still returns the buffered bytes after the stream is closed, so
            // reading after the finally block is valid.
            return ms.ToArray();

            
        }
        private void Init()
        {
            provider.GenerateKey();
            provider.GenerateIV();
        }
    }
}
