/*
 * Holds the parsed data in two branches. Statements nest entries, and entries nest entry details;
 * these three levels derive from DTSEntity and carry the parser's problems, which SetErrors writes
 * into one shared text. Billing statement groups nest billing statements, which nest currency
 * exchanges, compensations and services, and a service nests its tax identifications; none of
 * these keeps errors. Every value-typed field is nullable, so a missing value stays null rather
 * than becoming zero or false.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MiroLin.Tech.BL.ExportImport;

/// <summary>Parsed bank file: statements or billing statement groups, as the importers map them onto entities.</summary>
public class DTSRootObject
{
	/// <summary>
	/// These are kept as text; nothing in this type converts or checks them.
	/// </summary>
	public string GenericType { get; set; } public string SourceType { get; set; } public string ReportIdentification { get; set; }
	/// <summary>
	/// Either list may stay null when the file lacks that part; unlike Errors, the lists are not
	/// created by default.
	/// </summary>
	public IList<DTSStatement> Statement { get; set; } public IList<DTSBillingStatementGroup> BillingStatementGroup { get; set; }
}

/// <summary>Parsed record with the problems the parser found in it (e.g. missing fields).</summary>
public abstract class DTSEntity : IDTSEntity
{
	/// <summary>
	/// Errors starts empty, so a record without problems writes nothing in SetErrors; setting it to
	/// null would make the foreach in SetErrors throw.
	/// </summary>
	public IList<string> Errors { get; set; } = new List<string>();

	/// <summary>
	/// The builder is Lazy and Value is read only inside the loop, so a builder is created only
	/// when some record really has an error. Example: Errors ["x", "y"] with prefix "Entry: "
	/// append the lines "Entry: x" and "Entry: y".
	/// </summary>
	public virtual void SetErrors(Lazy<StringBuilder> sb, string genericType, string prefix = "")
	{
		foreach (var e in Errors)
			sb.Value.Append(prefix).AppendLine(e);
	}
}

/// <summary>
/// Top of the statement branch; Entry stays null unless the parser fills it.
/// </summary>
public class DTSStatement : DTSEntity
{
	/// <summary>
	/// The ids and the sequence number are long?, so an absent value differs from zero.
	/// </summary>
	public long? StatementId { get; set; } public long? ElectronicSequenceNumber { get; set; } public DateTime? CreationDateTime { get; set; }
	public string AccountId { get; set; } public string AccountOwner { get; set; } public string AccountName { get; set; }
	public long? SourcePosition { get; set; } public string SourceStatementId { get; set; } public string IBANAccountId { get; set; }
	public string BankId { get; set; } public string BranchId { get; set; } public string AccountCurrency { get; set; }
	/// <summary>
	/// Opening and closing balances each come as amount, currency, credit indicator and time; each
	/// part can be missing independently.
	/// </summary>
	public decimal? OpeningBalanceAmount { get; set; } public string OpeningBalanceCurrency { get; set; }
	public bool? OpeningBalanceCreditIndicator { get; set; } public DateTime? OpeningBalanceDateTime { get; set; }
	public decimal? ClosingBalanceAmount { get; set; } public string ClosingBalanceCurrency { get; set; }
	public bool? ClosingBalanceCreditIndicator { get; set; } public DateTime? ClosingBalanceDateTime { get; set; }
	public IList<DTSStatementEntry> Entry { get; set; }
}

/// <summary>
/// Middle level of the statement branch, with its own Errors.
/// </summary>
public class DTSStatementEntry : DTSEntity
{
	/// <summary>
	/// Amount, CreditIndicator and ReversalIndicator are separate nullable fields, so any of them
	/// may be present without the others.
	/// </summary>
	public long? StatementEntryId { get; set; } public decimal? Amount { get; set; } public string Currency { get; set; }
	public bool? CreditIndicator { get; set; } public bool? ReversalIndicator { get; set; } public DateTime? BookingDateTime { get; set; }
	public DateTime? ValueDateTime { get; set; } public string BankTransactionCode { get; set; } public string BankTransactionFamilyCode { get; set; }
	/// <summary>
	/// The transaction code and its family, sub-family and local codes are four independent
	/// strings; nothing here ties them together.
	/// </summary>
	public string BankTransactionSubFamilyCode { get; set; } public string BankTransactionLocalCode { get; set; }
	/// <summary>
	/// AdditionalInformation and its numbered variants 1 to 6 are seven separate text fields rather
	/// than a list.
	/// </summary>
	public string AdditionalInformation { get; set; } public string AdditionalInformation1 { get; set; }
	public string AdditionalInformation2 { get; set; } public string AdditionalInformation3 { get; set; }
	public string AdditionalInformation4 { get; set; } public string AdditionalInformation5 { get; set; }
	/// <summary>
	/// Subjecttofees is kept as text, not as a flag.
	/// </summary>
	public string AdditionalInformation6 { get; set; } public string Subjecttofees { get; set; } public string PaymentInformationId { get; set; }
	public string AccountServicerReference { get; set; } public string AccountServicerReference2 { get; set; }
	/// <summary>
	/// NumberOfTransactions is the count the file states; nothing here compares it with
	/// EntryDetails.
	/// </summary>
	public long? NumberOfTransactions { get; set; } public string AdditionalTransactionInformation { get; set; }
	public IList<DTSStatementEntryDetails> EntryDetails { get; set; }
}

/// <summary>
/// Lowest level of the statement branch that carries errors.
/// </summary>
public class DTSStatementEntryDetails : DTSEntity
{
	/// <summary>
	/// The transaction identifiers are all kept as text.
	/// </summary>
	public string AdditionalTransactionInformation { get; set; } public string InstructionId { get; set; } public string EndToEndId { get; set; }
	public string TransactionId { get; set; } public string MandateId { get; set; } public string CheckNumber { get; set; }
	public string DebtorName { get; set; } public string DebtorAccount { get; set; } public string UltimateDebtorName { get; set; }
	public string CreditorName { get; set; } public string CreditorAccount { get; set; } public string UltimateCreditorName { get; set; }
	/// <summary>
	/// Instructed, transaction and counter-value amounts follow one pattern: an amount with its
	/// currency, source, target and unit currencies and an exchange rate. Only the instructed
	/// amount adds an exchange contract id and a quotation date.
	/// </summary>
	public decimal? InstructedAmount { get; set; } public string InstructedAmountCurrency { get; set; }
	public string InstructedAmountSourceCurrency { get; set; } public string InstructedAmountTargetCurrency { get; set; }
	public string InstructedAmountUnitCurrency { get; set; } public decimal? InstructedAmountExchangeRate { get; set; }
	public string InstructedAmountExchangeContractId { get; set; } public DateTime? InstructedAmountQuotationDate { get; set; }
	public decimal? TransactionAmount { get; set; } public string TransactionAmountCurrency { get; set; }
	public string TransactionAmountSourceCurrency { get; set; } public string TransactionAmountTargetCurrency { get; set; }
	public string TransactionAmountUnitCurrency { get; set; } public decimal? TransactionAmountExchangeRate { get; set; }
	public decimal? CounterValueAmount { get; set; } public string CounterValueAmountCurrency { get; set; }
	public string CounterValueAmountSourceCurrency { get; set; } public string CounterValueAmountTargetCurrency { get; set; }
	public string CounterValueAmountUnitCurrency { get; set; } public decimal? CounterValueAmountExchangeRate { get; set; }
	/// <summary>
	/// Charges and interest each pair an amount and currency with a credit indicator;
	/// InterestAndTaxAmount has no currency of its own.
	/// </summary>
	public string ChargesId { get; set; } public string ChargesIssuer { get; set; } public string ChargesBearer { get; set; }
	public decimal? ChargesAmount { get; set; } public string ChargesAmountCurrency { get; set; } public bool? ChargesCreditIndicator { get; set; }
	public decimal? InterestAmount { get; set; } public string InterestAmountCurrency { get; set; } public bool? InterestCreditIndicator { get; set; }
	/// <summary>
	/// Address, id, code and account id of debtor and creditor; the ultimate parties have no
	/// account id, and only the ultimate creditor has AnyBIC.
	/// </summary>
	public decimal? InterestAndTaxAmount { get; set; } public string DebtorAddress { get; set; } public string DebtorId { get; set; }
	public string DebtorCode { get; set; } public string DebtorAccountId { get; set; } public string UltimateDebtorAddress { get; set; }
	public string UltimateDebtorId { get; set; } public string UltimateDebtorCode { get; set; } public string CreditorAddress { get; set; }
	public string CreditorId { get; set; } public string CreditorCode { get; set; } public string CreditorAccountId { get; set; }
	public string UltimateCreditorAddress { get; set; } public string UltimateCreditorAnyBIC { get; set; } public string UltimateCreditorId { get; set; }
	public string UltimateCreditorCode { get; set; } public string PurposeCode { get; set; } public string RemittanceInformation { get; set; }
	/// <summary>
	/// Tax amount, rate, base amount and total amount are separate nullable decimals; nothing here
	/// checks that they agree.
	/// </summary>
	public string RemittanceInformationRef { get; set; } public decimal? TaxAmount { get; set; } public string TaxType { get; set; }
	public decimal? TaxRate { get; set; } public decimal? TaxBaseAmount { get; set; } public decimal? TaxTotalAmount { get; set; }
	/// <summary>
	/// The return information has a code, an AnyBIC and a reason code, all text.
	/// </summary>
	public string ReturnInformationCode { get; set; } public string ReturnInformationAnyBIC { get; set; }
	public string ReturnInformationReasonCode { get; set; }
}

/// <summary>
/// This branch does not derive from DTSEntity, so its records carry no Errors and SetErrors never
/// writes them.
/// </summary>
public class DTSBillingStatementGroup
{
	/// <summary>
	/// Sender and receiver have the same set of name, legal name, postal address parts and
	/// identification, all as text.
	/// </summary>
	public string GroupIdentification { get; set; } public string SenderName { get; set; } public string SenderLegalName { get; set; }
	public string SenderPostalAddressType { get; set; } public string SenderPostalAddressStreetName { get; set; }
	public string SenderPostalAddressPostCode { get; set; } public string SenderPostalAddressTownName { get; set; }
	public string SenderPostalAddressCountrySubDivision { get; set; } public string SenderPostalAddressCountry { get; set; }
	public string SenderPostalAddressLine { get; set; } public string SenderIdentification { get; set; } public string ReceiverName { get; set; }
	public string ReceiverLegalName { get; set; } public string ReceiverPostalAddressType { get; set; }
	public string ReceiverPostalAddressStreetName { get; set; } public string ReceiverPostalAddressPostCode { get; set; }
	public string ReceiverPostalAddressTownName { get; set; } public string ReceiverPostalAddressCountrySubDivision { get; set; }
	public string ReceiverPostalAddressCountry { get; set; } public string ReceiverPostalAddressLine { get; set; }
	public string ReceiverIdentification { get; set; } public IList<DTSBillingStatement> BillingStatement { get; set; }
}

public class DTSBillingStatement
{
	/// <summary>
	/// The start, end and creation times are nullable DateTimes and may each be missing.
	/// </summary>
	public string StatementIdentification { get; set; } public DateTime? StatementStartDate { get; set; } public DateTime? StatementEndDate { get; set; }
	/// <summary>
	/// Status, account level, compensation method and tax calculation method are nullable enums, so
	/// an absent value stays null instead of taking the enum's default.
	/// </summary>
	public DateTime? StatementCreationDateTime { get; set; } public BillingStatementStatus? StatementStatus { get; set; }
	public BillingStatementAccountLevel? StatementAccountLevel { get; set; } public string StatementCashAccountId { get; set; }
	public string StatementCashAccountName { get; set; } public string StatementCashAccountCurrency { get; set; }
	public string StatementAccountServicerIdentification { get; set; }
	public BillingStatementCompensationMethod? StatementCompensationMethod { get; set; } public string StatementDebitAccountId { get; set; }
	public string StatementAccountBalanceCurrencyCode { get; set; } public string StatementSettlementCurrencyCode { get; set; }
	public BillingTaxCalculationMethod? StatementTaxCalculationMethod { get; set; } public string StatementTaxRegion { get; set; }
	public string StatementTaxNonResidenceCountry { get; set; } public string StatementAccountServicerContactName { get; set; }
	/// <summary>
	/// The three child lists are independent and each may be null.
	/// </summary>
	public IList<DTSBillingStatementCurrencyExchange> StatementCurrencyExchange { get; set; }
	public IList<DTSBillingStatementCompensation> StatementCompensation { get; set; }
	public IList<DTSBillingStatementService> StatementService { get; set; }
}

/// <summary>
/// Mirrors the exchange fields of an entry detail, with Description and Comments added.
/// </summary>
public class DTSBillingStatementCurrencyExchange
{
	public string SourceCurrency { get; set; } public string TargetCurrency { get; set; } public decimal? ExchangeRate { get; set; }
	public string Description { get; set; } public string UnitCurrency { get; set; } public string Comments { get; set; }
	public DateTime? QuotationDate { get; set; }
}

public class DTSBillingStatementCompensation
{
	/// <summary>
	/// The transaction count is int?, while the totals are decimal?.
	/// </summary>
	public int? TotalNumberOfEnergyTransactions { get; set; } public decimal? TotalNetEnergyAmount { get; set; }
	public decimal? TotalInterchangeReceivablex { get; set; } public decimal? TotalInterchangePayables { get; set; } public string Comments { get; set; }
}

public class DTSBillingStatementService
{
	/// <summary>
	/// Service identity and type are text; ServiceVolume is a nullable decimal.
	/// </summary>
	public string ServiceBankId { get; set; } public string ServiceDescription { get; set; } public string ServiceCommonCode { get; set; }
	public string ServiceCommonCodeIssuer { get; set; } public string ServiceType { get; set; } public decimal? ServiceVolume { get; set; }
	public string ServicePriceCurrency { get; set; } public decimal? ServiceUnitPriceAmount { get; set; }
	/// <summary>
	/// Each priced amount pairs with a currency and its own nullable bool sign, so a missing sign
	/// stays null.
	/// </summary>
	public string ServiceUnitPriceCurrency { get; set; } public bool? ServiceUnitPriceSign { get; set; }
	/// <summary>
	/// Price method and payment method are nullable enums.
	/// </summary>
	public BillingChargeMethod? ServicePriceMethod { get; set; } public ServicePaymentMethod? ServicePaymentMethod { get; set; }
	public decimal? ServiceOriginalChargePriceAmount { get; set; } public string ServiceOriginalChargePriceCurrency { get; set; }
	public bool? ServiceOriginalChargePriceSign { get; set; } public decimal? ServiceOriginalChargeSettlementAmount { get; set; }
	public string ServiceOriginalChargeSettlementCurrency { get; set; } public bool? ServiceOriginalChargeSettlementAmountSign { get; set; }
	/// <summary>
	/// ServiceTaxCalculation is a DTSTaxCalculationMethod, a different type from the
	/// BillingTaxCalculationMethod of the billing statement.
	/// </summary>
	public ServiceTaxDesignation? ServiceTaxeCode { get; set; } public string ServiceTaxeRegion { get; set; }
	/// <summary>
	/// The MethodB fields give host, tax host and tax pricing amounts, each with a currency and a
	/// sign; the MethodD fields give one tax price.
	/// </summary>
	public DTSTaxCalculationMethod? ServiceTaxCalculation { get; set; } public decimal? MethodBServiceChargeHostAmount { get; set; }
	public string MethodBServiceChargeHostCurrency { get; set; } public bool? MethodBServiceChargeHostAmountSign { get; set; }
	public decimal? MethodBServiceTaxHostAmount { get; set; } public string MethodBServiceTaxHostCurrency { get; set; }
	public bool? MethodBServiceTaxHostAmountSign { get; set; } public decimal? MethodBServiceTaxPricingAmount { get; set; }
	public string MethodBServiceTaxPricingCurrency { get; set; } public bool? MethodBServiceTaxPricingAmountSign { get; set; }
	public decimal? MethodDServiceTaxPriceAmount { get; set; } public string MethodDServiceTaxPriceCurrency { get; set; }
	/// <summary>
	/// The MethodB and MethodD tax identifications are kept in two separate lists of the same type.
	/// </summary>
	public bool? MethodDServiceTaxPriceAmountSign { get; set; } public IList<DTSTaxIdentification> MethodBTaxIdentification { get; set; }
	public IList<DTSTaxIdentification> MethodDTaxIdentification { get; set; }
}

public class DTSTaxIdentification
{
	/// <summary>
	/// HostAmount has HostAmountSign; PricingAmount has no sign field of its own, and Sign is a
	/// separate nullable flag.
	/// </summary>
	public string Number { get; set; } public string Description { get; set; } public decimal? Rate { get; set; } public decimal? HostAmount { get; set; }
	public string HostAmountCurrency { get; set; } public bool? HostAmountSign { get; set; } public decimal? PricingAmount { get; set; }
	public string PricingCurrency { get; set; } public bool? Sign { get; set; }
}
