using System;
using BRADEREX.Administration.Web.Models.OperationRegistry;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// Контроллер для работы с картой "Реестр операций".
	/// </summary>
	public class OperationRegistryController
		: BaseReadOnlyWithExtentionsController<
			OperationRegistryVm, long,
			OperationRegistryIndexModel,
			ConfiguredCardModel<OperationRegistryViewModelConfigurator>,
			OperationRegistryRights>
	{
		#region CTOR

		/// <summary>
		/// Конструктор.
		/// </summary>
		public OperationRegistryController(Lazy<IBaseGridControllerHelper<OperationRegistryVm, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		#endregion CTOR
	}
}
