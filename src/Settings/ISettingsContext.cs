/*
 * Settings tied to one settings id. Reads and saves go through an ISettingsBehavior that callers
 * assign.
 */
using System;

namespace RenneDor.Ezsocio.Core.Settings
{
    /// <summary>
    /// 配置上下文
    /// </summary>
    public interface ISettingsContext
    {
        Guid SettingsId { get; set; }

        ISettingsBehavior SettingsBehavior { get; set; }

        object GetSettings();

        bool SaveSettings(object settings);

    }
}
