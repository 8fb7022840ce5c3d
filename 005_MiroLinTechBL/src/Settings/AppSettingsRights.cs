using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Rights on the global application settings.</summary>
    public class AppSettingsRights : CrudRights<AppSettingStore>
    {
        public override string NodeName => SR.Settings;
    }
}
