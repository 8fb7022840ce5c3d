#region usings

#region global

using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

#endregion

using BRADEREX.Administration.Web.Models.ExportImport;

#endregion

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	///     Контроллер
	/// </summary>
	[MiroLin.Web.Controllers.ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), order: 100)]
	public class ImportRejectController : BaseReadOnlyWithExtentionsController<ImportReject, long, ImportRejectIndexModel, ConfiguredCardModel<ViewModelConfigurator<ImportReject, long>>, AllRights>
	{
		#region Constructors

		/// <summary>
		///     Initializes a new instance of the controller.
		/// </summary>
		public ImportRejectController(System.Lazy<IBaseGridControllerHelper<ImportReject, long>> gridControllerHelper) : base(gridControllerHelper)
		{
		}

		#endregion
	}
}
