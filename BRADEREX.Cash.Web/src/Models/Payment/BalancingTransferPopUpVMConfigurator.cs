/*
 * Adapts the balancing-transfer view-model configurator for a pop-up. Creation and modification
 * timestamps are skipped in addition to the base skips. The audit and setup pages are overridden
 * with empty bodies, so their base versions do not run and the counters i and pi come back
 * unchanged.
 */
using System.Linq.Expressions;
using System.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.Payment;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferPopUpVMConfigurator : BalancingTransferViewModelConfigurator
    {
        protected override void ConfigurePropertiesToSkip()
        {
            // The base runs first so its skip list is kept and only these two timestamps are
            // added.
            base.ConfigurePropertiesToSkip();
            Define(e => e.Entity.CreationDateTime).SetToSkip();
            Define(e => e.Entity.ModificationDateTime).SetToSkip();
        }        
        
        protected override void ConfigureAuditPage(ref int i, ref int pi, PageGroup pageGroup)
        {
        }

        protected override void ConfigureSetupPage(ref int i, ref int pi, PageGroup pageGroup)
        {
        }
    }
}
