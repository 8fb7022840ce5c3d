/*
 * Declares the attachment record of a term loan with its NHibernate map and validator. The map
 * gives it its own table and key column, while storage fields and checks come from the file store
 * bases.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("TermLoanFileStore", typeof(SR))]
	[ClassId("3F74B1A0-35A5-404C-8B23-40E987D3703D")]
	public class TermLoanFileStore : BaseFileStore<TermLoan>
	{

	}

	public class TermLoanFileStoreNhibMap : BaseFileStoreNhibMap<TermLoanFileStore, TermLoan>
	{
		public TermLoanFileStoreNhibMap()
		{
			// Table and key column names are literals here, not built from
			// TermLoanNHibMap.TABLE_NAME as the fee, tax, penalty, payment and setup maps are.
			this.TableName("TL_FILESTORE");
			this.TablePKColName("TL_FILES_ID");
		}
	}

	public class TermLoanFileStoreValidator : BaseFileStoreValidator<TermLoanFileStore>
	{
		public TermLoanFileStoreValidator()
			: base()
		{

		}
	}
}
