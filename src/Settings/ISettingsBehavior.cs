using System;

namespace RenneDor.Ezsocio.Core.Settings
{
    /// <summary>
    /// 输入输出
    /// </summary>
    public interface ISettingsBehavior
    {
        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="id"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        bool SaveSettings(Guid id, Object settings);

        /// <summary>
        /// 得到配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        object GetSettings(Guid id);

    }
}
