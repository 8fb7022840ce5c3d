/*
 * Applies the base transaction editability rules to term loans without changes.
 */
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoan_Editability : BaseTransactionDI_Editability<TermLoan>
	{
	}
}
