/*
 * Maps StringToSearchRule to table STRTOSRCHRL with read-write caching; this class maps no
 * property explicitly.
 */
using BRADEREX.Cash.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
	public class StringToSearchRuleNhibMap : ClassMapping<StringToSearchRule>
	{
		public StringToSearchRuleNhibMap()
		{
			this.TableName("STRTOSRCHRL");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}

	}

}
