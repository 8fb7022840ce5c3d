using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    /// <summary>
    /// Card of a cash flow, laid out by the conventions of entities with warnings and XEye state.
    /// </summary>
    public class CashFlowViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<CashFlowVM, long>
    {
    }
}
