/*
 * Bank file statement fields: source position and statement id, account, bank and branch
 * identifiers, account currency and balances.
 */
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IBnkFileStatement : IFileStatement
{
	long? SourcePosition { get; set; }
	string SourceStatementId { get; set; }
	string IBANAccountId { get; set; }
	string BankId { get; set; }
	string BranchId { get; set; }
	string AccountCurrency { get; set; }
	/// <summary>
	/// Opening and closing balances are each split into a nullable amount, currency, credit
	/// indicator and timestamp, so any part may be absent.
	/// </summary>
	decimal? OpeningBalanceAmount { get; set; }
	string OpeningBalanceCurrency { get; set; }
	bool? OpeningBalanceCreditIndicator { get; set; }
	System.DateTime? OpeningBalanceDateTime { get; set; }
	decimal? ClosingBalanceAmount { get; set; }
	string ClosingBalanceCurrency { get; set; }
	bool? ClosingBalanceCreditIndicator { get; set; }
	System.DateTime? ClosingBalanceDateTime { get; set; }
}
