using Castle.MicroKernel.Registration;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	/// <summary>
	/// Metainformation about Btc2GlCorrespondenceIdentificRule
	/// </summary>
	public class Btc2GlCorrespondenceIdentificRuleRightDef : RepositoryFunctionalRightDef<Btc2GlCorrespondenceIdentificRule, long, Btc2GlCorrespondenceIdentificRuleRepository, Btc2GlCorrespondenceIdentificRuleRights>
	{
	}
}
