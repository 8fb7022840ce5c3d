/*
 * Edit controller for reconciliation parameters that loads the rcnRuleParamCard script on edit
 * cards. Each availability request for a parameter reloads the stored record, and a predefined one
 * is limited to view-only.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
namespace BRADEREX.Reconciliation.Web.Controllers {
	public class RcnPrmController : BaseEditController<RcnPrm, RcnPrm, long, RcnParamIndexModel, ConfiguredCardModel<RcnParamViewModelConfigurator>, RcnPrmRights> {
		public RcnPrmController(Lazy<IBaseEditControllerHelper<RcnPrm, RcnPrm, long>> controllerHelper) :
			base(controllerHelper) {
		}
		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCardScript(this.ViewData, "rcnRuleParamCard");
		}
		
		/// <summary>
		/// Uses the given repository or, when none is passed, resolves one from the IoC container;
		/// a missing record counts as not predefined.
		/// </summary>
		private static bool IsPaeamPredefined(long id, IRepository<RcnPrm, long> spRepository = null) => (spRepository ?? IocContainer.Get<IRepository<RcnPrm, long>>()).Get(id)?.IsPredefined ?? false;

		protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName) {
			// Any other entity type, a null Entity or a parameter that is not predefined falls
			// through to the base rules.
			if (!(entity is EntityWithExtenders<RcnPrm, long> vmExtender) || vmExtender.Entity == null || !RcnPrmController.IsPaeamPredefined(vmExtender.Entity.Id)) {
				return base.GetActionsAvailability(entity, defaultAvailability, actionName);
			}
			
			// A predefined parameter gets View alone, whatever defaultAvailability and actionName
			// are.
			return UserActionMode.View;
		}
	} 
} 
