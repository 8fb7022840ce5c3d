/*
 * Adjusts an NHibernate Envers fluent audit configuration for one entity type T.
 */
using NHibernate.Envers.Configuration.Fluent;

namespace MiroLin.BL.Envers
{
	public interface IAuditConfigurationTuner
	{
		void TuneAuditConfig<T>(IFluentAudit<T> config);
	}
}
