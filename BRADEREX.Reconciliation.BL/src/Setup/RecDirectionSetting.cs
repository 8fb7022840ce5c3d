using BRADEREX.Reconciliation.BL.Data;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Linq;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecDirectionSetting : BaseSetting<RecDirectionOptions>
    {
        public RecDirectionSetting() : base(
            new Guid("811104A8-C7CA-4C2C-94F5-3FCC529EB5D2"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            SR.Keys_SR.GetString, 
            "SettingsRecEngine",
            "SettingsNodeDirections",
            1)
        {
        }

        public override string Description
        {
            get
            {
                return SR.SettingsNodeDirectionsHint + "<br/>" + SR.SettingsCanBeChangedBeforeRecResults;
            }
        }

        public override RecDirectionOptions DefaultValue
                => RecDirectionOptions.OppositDirection;

        internal static bool IsResultsExists()
        {
            using (IocContainer.Get<ISecurityManager>().ExecWitoutSBy)
                return IocContainer.Get<IRepository<RcnBnkGl2Bnk, long>>().Queryable.Any();
        }

        public override bool IsEditable
            => !IsResultsExists();

        public override RecDirectionOptions ValueFromString(string str)
            => FastEnum.Parse<RecDirectionOptions>(str, true);

    }
}
