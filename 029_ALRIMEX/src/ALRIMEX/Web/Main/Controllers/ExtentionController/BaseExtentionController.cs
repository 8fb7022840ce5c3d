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
    }
}
