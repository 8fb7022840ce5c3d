using System;
using BRADEREX.Administration.Web.Models.OperationRegistry;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// Контроллер для работы с картой "Статистика выгрузки/загрузки файлов".
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None, usageExceptMode: false, description: null, savedConfigSuffix: "*", order: 100)]
	public class OperationStatisticsController
		: BaseReadOnlyWithExtentionsController<
			OperationStatistics, long,
			OperationStatisticsIndexModel,
			ConfiguredCardModel<ViewModelConfigurator<OperationStatistics, long>>,
			AllRights>
	{
		#region CTOR

		/// <summary>
		/// Конструктор.
		/// </summary>
		public OperationStatisticsController(Lazy<IBaseGridControllerHelper<OperationStatistics, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		#endregion CTOR
	}
}
