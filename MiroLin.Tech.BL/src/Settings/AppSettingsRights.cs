/*
 * Declares the CRUD rights on stored setting values (AppSettingStore), placed under the settings
 * node.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Rights on the global application settings.</summary>
    [MiroLin.Tools.ClassId("2F8C4A61-5B1E-4D93-A7C0-9E3D6B2F1A58")]
    public class AppSettingsRights : CrudRights<AppSettingStore>
    {
        public override string NodeName => SR.Settings;
    }
}
