using System.Collections.Generic;
using Newtonsoft.Json;
using MiroLin.Tools.JSON;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Tells whether a banking batch is still being processed.
	/// </summary>
	internal struct BankingBatchStatusResult
	{

		/// <summary>
		///		Gets or sets a value indicating whether this instance is in progress.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is in progress; otherwise, <c>false</c>.
		/// </value>
		public bool IsInProgress { get; set; }


	}

	/// <summary>
	/// Batch status as returned by the banking service. Each list starts out empty rather than
	/// null, so readers can enumerate it when the payload leaves a list out.
	/// </summary>
	internal class BankingBatchState
	{
		/// <summary>
		///		Gets or sets the fileStates.
		/// </summary>
		/// <value>
		///		An <see cref="System.Collections.Generic.List`1">List</see> of <see cref="FileState">FileState</see>.
		/// </value>
		[JsonConverter(typeof(ListConverter<FileState>))]
		public List<FileState> file_list { get; set; } = new List<FileState>();


		/// <summary>
		///		Gets or sets the remittance states.
		/// </summary>
		/// <value>
		///		An <see cref="System.Collections.Generic.List`1">List</see> of <see cref="RemittanceState">RemittanceState</see>.
		/// </value>
		[JsonConverter(typeof(ListConverter<RemittanceState>))]
		public List<RemittanceState> remittance_list { get; set; } = new List<RemittanceState>();


		/// <summary>
		///		Gets or sets the transaction states.
		/// </summary>
		/// <value>
		///		An <see cref="System.Collections.Generic.List`1">List</see> of <see cref="TransactionState">TransactionState</see>.
		/// </value>
		[JsonConverter(typeof(ListConverter<TransactionState>))]
		public List<TransactionState> trn_list { get; set; } = new List<TransactionState>();
	}

	/// <summary>
	/// File-level state. The field names match the service's JSON keys, and the date is kept as the
	/// raw string.
	/// </summary>
	internal class FileState
	{
		/// <summary>
		///		Gets or sets the idfic.
		/// </summary>
		/// <value>
		///		Fic id
		/// </value>
		[JsonProperty("idfic")]
		public long? FileId { get; set; }


		/// <summary>
		///		Gets or sets the statusfic.
		/// </summary>
		/// <value>
		///		the status
		/// </value>
		[JsonProperty("statusfic")]
		public string FileStatus { get; set; }


		/// <summary>
		///		Gets or sets the statusDate.
		/// </summary>
		/// <value>
		///		the date of the last status change 
		/// </value>
		[JsonProperty("status_datefic")]
		public string StateDate { get; set; }


		/// <summary>
		///		Gets or sets the errormessage.
		/// </summary>
		/// <value>
		///		the error message
		/// </value>
		[JsonProperty("exiterr")]
		public string ErrorMessage { get; set; }
	}

	/// <summary>
	/// Remittance-level state, linked to its file through FileId.
	/// </summary>
	internal class RemittanceState
	{
		/// <summary>
		///		Gets or sets the Fic Id.
		/// </summary>
		/// <value>
		///		Fic's Id
		/// </value>
		[JsonProperty("idfic")]
		public long? FileId { get; set; }


		/// <summary>
		///		Gets or sets the Remittance id.
		/// </summary>
		/// <value>
		///		Remittance id
		/// </value>
		[JsonProperty("idrm")]
		public long? RemittanceId { get; set; }


		/// <summary>
		///		Gets or sets the idnind.
		/// </summary>
		/// <value>
		///		the Remittance Reference
		/// </value>
		[JsonProperty("refrm")]
		public string RemittanceNumber { get; set; }


		/// <summary>
		///		Gets or sets the statusIND.
		/// </summary>
		/// <value>
		///		Remittance's status
		/// </value>
		[JsonProperty("statusrm")]
		public string RemittanceStatus { get; set; }


		/// <summary>
		///		Gets or sets the statusDATIND.
		/// </summary>
		/// <value>
		///		the date of the last status change
		/// </value>
		[JsonProperty("status_daterm")]
		public string StateDate { get; set; }
	}

	/// <summary>
	/// Transaction-level state, linked to its file and remittance. TransactionId is a string here,
	/// while the file and remittance ids are numbers.
	/// </summary>
	internal class TransactionState
	{
		/// <summary>
		///		Gets or sets the Fic Id.
		/// </summary>
		/// <value>
		///		Fic's Id
		/// </value>
		[JsonProperty("idfic")]
		public long? FileId { get; set; }


		/// <summary>
		///		Gets or sets the Remittance Id.
		/// </summary>
		/// <value>
		///		Remittance Id
		/// </value>
		[JsonProperty("idrm")]
		public long? RemittanceId { get; set; }


		/// <summary>
		///		Gets or sets the Transaction Id.
		/// </summary>
		/// <value>
		///		the Transaction Id
		/// </value>
		[JsonProperty("idtrn")]
		public string TransactionId { get; set; }


		/// <summary>
		///		Gets or sets the transaction Number.
		/// </summary>
		/// <value>
		///		the Transaction Number
		/// </value>
		[JsonProperty("reftrn")]
		public string TransactionNumber { get; set; }


		/// <summary>
		///		Gets or sets the statusTRN.
		/// </summary>
		/// <value>
		///		Transaction Status
		/// </value>
		[JsonProperty("statustrn")]
		public string BankingStatus { get; set; }


		/// <summary>
		///		Gets or sets the date of the last statut change.
		/// </summary>
		/// <value>
		///		the date of the last statut change
		/// </value>
		[JsonProperty("status_datetrn")]
		public string StateDate { get; set; }


		/// <summary>
		///		Gets or sets the APPERR.
		/// </summary>
		/// <value>
		///		reason of the error occurred
		/// </value>
		[JsonProperty("apperr")]
		public string ErrorMessage { get; set; }
	}
}
