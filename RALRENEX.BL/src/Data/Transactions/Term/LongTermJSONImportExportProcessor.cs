/*
 * Prepares a deserialized long-term term transaction for import by overriding the base JSON
 * processor's hook for referenced entities. It clears the keys that must not carry over from the
 * exported copy, then passes each owned collection and each referenced setup entity through the
 * import context. Collections are keyed by element Id, the transaction type and quotation places
 * are matched by Code, and currencies, parties and accounts are matched by Id. The entity is
 * changed in place, and each resolved value is written back over the property it came from.
 */
using System;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tools;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions.Term
{
    /// <summary>
    /// The constraints on TTrn require it to expose taxes, flat fees, penalties, a schedule and a
    /// global schedule, which is what lets the override reach Fees, Taxes, Penalties, Schedule and
    /// GlobalSchedule with typed elements; TSetup must also have a parameterless constructor.
    /// </summary>
    public class LongTermJSONImportExportProcessor<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> : JSONImportExportProcessor<TTrn, long>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, ITermTransaction<TTrn, TSetup, TPayment> 
                     , ITrnWithTaxes<TTrn,TTax>
                     , ITrnWithFlatFees<TTrn, TFee>
                     , ITrnWithPenalties<TTrn, TPenalty>
                     , ITrnWithSchedule<TSchedule>
                     , ITrnWithGlobalSchedule<TSchedule>
        where TSchedule : RALRENEX.BL.Schedule.PaymentScheduleBase <TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
    {

        /// <summary>
        /// Nested objects such as GeneralInfo, Setup.BankQPs, Setup.Payments, Participants and
        /// Accounts are dereferenced without null checks, so the deserialized entity must arrive
        /// with them populated.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<TTrn, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // A missing context is an error, but a missing entity wrapper is skipped silently, so
            // the context check must come first.
            if (importContext == null)
                throw new ArgumentNullException("importContext");

            if (entityWithExtenders == null)
                return;

            // Zeroing the Id keeps the imported transaction from carrying the source record's key.
            entityWithExtenders.Entity.Id = 0;

            // Cash flows, fees, penalties and taxes are each resolved by element Id; the schedule
            // and global schedule both hold TSchedule items and are resolved separately.
            importContext.ResolveCollection<TTrn, BRADEREX.Cash.BL.Data.CashFlow>(entityWithExtenders.Entity, e=>e.CashFlows, r=>r.Id);
            importContext.ResolveCollection<TTrn, TFee>(entityWithExtenders.Entity, e => e.Fees, r => r.Id);
            importContext.ResolveCollection<TTrn, TPenalty>(entityWithExtenders.Entity, e => e.Penalties, r => r.Id);
            importContext.ResolveCollection<TTrn, TTax>(entityWithExtenders.Entity, e => e.Taxes, r => r.Id);
            importContext.ResolveCollection<TTrn, TSchedule>(entityWithExtenders.Entity, e => e.Schedule, r => r.Id);
            importContext.ResolveCollection<TTrn, TSchedule>(entityWithExtenders.Entity, e => e.GlobalSchedule, r => r.Id);

            // The transaction type is matched by its Code rather than its Id.
            entityWithExtenders.Entity.GeneralInfo.Type = importContext.ResolveEntity<RALRENEX.BL.Setup.Transaction.DITransactionType>(entityWithExtenders.Entity.GeneralInfo.Type, f =>f.Code, true);
            // The source transaction number is dropped instead of being copied onto the imported
            // transaction.
            entityWithExtenders.Entity.GeneralInfo.TrnNumber = null;

            // All five bank quotation places (amortization, fee, initial, interest, tax) are
            // matched by Code, the same way as the transaction type.
            entityWithExtenders.Entity.Setup.BankQPs.Amortization = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(entityWithExtenders.Entity.Setup.BankQPs.Amortization, f => f.Code, true);
            entityWithExtenders.Entity.Setup.BankQPs.Fee = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(entityWithExtenders.Entity.Setup.BankQPs.Fee, f => f.Code, true);
            entityWithExtenders.Entity.Setup.BankQPs.Initial = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(entityWithExtenders.Entity.Setup.BankQPs.Initial, f => f.Code, true);
            entityWithExtenders.Entity.Setup.BankQPs.Interest = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(entityWithExtenders.Entity.Setup.BankQPs.Interest, f => f.Code, true);
            entityWithExtenders.Entity.Setup.BankQPs.Tax = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.QuotationPlace>(entityWithExtenders.Entity.Setup.BankQPs.Tax, f => f.Code, true);
            // The transaction currency is matched by Id, unlike the quotation places above.
            entityWithExtenders.Entity.Properties.TrnCcy = importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.Currency>(entityWithExtenders.Entity.Properties.TrnCcy, f => f.Id, true);


            // Each payment line gets the same treatment as its parent: its key is cleared and its
            // currency is resolved by Id. An empty payment list leaves nothing to do.
            entityWithExtenders.Entity.Setup.Payments.ForEach(i =>
            {
                i.Id = 0;
                i.Ccy= importContext.ResolveEntity<BRADEREX.GeneralSetup.BL.Currency>(i.Ccy, f => f.Id, true);
            });

            // Counterparty and intermediary share the PartyBase2DI lookup, while the company uses
            // Company2DI.
            entityWithExtenders.Entity.Participants.Company = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.Company2DI>(entityWithExtenders.Entity.Participants.Company, f => f.Id, true);
            entityWithExtenders.Entity.Participants.Counterparty = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.PartyBase2DI>(entityWithExtenders.Entity.Participants.Counterparty, f => f.Id, true);
            entityWithExtenders.Entity.Participants.Intermediary = importContext.ResolveEntity<RALRENEX.BL.Setup.Parties.PartyBase2DI>(entityWithExtenders.Entity.Participants.Intermediary, f => f.Id, true);
            // The external account uses AccountBase2DI, whereas the five bank accounts resolve as
            // Account2DI, all by Id.
            entityWithExtenders.Entity.Accounts.ExternalAccount = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.AccountBase2DI>(entityWithExtenders.Entity.Accounts.ExternalAccount, f => f.Id, true);
            entityWithExtenders.Entity.Accounts.BankAccounts.Amortization = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(entityWithExtenders.Entity.Accounts.BankAccounts.Amortization, f => f.Id, true);
            entityWithExtenders.Entity.Accounts.BankAccounts.Fee = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(entityWithExtenders.Entity.Accounts.BankAccounts.Fee, f => f.Id, true);
            entityWithExtenders.Entity.Accounts.BankAccounts.Initial = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(entityWithExtenders.Entity.Accounts.BankAccounts.Initial, f => f.Id, true);
            entityWithExtenders.Entity.Accounts.BankAccounts.Interest = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(entityWithExtenders.Entity.Accounts.BankAccounts.Interest, f => f.Id, true);
            entityWithExtenders.Entity.Accounts.BankAccounts.Tax = importContext.ResolveEntity<RALRENEX.BL.Setup.Accounts.Account2DI>(entityWithExtenders.Entity.Accounts.BankAccounts.Tax, f => f.Id, true);               
        }
    }
}
