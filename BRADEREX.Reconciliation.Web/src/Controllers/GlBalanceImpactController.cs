/*
 * Two read-only grid controllers over the GL balance-impact entities GlBalanceImpactI and
 * GlBalanceImpact2I, both using GlBalanceImpactRights, in the same shape as the bank
 * balance-impact controllers. Each opens its task in filter mode. Each fills its actions from just
 * the configuration, dashboard and extension groups, skipping base.FillActions. The second
 * controller is also marked QFSyncWithRowFiltering(false), which is the only difference between
 * them apart from their types.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.Data;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class GlBalanceImpactIController : 
		ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI, long, BRADEREX.Reconciliation.Web.Models.Data.GlBalanceImpactIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI, long>>, BRADEREX.Reconciliation.BL.Data.GlBalanceImpactRights>
	{
		public GlBalanceImpactIController(Lazy<IBaseGridControllerHelper<BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI, long>> gridControllerHelper) : 
				base(gridControllerHelper)
		{
		}
	
		/// <summary>
		/// Always true, so the task opens in filter mode on every request.
		/// </summary>
		protected override bool StartTaskInFilterMode()
		{ return true; }
	    
		/// <summary>
		/// Only the configuration, dashboard and extension groups are added; without
		/// base.FillActions, no other actions from it appear here.
		/// </summary>
		protected override void FillActions(UserActionsModel model)
		{
			base.FillConfigurationActions(model);
			base.FillDashboardActions(model);
			base.FillExtensionActions(model);
		}		
	}
	
	/// <summary>
	/// The attribute is given false; GlBalanceImpactIController above has no such attribute.
	/// </summary>
	[QFSyncWithRowFiltering(false)]
	public class GlBalanceImpact2IController : 
		ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I, long, BRADEREX.Reconciliation.Web.Models.Data.GlBalanceImpact2IndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I, long>>, BRADEREX.Reconciliation.BL.Data.GlBalanceImpactRights>
	{
		public GlBalanceImpact2IController(Lazy<IBaseGridControllerHelper<BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I, long>> gridControllerHelper) : 
				base(gridControllerHelper)
		{
		}
	
		/// <summary>
		/// Same fixed filter-mode start as the sibling controller.
		/// </summary>
		protected override bool StartTaskInFilterMode()
		{ return true; }
	    
		/// <summary>
		/// Same three action groups as GlBalanceImpactIController, also without base.FillActions.
		/// </summary>
		protected override void FillActions(UserActionsModel model)
		{
			base.FillConfigurationActions(model);
			base.FillDashboardActions(model);
			base.FillExtensionActions(model);
		}		
	}
}
