/*
 * Defines how BnkFileStatementEntry objects are compared by the entity tree comparer. Init builds
 * one sort group from property selector expressions and registers it with the base class. The
 * selectors cover the parent statement, payment and amount data, booking and value dates, bank
 * transaction codes, references, import and audit fields, the six additional information fields
 * and, last, the entry details.
 */
using MiroLin.Tech.BL.EntityTree;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// مقارن هرمي لـ BnkFileStatementEntry
    /// </summary>
    public class BnkFileStatementEntryTreeComparer : EntityTreeComparer<BnkFileStatementEntry>
    {
        /// <summary>
        /// تهيئة القواعد
        /// </summary>
        protected override void Init()
        {
            // Every property below goes into this single group, so they are registered together as
            // one rule rather than as separate rules.
            EntityTreeSortGroup<BnkFileStatementEntry> rule = new EntityTreeSortGroup<BnkFileStatementEntry>();

            // Each selector is an expression naming one member of the entry; a member left out of
            // this list plays no part in the rule.
            rule.AddProperty(e => e.ParentStatement);
            rule.AddProperty(e => e.PaymentInformationId);
            rule.AddProperty(e => e.Currency);
            rule.AddProperty(e => e.CreditIndicator);
            rule.AddProperty(e => e.ReversalIndicator);
            rule.AddProperty(e => e.Amount);
            rule.AddProperty(e => e.BookingDateTime);
            rule.AddProperty(e => e.ValueDateTime);
            rule.AddProperty(e => e.BankTransactionCode);
            rule.AddProperty(e => e.BankTransactionFamilyCode);
            rule.AddProperty(e => e.BankTransactionSubFamilyCode);
            rule.AddProperty(e => e.BankTransactionLocalCode);
            rule.AddProperty(e => e.AdditionalInformation);
            rule.AddProperty(e => e.Subjecttofees);
            rule.AddProperty(e => e.AccountServicerReference);
            rule.AddProperty(e => e.AccountServicerReference2);
            rule.AddProperty(e => e.NumberOfTransactions);            
            rule.AddProperty(e => e.AdditionalTransactionInfo);
            rule.AddProperty(e => e.StatementEntryId);
            rule.AddProperty(e => e.ImportLog);
            rule.AddProperty(e => e.CreationDateTime);
            rule.AddProperty(e => e.ModificationDateTime);
            rule.AddProperty(e => e.AdditionalInformation1);
            rule.AddProperty(e => e.AdditionalInformation2);
            rule.AddProperty(e => e.AdditionalInformation3);
            rule.AddProperty(e => e.AdditionalInformation4);
            rule.AddProperty(e => e.AdditionalInformation5);
            rule.AddProperty(e => e.AdditionalInformation6);

            // EntryDetails is added last, after the audit timestamps and the numbered additional
            // information fields.
            rule.AddProperty(e => e.EntryDetails);

            // The group is a local variable, so it takes effect only through this call; it must
            // come after every AddProperty call.
            this.AddBeforeOtherGroup(rule);
        }
    }
}
