/*
 * Holds one cash grid row: its code and display texts, the per-column totals, the flow direction
 * that sets the shown sign, and style and visibility flags.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.CPW
{
	public class CashGridDataItem
	{
		public string Code { get; set; }
		public string Name { get; set; }

		public string Title { get; set; }
		public string Label { get; set; }

		/// <summary>
		/// The budget loaders give header-only items a zeroed array sized to the column count.
		/// </summary>
		public IReadOnlyList<decimal> Totals { get; set; }

		public TrxDirection Direction { get; set; }

		/// <summary>
		/// Sign shown for the row: "-" for outgoing, "+" otherwise.
		/// </summary>
		public string Operator => this.Direction == TrxDirection.Debit ? "-" : "+";

		public StyleSettings Style { get; set; }
		
		public bool IsHidden { get; set; }

		public bool HideBottom { get; set; }
	}
}
