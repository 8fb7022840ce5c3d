/*
 * A view model that pairs an application setting with a read-only flag, the profile it is defined
 * for and the level at which it may be redefined. The stored level is checked against the
 * setting's DefinitionLevels flags on every read, not when it is assigned. The getter can
 * therefore report None even after another value was set.
 */
using MiroLin.Tech.BL.Settings;
using System.Web;

namespace MiroLin.Web.Models
{
    public class SettingModel : MiroLin.Tech.BL.ProductLogo.IProductLogoAttachment
    {
        // for All instances, it can be UserSettingModel and also GlobalSettingModel
        public bool ReadOnly { get; set; }
        public IAppSetting Setting { get; set; }
        // returns SettingDefLevel.None if user can't redefine.
        private SettingDefLevel _settingDefLevel;
        public SettingDefLevel SettingDefLevel
        {
            get
            {
                if (Setting == null)
                    return SettingDefLevel.None;

                switch (_settingDefLevel)
                {
                    case SettingDefLevel.None:
                    case SettingDefLevel.ShouldBeDefinedBeforeUse:
                        return _settingDefLevel;
                    case SettingDefLevel.Department:
                    case SettingDefLevel.EmployeeRole:
                    case SettingDefLevel.Employee:

                        // A level counts only if all its bits are among the setting's
                        // DefinitionLevels; for example, Employee stored for a setting that allows
                        // only Department reads back as None.
                        if ((Setting.DefinitionLevels & _settingDefLevel) == _settingDefLevel)
                            return _settingDefLevel;
                        else
                            break;
                }
                // Any other value, including a combination of flags, also reads as None.
                return SettingDefLevel.None;
            }
            set
            {
                _settingDefLevel = value;
            }
        }
        public string DefinedForProfile { get; set; }

        private SettingModel() { }

        public SettingModel(IAppSetting setting, bool readOnly, SettingDefLevel settingDefLevel, string definedForProfile = "0")
        {
            ReadOnly = readOnly;
            Setting = setting;
            SettingDefLevel = settingDefLevel;
            DefinedForProfile = definedForProfile;
        }
    }
}
