/*
 * Maps interest terms to NHibernate tables. The shared base mapping gives the two negative-rate
 * flags explicit column names and turns on read-write caching. Each subclass then sets the table
 * name: CreditInterestRateStepNhibMap maps CreditInt, and DebitInterestRateStepNhibMap maps
 * DebitInt.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
	public class InterestTermBaseNhibMap<TOwner, TId, TStp> : ClassMapping<TOwner>
			where TOwner : InterestTermBase<TOwner, TId, TStp>
			where TId : IEquatable<TId>
			where TStp : InterestRateStep<int, TOwner>
	{
		public InterestTermBaseNhibMap()
		{
			Property(x => x.CalcInterestForNegativeRates,
				map => map.Column(col => col.Name("NEGR_CALCINTRST")));
			Property(x => x.MarkupOnlyForNegativeRates, 
				map => map.Column(col => col.Name("NEGR_MRKPONLY")));

			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class CreditInterestRateStepNhibMap : InterestTermBaseNhibMap<CreditInt, long, InterestRateStepC>
	{
		public CreditInterestRateStepNhibMap()
		{
			this.TableName("CRDINTTERM");
		}
	}

	public class DebitInterestRateStepNhibMap : InterestTermBaseNhibMap<DebitInt, long, InterestRateStepD>
	{
		public DebitInterestRateStepNhibMap()
		{
			this.TableName("DBTINTTERM");
		}
	}
}
