using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    /// <summary>
    /// A controller that adds actions to an entity's main controller; the main controller sets
    /// itself as master when it lists its extensions.
    /// </summary>
    public abstract class BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseEntityController<TEntity, TId>, IExtentionController
        where TEntity : class, IEntity<TId>, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        public BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer> MasterController { get; set; }

        /// <summary>The request's context is handed on to the master, whose helpers an extension's action calls (the
        /// filter of a ticket, the grid's configuration): the factory routes the action here, not to the master.</summary>
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            base.Initialize(requestContext);
            if (MasterController != null && MasterController.ControllerContext?.Controller == null)
                MasterController.ControllerContext = new System.Web.Mvc.ControllerContext(requestContext, MasterController);
        }
    }
}
