/*
 * Base for settings objects that hand storage to an ISettingsBehavior: GetSettings and
 * SaveSettings pass this instance's SettingsId to the behavior. SettingsBehavior must be assigned
 * before either call, or the call throws NullReferenceException.
 */
using System;

namespace RenneDor.Ezsocio.Core.Settings
{
    public abstract class SettingsBase : ISettingsContext
    {
        private Guid mSettingsId;

        public Guid SettingsId
        {
            get { return mSettingsId;}
            set { mSettingsId = value;}
        }

        private ISettingsBehavior mSettingsBehavior;

        public ISettingsBehavior SettingsBehavior
        {
            get { return mSettingsBehavior;}
            set { mSettingsBehavior = value;}
        }

        public object GetSettings()
        {
            return SettingsBehavior.GetSettings(SettingsId);
        }

        public bool SaveSettings(object settings)
        {
            return SettingsBehavior.SaveSettings(SettingsId, settings);
        }
    }
}
