/*
 * Adds edit-page script setup to the index and details setup inherited from the grid helper, each
 * working on the view data passed in.
 */
namespace ALRIMEX.Web.Main.Controllers.EditController
{
	using System.Web.Mvc;

	using MiroLin.BL;
	using MiroLin.Tech.BL.Security.Rights;
	using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

	public interface IBaseModuleEditControllerHelper<TEntity, TId> : IBaseModuleGridControllerHelper<TEntity, TId>
		where TEntity : IEntity<TId>, new()
		where TId : System.IEquatable<TId>
	{
		void InitializeScriptsForEdit(ViewDataDictionary viewData);
	}
}
