/*
 * Gives a controller its extension controllers, bound to the same entity, id, rights container,
 * model and card model types; it derives from the non-generic interface of the same name, so code
 * without the type arguments can still hold it.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Collections.Generic;

	using MiroLin.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Web.Controllers.BaseController;
	using MiroLin.Web.Models.CardModel;
	using ALRIMEX.Web.Main.Controllers.ExtentionController;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;

	public interface IControllerWithExtentions<TEntity, TId, TModel, TCardModel, TFRContainer> : IControllerWithExtentions
		where TEntity : class, IEntity<TId>, new()
		where TId : System.IEquatable<TId>
		where TModel : BaseReadOnlyModel<TEntity, TId>
		where TCardModel : DefaultCardModel, new()
		where TFRContainer : FunctionalRightsContainer, IReadRights
	{
		/// <summary>
		/// Type arguments go in a different order here, with the rights container before the two
		/// models.
		/// </summary>
		IEnumerable<BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>> GetExtentions();
	}
}
