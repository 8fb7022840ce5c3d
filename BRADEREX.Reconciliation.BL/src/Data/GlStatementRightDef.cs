/*
 * Ties statement rights to the repository and the GlStatementRights set, with delete rights
 * configured on the repository's DeleteBalancing method.
 */
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementRightDef : RepositoryFunctionalRightDef<GlStatement, long, GlStatementRepository, GlStatementRights>
	{
		public GlStatementRightDef()
		{
			InitRights();
		}

		private void InitRights()
		{
			ConfigureDeleteRights(x => x.DeleteBalancing(null));
		}
	}
}
