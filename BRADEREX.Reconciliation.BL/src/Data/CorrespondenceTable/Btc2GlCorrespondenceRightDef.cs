using Castle.MicroKernel.Registration;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	/// <summary>
	/// Metainformation about Btc2GlCorrespondence
	/// </summary>
	public class Btc2GlCorrespondenceRightDef : RepositoryFunctionalRightDef<Btc2GlCorrespondence, long, Btc2GlCorrespondenceRepository, Btc2GlCorrespondenceRights>
	{
	}
}
