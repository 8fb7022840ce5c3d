/*
 * Declares a view-model configurator for RcnByCreationCashFlowVM with long keys that adds nothing
 * to the base.
 */
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class RcnByCreationCashFlowVMonfigurator : ViewModelConfigurator<RcnByCreationCashFlowVM, long>
    {
    }
}
