/*
 * One statement entry from an imported file: amount, currency, credit and reversal indicators,
 * booking and value dates, transaction code and import log.
 */
using System;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IFileEntry
{
	long? StatementEntryId { get; set; }
	decimal? Amount { get; set; }
	string Currency { get; set; }
	bool? CreditIndicator { get; set; }
	bool? ReversalIndicator { get; set; }
	DateTime? BookingDateTime { get; set; }
	DateTime? ValueDateTime { get; set; }
	string BankTransactionCode { get; set; }
	string ImportLog { get; set; }

	/// <summary>
	/// Returns the parent statement through the untyped IFileStatement interface, for callers that
	/// do not know the generic type.
	/// </summary>
	IFileStatement GetPrntStatement();
}
