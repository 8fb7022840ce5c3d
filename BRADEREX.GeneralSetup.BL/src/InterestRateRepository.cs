/*
 * Finds an index rate's latest interest rate dated on or before the given date. A rate on the same
 * day counts, and null is returned when none exists.
 */
using System;
using System.Data;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
	public class InterestRateRepository : RepositorySecured<InterestRate, long>, IInterestRateRepository
	{
		public InterestRate GetClosest(DateTime date, int indexRateId)
		{
			return Queryable.Where(i => i.IndexRate.Id == indexRateId && i.Date <= date)
				.OrderByDescending(i => i.Date)
				.FirstOrDefault();
		}
	}
}
