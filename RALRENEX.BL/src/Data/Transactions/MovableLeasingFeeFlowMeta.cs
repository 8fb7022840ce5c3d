/*
 * Holds one schedule flow's account, flow code, amount, converted countervalue and rate details;
 * OtherFlowMeta adds a currency and payment date and can copy an existing base instance.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
	public class ScheduleFlowMeta
	{
		public Account2DI Account { get; set; }

		public FlowCode FlowCode { get; set; }

		public decimal Amount { get; set; }

		public string Description { get; set; }

		public BudgetCode BudgetCode { get; set; }

		/// <summary>
		/// Set by ExecuteCcyConvertion, either equal to Amount or to Amount times the applied rate,
		/// rounded.
		/// </summary>
		public decimal CntrvAmount { get; set; }

		public QuotationPlace QuotationPlace { get; set; }

		public DateTime? RateDate { get; set; }

		public ScheduleFlowType Type { get; set; }

		public bool IsInterco { get; set; }
	}

	public class OtherFlowMeta : ScheduleFlowMeta
	{
		public OtherFlowMeta()
		{
		}

		/// <summary>
		/// Copies all ten base properties by assignment, so reference-typed ones such as Account
		/// share the source's objects; Currency and PaymentDate stay at their defaults.
		/// </summary>
		public OtherFlowMeta(ScheduleFlowMeta baseFlowMeta)
		{
			if (baseFlowMeta == null) 
			{
				throw new ArgumentNullException(nameof(baseFlowMeta));
			}

			Account = baseFlowMeta.Account;
			FlowCode = baseFlowMeta.FlowCode;
			Amount = baseFlowMeta.Amount;
			Description = baseFlowMeta.Description;
			BudgetCode = baseFlowMeta.BudgetCode;
			CntrvAmount = baseFlowMeta.CntrvAmount;
			QuotationPlace = baseFlowMeta.QuotationPlace;
			RateDate = baseFlowMeta.RateDate;
			Type = baseFlowMeta.Type;
			IsInterco = baseFlowMeta.IsInterco;
		}
		public Currency Currency { get; set; }

		public DateTime PaymentDate { get; set; }
	}
}
