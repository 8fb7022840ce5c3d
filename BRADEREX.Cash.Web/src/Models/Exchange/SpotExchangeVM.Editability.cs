/*
 * Two editability definitions for the spot exchange view model: one inherits everything from the
 * generic transaction editability closed over spot exchange types, and the other builds explicit
 * read-only rules.
 */
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.BL.Validation.Editability;

namespace BRADEREX.Cash.Web.Models.Exchange
{
    public class SpotExchangeVM_Editability : TransactionCashFlowsGenerator_Editability<SpotExchangeVM,
        SpotExchangeGeneralInfo,
        SpotExchangeParticipants,
        SpotExchangeProperties,
        TransactionAdditionalInfo,
        CashTransactionType>
    {
    }

    public class SpotExchangeVMEditability : EntityEditabilityBuilder<SpotExchangeVM>
    {
        protected override IEntityEditabilityBuilderInitial<SpotExchangeVM> Configure()
        {
            // Once the transaction has actuals or a parent, every field except folder, portfolio,
            // reference and description becomes read-only, and the actual-flows error message
            // explains why.
            return SetRule2BeReadOnly(Term(t => t.HasActuals() || t.ParentTransaction != null))
                .ApplyAlways().ForAllFieldsExcept(s => s.Folder, s => s.Portfolio, s => s.Reference, s => s.Description)
                .WithExplainMessage(BRADEREX.Cash.BL.SR.ErrorCantUpdateTransactionWithActualFlows)
                .SetRule2BeReadOnly(Term(a => false))
                .ApplyAlways().ForFields(t => t.Files, t => t.Folder, t => t.Portfolio, t => t.Description, t => t.Reference, t => t.SideBPartyType, t => t.Category
                , t => t.TrnDirection, t => t.CntrvDirection, t => t.TrnIsDebit, t => t.CntrvIsDebit)
                .WithExplainMessage(string.Empty);
        }
    }
}
