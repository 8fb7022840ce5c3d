/*
 * Binds economic type rights to its repository with long ids, adding no members.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL.EconomicType
{
	public class EconomicTypeRightDef : RepositoryFunctionalRightDef<EconomicType, long, IRepositoryExtended<EconomicType, long>, EconomicTypeRights>
	{
	}
}
