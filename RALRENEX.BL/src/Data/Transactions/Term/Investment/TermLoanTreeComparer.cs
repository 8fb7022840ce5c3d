/*
 * Builds the entity tree comparison for term loans from the term transaction comparer and adds the
 * attached files as one more group.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Schedule.Term;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanTreeComparer : TermTransactionTreeComparer<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup,
		TermLoanPayment>
	{
		protected override void Init()
		{
			// base.Init runs first, so the common groups already exist when the file group is
			// added after them.
			base.Init();
			var filestore = new EntityTreeSortGroup<TermLoan>();
			filestore.AddProperty(e => e.Files);
			AddAfterOtherGroup(filestore);
		}

	}
}
