/*
 * Abstract Cmp-derived component holding a flow code, budget code and description, captioned from
 * SR except Dscr, which uses the general setup SR. BankFlowData and IntercoFlowData add no
 * members; CashTransactionType embeds IntercoFlowData four times.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
	[DisplayResource(typeof(SR))]
	public abstract class FlowData : Cmp
	{

		[Display(ResourceType = typeof(SR), Name = nameof(FlowCode))]
		public virtual FlowCode Flw
		{
			get;
			set;
		}

		[Display(ResourceType = typeof(SR), Name = nameof(BudgetCode))]
		public virtual BudgetCode Bdg
		{
			get;
			set;
		}

		[Display(ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR), Name = "Description")]
		public virtual string Dscr
		{
			get;
			set;
		}
    }

	public class BankFlowData : FlowData
	{
	}

	public class IntercoFlowData : FlowData
	{
	}
}
