/*
 * Gives extensions of a grid controller a grid helper of their own, which is created on first use
 * and set up with this controller's saved-configuration suffix each time it is read. The context
 * filters come from the master controller, so they are null while no master is set.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    /// <summary>
    /// An extension of a grid controller: it works with the same grid helper as its master.
    /// </summary>
    public abstract class BaseGridExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>
        where TEntity : class, IEntity<TId>, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        /// <summary>
        /// The helper is built only when GridControllerHelper is first read.
        /// </summary>
        private readonly Lazy<IBaseGridControllerHelper<TEntity, TId>> _gridControllerHelper;

        protected BaseGridExtentionController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
        {
            _gridControllerHelper = gridControllerHelper;
        }

        protected IBaseGridControllerHelper<TEntity, TId> GridControllerHelper
        {
            get
            {
                var helper = _gridControllerHelper.Value;
                // Init runs on every read, not once, so each caller gets the helper set to
                // SavedConfigSuffix, which BaseEntityController looks up once and then caches.
                helper.Init(SavedConfigSuffix);
                return helper;
            }
        }

        /// <summary>The master's context filters: the extension is not opened from a menu entry itself.</summary>
        protected IReadOnlyCollection<EntityFilterParameter> ContextDependentFilters => MasterController?.ContextDependentFilters;
    }
}
