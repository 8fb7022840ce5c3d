/*
 * Excludes HasWarnings from the audit mapping of entity types that implement IEntityWithWarnings;
 * other types are left unchanged.
 */
using System.Linq.Expressions;
using NHibernate.Envers.Configuration.Fluent;
using MiroLin.Tools;

namespace MiroLin.BL.Validation
{
	public class AuditConfigurationTunerModifiedBy : MiroLin.BL.Envers.IAuditConfigurationTuner
	{
		public void TuneAuditConfig<T>(IFluentAudit<T> config)
		{
            if(!typeof(T).IsImplementInterface(typeof(IEntityWithWarnings))) return;
			MappingConvention.ExcludeProperty<T>(config, "HasWarnings");
		}
	}
}
