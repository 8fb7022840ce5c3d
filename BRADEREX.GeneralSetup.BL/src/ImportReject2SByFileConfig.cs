using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>Calculated fields of the import rejects' list: the name of the entity class the reject's structure imports.</summary>
    public class ImportReject2SByFileConfig : BaseCalcFieldsConfig<ImportReject2SBy, long, object>
    {
        public IEntityViewColumnConfig EntityName { get; private set; }

        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { EntityName });

        public ImportReject2SByFileConfig()
        {
            // The structure keeps the class id of its entity as text (EntityPath).
            EntityName = EntityViewParametersExtensions.GetNewCalcColumn<ImportReject2SBy, long>(new Expression<Func<ImportReject2SBy, object>>[] { e => e.Master.UsedStructure.EntityPath },
                (p, _) => p[0] is string classId && ClassesByIdRegistry.GetTypeById(classId) is Type type ? LocalizationHelper.GetEntityCaption(type) : null,
                nameof(EntityName), MiroLin.Tech.BL.SR.EntityName);
        }
    }

    /// <summary>The import rejects' list data: the rejects the filter selects, as for any entity.</summary>
    public class ImportReject2SByDataProcessing : DataProcessing<ImportReject2SBy, long>
    {
    }
}
