using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    /// <summary>
    /// Card of a cash flow, laid out by the conventions of entities with warnings and XEye state.
    /// </summary>
    public class CashFlowViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<CashFlowVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The reconciliation results are not edited on the card (as on the bank transaction's).
            Define(e => e.Entity.Results).SetToSkip();
            // Its generator is shown by its type and description (CashFlowGeneratorType, CashFlowGeneratorDesc), not as a card of its own:
            // a generated flow's generator is the concrete payment or transfer, which the flow's card has no configuration for.
            Define(e => e.Entity.Generator).SetToSkip();
            // The account's lookup holds its id (as on the bank transaction's card), its code beside it.
            Define(e => e.Entity.Account).SetLookupDisplayProperty(MiroLin.BL.PropertyPathInfo.Create<BRADEREX.Cash.BL.Setup.Account2Cash, string>(e => e.Master.Code));
        }
    }
}
