/*
 * Maps EmployeeRelationType to table EMPLRELTP and turns on read-write second-level caching for
 * its instances.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationTypeNhibMap : ClassMapping<EmployeeRelationType>
	{
		public EmployeeRelationTypeNhibMap()
		{
			this.TableName("EMPLRELTP");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}
}
