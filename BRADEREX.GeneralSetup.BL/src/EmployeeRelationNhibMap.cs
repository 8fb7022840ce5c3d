/*
 * Maps EmployeeRelation to table EMPLREL, names the foreign keys for Manager, Subordinate and
 * RelationType, and turns on read-write second-level caching for the entity.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationNhibMap : ClassMapping<EmployeeRelation>
	{
		public EmployeeRelationNhibMap()
		{
			this.TableName("EMPLREL");
			this.FkName(x => x.Manager, "GS_E2EREL");
			this.FkName(x => x.Subordinate, "GS_E2EREL");
			this.FkName(x => x.RelationType, "GS_E2EREL_TYPE");
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}
}
