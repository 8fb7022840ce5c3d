/*
 * Ties interest-rate CRUD rights to the interest-rate repository.
 */
namespace BRADEREX.GeneralSetup.BL
{
	public class InterestRateRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<InterestRate, long, InterestRateRepository, InterestRateRights>
	{
	}
}
