/*
 * Prepares a short-term transaction read from JSON for import by reconnecting it to entities held
 * by the import context. The single override runs per imported entity. It clears the transaction's
 * own Id and number, passes each child collection to the context keyed by Id, and replaces each
 * single reference (type, quotation places, currency, parties, accounts) with whatever the context
 * returns. The generic constraints ensure the transaction type exposes every collection and nested
 * member the method touches.
 */
namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using MiroLin.BL;
    using MiroLin.Tech.BL.ExportImport.JSON;

    public class ShortTermJSONImportExportProcessor<TTrn, TSchedule, TTax, TFee, TPenalty>
        : JSONImportExportProcessor<TTrn, long>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, IShortTermTransaction,
            ITrnWithTaxes<TTrn, TTax>, ITrnWithFlatFees<TTrn, TFee>, ITrnWithPenalties<TTrn, TPenalty>, ITrnWithSchedule<TSchedule>,
            ITrnWithGlobalSchedule<TSchedule>
        where TSchedule : RALRENEX.BL.Schedule.PaymentScheduleBase<TSchedule,TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>

    {
        #region Methods

        /// <summary>
        /// Only importContext is used here; the config item, storage and import model parameters
        /// are ignored.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<TTrn, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, MiroLin.BL.Serialization.JSONStorage storage, JsonImportDetailsModel importModel, MiroLin.Tech.BL.ExportImport.Excel.ImportContext importContext)
        {
            // A missing context throws. A missing wrapper or entity, checked next, makes the
            // method return without changing anything.
            if (importContext == null)
            {
                throw new System.ArgumentNullException(nameof(importContext));
            }

            var trn = entityWithExtenders?.Entity;

            if (trn == null)
            {
                return;
            }

            // Zeroing the Id drops the key carried in the JSON before any collection is processed,
            // so the children are handed a parent whose Id is 0.
            trn.Id = 0;

            // Each child collection is passed with its Id as key. Schedule and GlobalSchedule
            // share the TSchedule type but are handled as separate collections.
            importContext.ResolveCollection<TTrn, CashFlow>(trn, e=> e.CashFlows, r => r.Id
                );

            importContext.ResolveCollection<TTrn, TFee>(trn, e => e.Fees, r => r.Id
                );

            importContext.ResolveCollection<TTrn, TPenalty>(trn, e => e.Penalties, r => r.Id
                );

            importContext.ResolveCollection<TTrn, TTax>(trn, e => e.Taxes, r => r.Id
                );

            importContext.ResolveCollection<TTrn, TSchedule>(trn, e => e.Schedule, r => r.Id
                );

            importContext.ResolveCollection<TTrn, TSchedule>(trn, e => e.GlobalSchedule, r => r.Id
                );

            // Each single reference is overwritten by the value the context returns, so whatever
            // comes back replaces the deserialized object.
            trn.GeneralInfo.Type = importContext.ResolveEntity<RALRENEX.BL.Setup.Transaction.DITransactionType>(trn.GeneralInfo.Type, f => f.Code);   // BaseTransactionType

            // The source transaction number is cleared rather than imported.
            trn.GeneralInfo.TrnNumber = null;


            // Quotation places are keyed by Code, like the transaction type, while the currency,
            // parties and accounts below are keyed by Id.
            trn.Setup.BankQPs.Amortization = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(
                trn.Setup.BankQPs.Amortization, f => f.Code);


            trn.Setup.BankQPs.Fee = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(
                trn.Setup.BankQPs.Fee, f => f.Code);


            trn.Setup.BankQPs.Initial = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(
                trn.Setup.BankQPs.Initial, f => f.Code);


            trn.Setup.BankQPs.Interest = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(
                trn.Setup.BankQPs.Interest, f => f.Code);


            trn.Setup.BankQPs.Tax = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(trn.Setup.BankQPs.Tax, f => f.Code);


            trn.Properties.TrnCcy = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.Currency>(trn.Properties.TrnCcy, f => f.Id);


            trn.Participants.Company = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.Company2DI>(trn.Participants.Company, f => f.Id);


            trn.Participants.Counterparty = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.PartyBase2DI>(trn.Participants.Counterparty, f => f.Id);


            trn.Participants.Intermediary = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.PartyBase2DI>(trn.Participants.Intermediary, f => f.Id);


            trn.Accounts.ExternalAccount = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.AccountBase2DI>(trn.Accounts.ExternalAccount, f => f.Id);


            trn.Accounts.BankAccounts.Amortization = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(trn.Accounts.BankAccounts.Amortization, f => f.Id);


            trn.Accounts.BankAccounts.Fee = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(trn.Accounts.BankAccounts.Fee, f => f.Id);


            trn.Accounts.BankAccounts.Initial = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(trn.Accounts.BankAccounts.Initial, f => f.Id);


            trn.Accounts.BankAccounts.Interest = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(trn.Accounts.BankAccounts.Interest, f => f.Id);


            trn.Accounts.BankAccounts.Tax = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(trn.Accounts.BankAccounts.Tax, f => f.Id);

            
        }

        #endregion
    }
}
