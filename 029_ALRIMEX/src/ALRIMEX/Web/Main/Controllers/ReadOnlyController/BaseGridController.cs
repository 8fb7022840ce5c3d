using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    /// <summary>
    /// Grid controller: the filter controller fixed to grid filter parameters, with the grid model
    /// that lays out, filters and loads the entities.
    /// </summary>
    public class BaseGridController<TEntity, TId, TModel, TFRContainer>
        : BaseFilterController<TEntity, TId, EntityFilterParameters, GridFilterModel, TFRContainer>, IContextDependentController
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
    {
        public BaseGridController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
            : base(new Lazy<IBaseFilterControllerHelper<TEntity, TId, EntityFilterParameters, GridFilterModel>>(() => gridControllerHelper.Value))
        {
        }

        protected IBaseGridControllerHelper<TEntity, TId> GridControllerHelper => (IBaseGridControllerHelper<TEntity, TId>)FilterHelper;

        /// <summary>Filters of the menu entry the controller was opened from.</summary>
        public IReadOnlyCollection<EntityFilterParameter> ContextDependentFilters { get; private set; }

        public void SetContextDependentFilters(IReadOnlyCollection<EntityFilterParameter> filters) => ContextDependentFilters = filters;
    }
}
