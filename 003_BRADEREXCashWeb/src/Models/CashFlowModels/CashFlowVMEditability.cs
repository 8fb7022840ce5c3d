using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.RecEngine;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMEditability : RcnStatementEditability<CashFlowVM> {


        protected override IEntityEditabilityBuilderInitial<CashFlowVM> Configure() {
            return base.Configure()
                .SetRule2BeReadOnly(Term(t => t.IsFromPYERollover || t.IsFromReconRollover), 1)
                .ApplyAlways()
                .ForFields(
                    t => t.BudgetCode,
                    t => t.Description,
                    t => t.Reference,
                    t => t.Number,
                    t => t.FlowCode
                )
                .WithExplainMessage(SR.ValidationErrUpdateReconciledSt);

        }
    }
}
