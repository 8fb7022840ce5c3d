using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    /// <summary>
    /// Edits one saved projection setting (a filter or a layout) of an entity: builds the model the
    /// configuration page shows and writes what the page sends back. Init must run first.
    /// </summary>
    public abstract class BaseConfigurationHelper<TParameters, TConfigurationModel>
        where TParameters : EntityProjectionSettingParameters, new()
        where TConfigurationModel : GridParametersModelBase<TParameters>
    {
        public TParameters ConfigurationParameters { get; private set; }

        /// <summary>The calculated columns offered besides the entity's properties.</summary>
        protected IReadOnlyCollection<IEntityViewColumnConfig> CalcColumnsConfigs { get; private set; }

        public void Init(TParameters parameters, Type shownEntityType, IEnumerable<IEntityViewColumnConfig> calcColumns = null)
        {
            ConfigurationParameters = parameters;
            InitConfig(parameters, shownEntityType);
            InitCalcConfig(calcColumns?.ToList());
        }

        protected abstract void InitConfig(TParameters parameters, Type shownEntityType);

        protected virtual void InitCalcConfig(IReadOnlyCollection<IEntityViewColumnConfig> entityCalculatedPropertiesInfos)
        {
            CalcColumnsConfigs = entityCalculatedPropertiesInfos;
        }

        public abstract TConfigurationModel GetConfigurationModel(ControllerContext context);

        /// <summary>
        /// The stored setting the model edits (a new one for a new configuration) with the name,
        /// owner entity and profile the page sent.
        /// </summary>
        public virtual TParameters MapBaseParameters(TConfigurationModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            var received = model.ConfigurationParameters;
            var existing = !model.IsNewConfiguration && received.Id != 0
                ? IocContainer.Get<IRepository<TParameters, long>>().Get(received.Id)
                : null;
            existing = existing ?? new TParameters();
            existing.Code = received.Code;
            existing.IsDefault = received.IsDefault;
            existing.DefaultType = received.DefaultType;
            existing.EntityPath = received.EntityPath;
            existing.EntityPathSuffix = received.EntityPathSuffix;
            existing.EntityName = received.EntityName;
            existing.Profile = received.Profile == null ? null : IocContainer.Get<IRepository<UserProfile, long>>().Get(received.Profile.Id);
            return existing;
        }

        /// <summary>Stores the setting, then the parts of it the page edited; false with the reason when a part is refused.</summary>
        public bool SaveProjectionParameters(TConfigurationModel model, TParameters parameters, IRepository<TParameters, long> repository, out string message)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            repository.Update(parameters);
            return SaveModelToParameters(model, parameters, out message);
        }

        protected virtual bool SaveModelToParameters(TConfigurationModel model, TParameters existing, out string message)
        {
            message = string.Empty;
            return true;
        }
    }
}
