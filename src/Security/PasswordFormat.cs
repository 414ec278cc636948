namespace RenneDor.Ezsocio.Core.Security
{
    /// <summary>
    /// 密码存储格式枚举
    /// </summary>
    public enum PasswordFormat
    {
        /// <summary>
        /// 明文存储
        /// </summary>
        Clear,
        /// <summary>
        /// 加密存储
        /// </summary>
        Encrypted,
        /// <summary>
        /// 哈希算法存储
        /// </summary>
        Hashed

    }
}
