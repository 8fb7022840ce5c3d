/*
 * Declares a bank file statement entry entity that adds transaction codes, free-text information
 * lines, references and a transaction count to the shared statement entry base.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Captions resolve through SR, and the entity is listed under the bank area category with all
    /// usages allowed.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("0C89DF3B-D83D-4B6B-ACF8-F24E4A1737B8")]
    [EntityCategory(typeof(BankAreaCategoryStp), EntityUsage.AllPossible, false, 100)]
    public class BnkFileStatementEntry : FileStatementEntryBase<BnkFileStatement, BnkFileStatementEntry, 
        BnkFileStatementEntryDetails>
    {
        /// <summary>
        /// Family, sub-family and local codes are stored as separate strings, with nothing here
        /// checking them against each other.
        /// </summary>
        public virtual string BankTransactionFamilyCode { get; set; }
        public virtual string BankTransactionSubFamilyCode { get; set; }
        public virtual string BankTransactionLocalCode { get; set; }
        /// <summary>
        /// This field is shown under the shared Description label.
        /// </summary>
        [Display(Name = nameof(SR.Description), ResourceType = typeof(SR))]
        public virtual string AdditionalInformation { get; set; }
        /// <summary>
        /// These numbered fields have no Display attribute, unlike the unnumbered
        /// AdditionalInformation above.
        /// </summary>
        public virtual string AdditionalInformation1 { get; set; }
        public virtual string AdditionalInformation2 { get; set; }
        public virtual string AdditionalInformation3 { get; set; }
        public virtual string AdditionalInformation4 { get; set; }
        public virtual string AdditionalInformation5 { get; set; }
        public virtual string AdditionalInformation6 { get; set; }
        public virtual string Subjecttofees { get; set; }
        public virtual string PaymentInformationId { get; set; }
        /// <summary>
        /// Both servicer references are plain strings with no validation here.
        /// </summary>
        public virtual string AccountServicerReference { get; set; }
        public virtual string AccountServicerReference2 { get; set; }
        /// <summary>
        /// Nullable, so an entry without a transaction count stays distinct from zero.
        /// </summary>
        public virtual long? NumberOfTransactions { get; set; }
        public virtual string AdditionalTransactionInfo { get; set; }
    }
}
