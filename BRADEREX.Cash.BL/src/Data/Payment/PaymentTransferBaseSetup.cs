/*
 * Holds, as one entity with a long key, the values a payment transfer carries to the bank, grouped
 * by party: issuing and debtor agents, initiating party, debtor and its accounts, beneficiary,
 * creditor with its agent and account, then account details and economic data. Most values are
 * plain strings that this class neither checks nor formats. A few are references to GeneralSetup
 * entities or to an account-ID type instead.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// The setup data a payment transfer is sent to the bank with (parties, accounts, agents), kept as
    /// text the way the banking service receives it; PaymentTransferSetupMapperBase maps it to and from the JSON.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("SetupData", typeof(SR))]
    public class PaymentTransferBaseSetup : Entity<long>
    {
        /// <summary>
        /// All values in this block are strings, so a BIC or a name is stored exactly as given,
        /// with no format check here.
        /// </summary>
        public virtual string IssuingAgentBIC { get; set; }
        public virtual string DebtorAgentName { get; set; }
        public virtual string DebtorAgentBIC { get; set; }
        public virtual string InitPartyName { get; set; }
        public virtual string InitPartyNationalId { get; set; }
        public virtual string InitPartyIdType { get; set; }
        public virtual string InitPartyPostalCode { get; set; }
        public virtual string InitPartyCountryCode { get; set; }
        public virtual string DebtorName { get; set; }
        public virtual string DebtorAdressLine1 { get; set; }
        public virtual string DebtorAdressLine2 { get; set; }
        public virtual string DebtorTown { get; set; }
        /// <summary>
        /// DebNonResident is held as a string, not a flag, and CreNonResident further down works
        /// the same way.
        /// </summary>
        public virtual string DebNonResident { get; set; }
        public virtual string DebtorAcctCurrency { get; set; }
        public virtual string DebtorPostalCode { get; set; }
        public virtual string DebtorCountryCode { get; set; }
        public virtual string DebtorIdType { get; set; }
        public virtual string DebtorId { get; set; }
        public virtual string DebAccCountryCode { get; set; }
        public virtual string DebtorAcctId { get; set; }
        public virtual string DebtorAcctType { get; set; }
        /// <summary>
        /// The charges account is kept apart from the debtor account, and each has its own id and
        /// type strings.
        /// </summary>
        public virtual string ChargesAcctId { get; set; }
        public virtual string ChargesAcctType { get; set; }
        public virtual string BeneficiaryCode { get; set; }
        public virtual string BeneficiaryName { get; set; }
        public virtual string BeneficiaryPostalCode { get; set; }
        public virtual string BenCountryCode { get; set; }
        public virtual string BeneficiaryNationalId { get; set; }
        public virtual string BeneficiaryTypeId { get; set; }
        /// <summary>
        /// Unlike the strings around it, the beneficiary's identifier type is a reference to a
        /// GeneralSetup entity.
        /// </summary>
        public virtual GeneralSetup.BL.IdentifierType BeneficiaryIdentifier { get; set; }
        public virtual string CreditorCode { get; set; }
        public virtual string CreditorName { get; set; }
        public virtual string CreditorAdressLine1 { get; set; }
        public virtual string CreditorAdressLine2 { get; set; }
        public virtual string CreditorPostalCode { get; set; }
        public virtual string CreditorTown { get; set; }
        public virtual string CreditorCountryCode { get; set; }
        public virtual string CreNonResident { get; set; }
        public virtual string CreditorAgtBIC { get; set; }
        public virtual string CreditorAgtCountryCode { get; set; }
        public virtual string CreditorAcctId { get; set; }
        /// <summary>
        /// The creditor account type uses the IBAN validation's AccountIDType rather than a string,
        /// unlike DebtorAcctType.
        /// </summary>
        public virtual MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType CreditorAcctType { get; set; }
        /// <summary>
        /// From here the block mixes strings with Country, Currency and AccountFormat references
        /// from GeneralSetup.
        /// </summary>
        public virtual GeneralSetup.BL.Country CpCountry { get; set; }
        public virtual string NationalIdentifier { get; set; }
        public virtual string AccDescription { get; set; }
        public virtual GeneralSetup.BL.Country AccBranchCountry { get; set; }
        public virtual GeneralSetup.BL.Currency AccCurrency { get; set; }
        public virtual GeneralSetup.BL.AccountFormat Format { get; set; }
        /// <summary>
        /// The decimal count of the transaction amount is also a string, so any use of it as a
        /// number must parse it first.
        /// </summary>
        public virtual string TrnAmountDecNb { get; set; }
        public virtual string EconomicReason { get; set; }
        public virtual string EconomicCountry { get; set; }
    }
}
