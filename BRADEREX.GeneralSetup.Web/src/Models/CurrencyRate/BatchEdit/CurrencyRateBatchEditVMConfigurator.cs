/*
 * Configures the batch-edit currency rate view model after its base configuration, giving the
 * nullable ask, bid and average rate fields six decimal places each.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit
{
    using MiroLin.BL.EntityConfiguration;
    using MiroLin.BL.EntityConfiguration.Attributes;

    public class CurrencyRateBatchEditVMConfigurator : EntityConfiguration<CurrencyRateBatchEditVM>
    {
        protected override void Initialize()
        {
            base.Initialize();

            Define(e => e.AskNullable)
                .SetDecimals(6);

            Define(e => e.BidNullable)
                .SetDecimals(6);

            Define(e => e.AvgNullable)
                .SetDecimals(6);
        }
    }
}
