/*
 * Edit controller for ImportFolder entities that inherits its grid, card and edit actions and only
 * adds client scripts. The index, details and edit pages each get the import localization script
 * built by IncomingFileController. The edit page also loads the importFolderCard script.
 */
#region usings

#region global

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;

#endregion

using BRADEREX.Administration.Web.Models.ExportImport;

#endregion

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	///     Контроллер
	/// </summary>
	public class ImportFolderController : BaseEditController<ImportFolder, ImportFolder, long, ImportFolderIndexModel, ConfiguredCardModel<ImportFolderViewModelConfigurator>, ImportFolderRights>
	{
		#region Constructors

		/// <summary>
		///     Initializes a new instance of the controller.
		/// </summary>
		public ImportFolderController(System.Lazy<IBaseEditControllerHelper<ImportFolder, ImportFolder, long>> controllerHelper) : base(controllerHelper)
		{
		}

		#endregion

		#region protected overrides

		/// <summary>
		///     Initializes javascript for entity index view.
		/// </summary>
		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();

			// The index page registers the localization text as a grid script, while the details
			// and edit pages register the same text as a card script.
			JavascriptHelper.AddCustomGridScript(ViewData, "importIncomingFileGridScript",
				IncomingFileController.GetImportLocalizationScript());
		}

		/// <summary>
		///     Initializes javascript for entity details view.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();

			JavascriptHelper.AddCustomCardScript(ViewData, "importIncomingFileCardScript",
				IncomingFileController.GetImportLocalizationScript());
		}

		/// <summary>
		///  Инициализация скриптов на странице редактирования.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();

			JavascriptHelper.AddCustomCardScript(ViewData, "importIncomingFileCardScript",
				IncomingFileController.GetImportLocalizationScript());

			// The folder card script is added after the localization script, and only on the edit
			// page.
			JavascriptHelper.AddCardScript(ViewData, "importFolderCard");
		}
		#endregion
	}
}
