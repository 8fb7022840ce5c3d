/*
 * Closes InterestTermRepositoryBase for CreditInt and DebitInt; neither repository adds behaviour
 * of its own.
 */
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Envers.Query;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Setup
{
	public class CreditInterestTermRepository : InterestTermRepositoryBase<CreditInt, InterestRateStepC>
	{

	}

	public class DebitInterestTermRepository : InterestTermRepositoryBase<DebitInt, InterestRateStepD>
	{

	}
}
