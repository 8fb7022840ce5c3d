/*
 * Defines the create, read, update and delete rights for term loans and ties them to the term loan
 * repository as its functional right.
 */
using MiroLin.BL.Security;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("A6322AEF-6991-42C2-A14D-257369307348")]
	public class TermLoanRights : CrudRights<TermLoan>
	{
		public override string NodeName
		{
			// The rights node is labelled with the localized TermLoan string from SR.
			get { return SR.TermLoan; }
		}
	}

	public class TermLoanRightDef :
		// обычная работа с сущностью
		RepositoryFunctionalRightDef<TermLoan, long, IRepositoryExtended<TermLoan, long>, TermLoanRights>
	{

	}
}
