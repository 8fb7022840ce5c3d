/*
 * Maps contract terms to the BCNTTRM table with read-write caching, storing NotUsed, Part and
 * HighestOverdraft with six decimal places.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using NHibernate.Mapping.ByCode;
	using NHibernate.Mapping.ByCode.Conformist;

	using MiroLin.BL;

	public class BankContractTermNhibMap : ClassMapping<BankContractTerm>
	{
		public BankContractTermNhibMap()
		{
			Property(x => x.NotUsed, m => m.Scale(6));
			Property(x => x.Part, m => m.Scale(6));
			Property(x => x.HighestOverdraft, m => m.Scale(6));
			this.TableName("BCNTTRM");
			this.Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}
}
