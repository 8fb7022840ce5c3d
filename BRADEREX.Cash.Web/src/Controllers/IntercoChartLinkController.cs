/*
 * Provides the edit controller for single intercompany chart links, using the chart's rights class
 * and the configured link card model, under a hidden task category.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.Serialization;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using MiroLin.Web;
using MiroLin.Web.Models;
using Newtonsoft.Json.Converters;
using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.Web.Controllers {
	[ControllerTaskCategory(
		typeof(HiddenCategory),
		MiroLin.BL.EntityUsage.EntityUsage.None,
		false,
		null,
		"*",
		100
	)]
	public class IntercoChartLinkController : BaseEditController<IntercoChartLink, IntercoChartLink, long, IntercoChartLinkIndexModel, ConfiguredCardModel<IntercoChartLinkViewModelConfigurator>, IntercoChartRights> {
		public IntercoChartLinkController(Lazy<IBaseEditControllerHelper<IntercoChartLink, IntercoChartLink, long>> controllerHelper) : base(controllerHelper) { }

		/// <summary>
		/// The empty body adds no actions and does not call the base, so the link card gets none of
		/// the base FillActions actions.
		/// </summary>
		protected override void FillActions(UserActionsModel model) {
		}
	}
}
