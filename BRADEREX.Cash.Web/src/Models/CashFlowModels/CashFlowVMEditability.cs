using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.RecEngine;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMEditability : RcnStatementEditability<CashFlowVM> {


        protected override IEntityEditabilityBuilderInitial<CashFlowVM> Configure() {
            // No rule for a flow from a year-end or reconciliation rollover (IsFromPYERollover, IsFromReconRollover): this
            // version's cash flow has no rollover under any name (its origins hold none), so only the statements' rule stands.
            return base.Configure();

        }
    }
}
