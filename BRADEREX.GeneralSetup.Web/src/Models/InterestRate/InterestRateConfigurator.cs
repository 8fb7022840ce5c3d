/*
 * Gives the three nullable rate fields of the batch-edit view model six decimal places, so a
 * borrower rate of 1.25 is shown as 1.250000.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Web.ViewModels;

namespace BRADEREX.GeneralSetup.Web.Models.InterestRate
{
    public class InterestRateConfigurator : EntityConfiguration<InterestRateBatchEditVM>
    {
        protected override void Initialize()
        {
            base.Initialize();
            this.Define(e => e.BorrowerNullable).SetDecimals(6);
            this.Define(e => e.LenderNullable).SetDecimals(6);
            this.Define(e => e.AverageNullable).SetDecimals(6);
        }

    }
}
