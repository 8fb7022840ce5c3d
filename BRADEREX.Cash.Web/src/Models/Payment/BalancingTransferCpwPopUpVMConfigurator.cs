using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferCpwPopUpVMConfigurator : BalancingTransferViewModelConfigurator
    {
        protected override void ConfigurePropertiesToSkip()
        {
            // Base call first keeps every skip the standard balancing-transfer form defines; this
            // pop-up only adds the two timestamps.
            base.ConfigurePropertiesToSkip();
            this.Define(e => e.Entity.CreationDateTime).SetToSkip();
            this.Define(e => e.Entity.ModificationDateTime).SetToSkip();
        }
        /// <summary>
        /// Empty override, so the base audit page is never built for this pop-up; the ref counters
        /// i and pi stay unchanged, which keeps later page numbering contiguous.
        /// </summary>
        protected override void ConfigureAuditPage(ref int i, ref int pi, PageGroup pageGroup)
        {
        }
        /// <summary>
        /// Empty override leaves out the setup page the same way.
        /// </summary>
        protected override void ConfigureSetupPage(ref int i, ref int pi, PageGroup pageGroup)
        {
        }
    }
}
