using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Linq;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecReversAmountsCancelationBTCSetting : BaseSetting<BnkUndefinedStatementSettingType>
    {
        public RecReversAmountsCancelationBTCSetting() : base(
            new Guid("5E60C7AE-CC01-401A-89D9-D289147DE025"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsImport",
            "SettingReversAmountsCancelationBTC",
            4)
        {
        }

        public override BnkUndefinedStatementSettingType DefaultValue
            =>  new BnkUndefinedStatementSettingType(null);

        protected override string ValueToString(BnkUndefinedStatementSettingType value) 
            => value?.Text;

        public override BnkUndefinedStatementSettingType ValueFromString(string str)
        {
            if (str is null)
                return null;
            else
                return new BnkUndefinedStatementSettingType(
                    IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.
                    FirstOrDefault(x => x.Code.Equals(str)));
        }

        public override AppSettingType AppSettingType => AppSettingType.BnkStatementType;
    } 
}
