/*
 * Controller whose only action redirects to a fixed scheduler panel handler path. ConfigSecurity
 * keeps the base security setup and then requires the UpdateRight of HeavyJobRights for that
 * action.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using System;
using System.Web.Mvc;
using FluentSecurity;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// Дашборд с информацией о запущенных заданиях.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("SchedulerDashboard", typeof(ALRIMEX.Web.Main.SR))]
	[ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None, usageExceptMode: false, description: null, savedConfigSuffix: "*", order: 100)]
	public class SchedulerDashboardController : CustomTaskController
	{
		#region Methods

		/// <summary>
		/// перенаправляет на панель планировщика заданий.
		/// </summary>
		public ActionResult Index()
		{
			// The target is a fixed application-relative handler path, not a link built from this
			// application's routes.
			return Redirect("/CrystalQuartzPanel.axd");
		}

		/// <seealso cref="CustomTaskController.ConfigSecurity" />
		public override void ConfigSecurity(ConfigurationExpression configurator)
		{
			// A null configurator is rejected before any security rule is registered.
			if (configurator == null) throw new ArgumentNullException(nameof(configurator));
			base.ConfigSecurity(configurator);
			// This rule is added after the base configuration, so Index needs the HeavyJobRights
			// update right in addition to what the base requires.
			configurator.For<SchedulerDashboardController>(x => x.Index()).RequireFunctionalRight<HeavyJobRights>(typeof(UpdateRight));
		}

		#endregion Methods
	}
}
