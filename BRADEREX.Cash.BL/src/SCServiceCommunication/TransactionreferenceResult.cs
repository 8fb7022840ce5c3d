/*
 * Holds the result of a transaction-reference check: an ErrorBase and, per queried reference,
 * whether it was found and which transactions match it.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	internal class CheckTrnRefResult : IResultBase<ErrorBase>
	{
		public ErrorBase Error { get; set; }

		/// <summary>
		/// One entry per checked reference.
		/// </summary>
		public List<TransactionData> TransactionReferenceList { get; set; }
	}

	internal class TransactionData
	{
		public bool TransactionFound { get; set; }

		public Transaction[] TransactionList { get; set; }

		public string TransactionReference { get; set; }
	}

	public class Transaction
	{
		public string CreditorAcctId { get; set; }

		public string DebtorAcctId { get; set; }

		public string IdJob { get; set; }

		/// <summary>
		/// Amounts and dates stay as strings; nothing here parses them.
		/// </summary>
		public string TransactionAmount { get; set; }

		public string TransactionExecutionDate { get; set; }

		public string TransactionStatus { get; set; }

		public string TransactionTransfertCurrency { get; set; }

		public string TransactionType { get; set; }
	}
}
