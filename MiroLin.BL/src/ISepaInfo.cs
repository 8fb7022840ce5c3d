/*
 * Declares a read-only contract for the data of a SEPA transaction: identifiers, remittance text,
 * the instructed amount, and the debtor, creditor and ultimate parties. Every member is get-only,
 * so consumers can read values but never set them through this interface.
 */
namespace MiroLin.BL
{
	/// <summary>
	/// Interface za implementaciju SEPA Informacija
	/// </summary>
	public interface ISepaInfo
	{
		string RemittanceInformation { get; }
		string AccountServicerReference { get; }
		string AdditionalTransactionInfo { get; }
		string TransactionId { get; }
		string InstructionId { get; }
		string EndToEndId { get; }
		string MandateId { get; }
		/// <summary>
		/// Nullable, like the exchange rate two lines below, so an implementer can report either
		/// value as absent.
		/// </summary>
		decimal? InstructedAmount { get; }
		string InstructedAmountSourceCurrency { get; }
		decimal? InstructedAmountExchangeRate { get; }
		string DebtorName { get; }
		string DebtorId { get; }
		string DebtorCode { get; }
		string DebtorAccount { get; }
		string CreditorName { get; }
		string CreditorId { get; }
		string CreditorCode { get; }
		string CreditorAccount { get; }
		string UltimateDebtorName { get; }
		string UltimateDebtorId { get; }
		string UltimateDebtorCode { get; }
		string UltimateCreditorName { get; }
		string UltimateCreditorId { get; }
		/// <summary>
		/// Unlike the other parties, the ultimate creditor exposes a BIC instead of a code.
		/// </summary>
		string UltimateCreditorAnyBIC { get; }
		string RemittanceInformationRef { get; }
		string DebtorAccountId { get; }
		/// <summary>
		/// Six numbered plain-text slots; nothing in the interface fixes what each one holds.
		/// </summary>
		string AdditionalInformation1 { get; }
		string AdditionalInformation2 { get; }
		string AdditionalInformation3 { get; }
		string AdditionalInformation4 { get; }
		string AdditionalInformation5 { get; }
		string AdditionalInformation6 { get; }
	}
}
