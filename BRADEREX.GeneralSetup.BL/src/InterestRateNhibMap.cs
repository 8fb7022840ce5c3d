/*
 * Maps interest rates to the INTRSTRT table. The derived average is left unmapped, and borrower
 * and lender are stored with SCALE + 2, eight, decimals.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.GeneralSetup.BL
{
	public class InterestRateNhibMap : ClassMapping<InterestRate>
	{
		public InterestRateNhibMap()
		{
			this.TableName("INTRSTRT");
			this.NotMapped(x => x.Average);

			Property(entity => entity.Borrower, map => map.Scale(InterestRate.SCALE + 2));
			Property(entity => entity.Lender, map => map.Scale(InterestRate.SCALE + 2));
		}
	}
}
