/*
 * Base view-model row of a payment schedule, holding dates, amounts, rates, status flags and
 * actual-payment data, and implementing ITransactionScheduleData. Editability is derived from the
 * flags rather than stored.
 */
#region Usings

using System;
using RALRENEX.BL.Schedule;

#endregion

namespace RALRENEX.Web.Models.Schedule
{
	public abstract class BasePaymentScheduleItem : BaseScheduleItem, ITransactionScheduleData
	{
		public byte ItemType { get; set; }
		public DateTime TheorDate { get; set; }
		public DateTime MaturityDate { get; set; }
		public decimal AWP { get; set; }
		public decimal Principal { get; set; }
		public decimal Initial { get; set; }
		public decimal Amortization { get; set; }
		public decimal Interest { get; set; }
		public decimal TheoreticalInterest { get; set; }
		public decimal Fees { get; set; }
		public decimal Taxes { get; set; }
		public decimal MaturityAmount { get; set; }
		public string Ccy { get; set; }
		public decimal CalcRate { get; set; }
		public decimal InterestRate { get; set; }
		public bool IsInterest { get; set; }
		public bool IsManuallyChanged { get; set; }
		public bool IsRegulatedInterest { get; set; }
		public bool IsEarlyRedemption { get; set; }
		public bool IsCarryForward { get; set; }
		public int GlobalVersion { get; set; }
		public int DaysNumber { get; set; }

		/// <summary>
		/// Actual-payment fields; HasActuals also locks the row through IsEditable.
		/// </summary>
		public DateTime PaymentDate { get; set; }
		public decimal ActualAmount { get; set; }
		public decimal Discrepancy { get; set; }
		public bool HasActuals { get; set; }
		/// <summary>
		/// A row with HasActuals, IsRegulatedInterest, IsEarlyRedemption and IsCarryForward all
		/// false is editable; setting any one of them to true makes it read-only.
		/// </summary>
		public override bool IsEditable => !HasActuals && !IsRegulatedInterest && !IsEarlyRedemption && !IsCarryForward;
	}
}
