/*
 * Keeps XEyeState out of the Envers audit mapping for entity types implementing IEntityWithXEye;
 * the configuration of every other type is left untouched.
 */
using NHibernate.Envers.Configuration.Fluent;

using MiroLin.BL.Envers;
using MiroLin.Tools;

namespace MiroLin.BL.XEye;

public class AuditConfigurationTunerModifiedBy : IAuditConfigurationTuner
{
    #region Methods

    public void TuneAuditConfig<T>(IFluentAudit<T> config)
    {
        if (!typeof(T).IsImplementInterface(typeof(IEntityWithXEye)))
        {
            return;
        }

        MappingConvention.ExcludeProperty(config, nameof(IEntityWithXEye.XEyeState));
    }

    #endregion
}
