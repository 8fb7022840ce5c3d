/*
 * Defines a byte enum for budget category direction, Credit at 0 and Debit at 1, tagged with a
 * fixed class id.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[ClassId("332A7AA1-D43E-4DFD-A445-08F121E356E1")]
	public enum BudgetCategoryDirection : byte
	{
		[Display(Name = "Credit", ResourceType = typeof(SR))]
		Credit = 0,
		[Display(Name = "Debit", ResourceType = typeof(SR))]
		Debit = 1
	}
}
