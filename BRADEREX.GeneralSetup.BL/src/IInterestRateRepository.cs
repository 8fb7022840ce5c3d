/*
 * Declares a long-keyed interest rate repository that adds a lookup by date and index rate id.
 */
using System;

using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public interface IInterestRateRepository : IRepositoryExtended<InterestRate, long>
	{
		InterestRate GetClosest(DateTime date, int indexRateId);
	}
}
