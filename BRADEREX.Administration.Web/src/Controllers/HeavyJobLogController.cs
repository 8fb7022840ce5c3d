/*
 * Read-only grid and card controller for HeavyJobLog records. The base class supplies the views
 * and the injected helper; this class only adds the card script for the details view.
 */
#region usings

#region global
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
#endregion

using BRADEREX.Administration.Web.Models.HeavyJob;

#endregion

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	///     Контроллер представления HeavyJobLog
	/// </summary>
	public class HeavyJobLogController : BaseReadOnlyController<HeavyJobLog, long, HeavyJobLogIndexModel, ConfiguredCardModel<HeavyJobViewModelConfigurator>, HeavyJobLogRights>
	{
		/// <summary>
		///     Конструктор
		/// </summary>
		public HeavyJobLogController(System.Lazy<IBaseGridControllerHelper<HeavyJobLog, long>> controllerHelper) : base(controllerHelper)
		{

		}

		#region Переопределяемые методы контроллера
		/// <summary>
		///  Initializes javascript for entity details view.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			// The base scripts are added first, then the heavyJobLogCard script goes into the same
			// view data.
			this.InitializeScriptsForComponent();
		}

		private void InitializeScriptsForComponent()
		{
			JavascriptHelper.AddCardScript(ViewData, "heavyJobLogCard");
		}
		#endregion
	}
}
