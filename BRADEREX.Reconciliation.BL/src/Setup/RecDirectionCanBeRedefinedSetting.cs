using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecDirectionCanBeRedefinedSetting : BaseSetting<bool>
    {
        public RecDirectionCanBeRedefinedSetting() : base(
            new Guid("34B5A365-EE1F-49AD-B783-DD19351947ED"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            SR.Keys_SR.GetString, 
            "SettingsRecEngine",
            "SettingsNodeDirectionsCanBeRedefined",
            2)
        {
        }
        public override string Description
        {
            get
            {
                return SR.SettingsNodeDirectionsCanBeRedefinedHint + "<br/>" + SR.SettingsCanBeChangedBeforeRecResults;
            }
        }

        public override bool DefaultValue
            => false;

        public override bool IsEditable
            => !RecDirectionSetting.IsResultsExists();

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
