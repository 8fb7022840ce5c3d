/*
 * Controls the two-grid pages for reconciliation rules. It adds the rcnInit card script and two
 * toolbar actions that open a card for a new bank or GL cancellation. It also picks the redirect
 * after save from the rule type: reconciliation rules keep the base redirect, and the two
 * cancellation types send the user to the matching creation action.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class RcnRuleController : BaseTwoGridRcnRuleController<RcnRuleVM, RcnRule, long, RcnRuleController, ReconciliationRuleIndexModel, ReconciliationRuleViewModelConfigurator, RcnRuleRights, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>
	{
		public RcnRuleController(Lazy<IBaseEditControllerHelper<RcnRule, RcnRuleVM, long>> controllerHelper) : base(controllerHelper) {}

		#region overrides
		/// <summary>
		/// rcnInit is registered ahead of whatever scripts the base adds.
		/// </summary>
		protected override void InitializeScripts()
		{
			ViewData.AddCardScript("rcnInit");
			base.InitializeScripts();
		}

		protected override void FillActions(UserActionsModel model)
		{
			if (model is null)
				throw new ArgumentNullException("model");

			base.FillActions(model);

			// Both actions are grouped under the CreateCancellation subgroup, and SetIsGoToCard
			// marks each of them as opening a card.
			model.AddToolBarAction(() => CreateBankCancellation()).SetIsGoToCard(true).SetSubGroupName(() => SR.CreateCancellation);
			model.AddToolBarAction(() => CreateGlCancellation()).SetIsGoToCard(true).SetSubGroupName(() => SR.CreateCancellation);
		}

		protected override string GetOnSaveActionRedirectUrl(EntityWithExtenders<RcnRuleVM, long> entity)
		{
			if (entity is null)
				throw new ArgumentNullException("entity");

			// For cancellation rules, returns an action name rather than the base URL; for
			// example, saving an Ent1Cancellation rule leads to CreateBankCancellation. Any
			// RuleType outside the three listed throws.
			switch (entity.Entity.RuleType)
			{
				case RuleType.Reconciliation:
					return base.GetOnSaveActionRedirectUrl(entity);
				case RuleType.Ent1Cancellation:
					return "CreateBankCancellation";
				case RuleType.Ent2Cancellation:
					return "CreateGlCancellation";
				default:
					throw new NotImplementedException($"Rec reconciliation RuleType can't be ${entity.Entity.RuleType.ToStringEnum()}");
			}
		}

		#endregion overrides
	}
}
