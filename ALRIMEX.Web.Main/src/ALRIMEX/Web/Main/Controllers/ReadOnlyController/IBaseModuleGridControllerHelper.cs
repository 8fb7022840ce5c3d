/*
 * Prepares the scripts for index and details pages, working on the view data passed in.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Web.Mvc;

	using MiroLin.BL;

	public interface IBaseModuleGridControllerHelper<TEntity, TId>
		where TEntity : IEntity<TId>
		where TId : System.IEquatable<TId>
	{
		void InitializeScriptsForIndex(ViewDataDictionary viewData);

		void InitializeScriptsForDetails(ViewDataDictionary viewData);
	}
}
