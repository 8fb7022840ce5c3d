using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.Web.Models.Setup.Payment
{
    /// <summary>
    /// The transaction limits' grid: the reference currency the limits are expressed in (the default
    /// area's, as TransactionLimitsVM shows it on the card).
    /// </summary>
    public class TransactionLimitsFileConfig : BaseCalcFieldsConfig<TransactionLimits, short, object>
    {
        public IEntityViewColumnConfig ReferenceCurrency { get; } = CalculatedColumnConfig<TransactionLimits, short, object>.Create(
            new[] { SubPropertyConfig<TransactionLimits>.New(e => e.Id, false) },
            (p, _) => IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency?.Id,
            nameof(ReferenceCurrency), BL.SR.ReferenceCurrency);

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { ReferenceCurrency };
    }
}
