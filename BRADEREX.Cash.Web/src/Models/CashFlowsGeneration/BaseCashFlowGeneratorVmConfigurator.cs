using System.Web;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    public class BaseCashFlowGeneratorVmConfigurator<T> : EntityWithWarnAndXEyeViewModelConfigurator<T, long> where T : CashFlowsGenerator, IEntity<long>
    {
        protected override void InitializeCustomDisplay() {
            base.InitializeCustomDisplay();
            Define(e => e.Entity.CashFlows)
                .SetToSkip();
            Define(e => e.Entity.GeneratorDescription)
                .SetToSkip();

            Define(e => e.Entity.GenerateCashFlows)
                .SetToSkip();

            Define(e => e.Entity.SyncCashFlows)
                .SetHiddenInput(false);

            Define(e => e.Entity.IsDetailsDirty)
                .SetHiddenInput(false);
        }

        protected void SkipBaseAuditProperties() {
            Define(e => e.Entity.CreationDateTime).SetToSkip();
            Define(e => e.Entity.ModificationDateTime).SetToSkip();
            Define(e => e.Entity.ModifiedBy).SetToSkip();
        }
    }
}
