/*
 * Defines a persisted statistics record that ties one run (an OperationRegistry) to a process and
 * a rule, and stores a set of long counters and the time spent. It also defines a generic
 * NHibernate mapping base that derived mappings call with their own table name. All properties are
 * virtual so NHibernate can proxy the entity.
 */
using System;
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.RecEngine
{
	public abstract class RcnEngineStatisticsBase<TProcess, TRule> : Entity<long>, IRcnEngineStatistics 
		where TProcess : EntityVersioned<long>
		where TRule : EntityVersioned<long>
	{
		#region NHibernate members

		public virtual OperationRegistry Run { get; set; }
		public virtual TProcess Process { get; set; }

		public virtual TRule Rule { get; set; }

		public virtual long RecResults { get; set; }

		public virtual long RecEnt1 { get; set; }
		public virtual long RecEnt2 { get; set; }
		public virtual long PreResults { get; set; }
		public virtual long PreEnt1New { get; set; }
		public virtual long PreEnt2New { get; set; }
		public virtual long ImpEnt1 { get; set; }
		public virtual long RejectEnt1 { get; set; }
		public virtual long IgnoredEnt1 { get; set; }
		public virtual long ImpEnt2 { get; set; }
		public virtual long RejectEnt2 { get; set; }
		public virtual long UpdEnt2 { get; set; }

		public virtual TimeSpan TimeSpent { get; set; }

		#endregion

		/// <summary>
		/// NHibernate needs a parameterless constructor, and protected keeps it usable by derived
		/// types and proxies only.
		/// </summary>
		protected RcnEngineStatisticsBase()
		{
		}
	}

	public abstract class RcnStatisticsBaseNhibMap<TStat, TProcessParams, TRule> : ClassMapping<TStat>
		where TStat : RcnEngineStatisticsBase<TProcessParams, TRule>
		where TProcessParams : EntityVersioned<long>
		where TRule : EntityVersioned<long>
	{
		protected RcnStatisticsBaseNhibMap(string tableName)
		{
			MappingConvention.TableName<TStat>(this, tableName);

			// Only Run gets an explicit column here (RUNID); this constructor maps no other
			// property by name.
			this.ManyToOne(x => x.Run, m => m.Column("RUNID"));

			MappingConvention.ModuleRegisterToAuditEntity(typeof (TStat), false);
		}
	}
}
