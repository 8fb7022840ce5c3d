/*
 * A read-only grid controller for Account2Rec entities keyed by long, which customizes three
 * things on top of its base. GetEntityViewParameters swaps the incoming view parameters for an
 * Account2RecEntityViewParametersVM, the type paired with the configurator that
 * EntityViewParametersType reports. The lookup autocomplete falls back to a default property path
 * when the caller gives none. FillActions keeps the base actions and then adds five report entries
 * under the Reports submenu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.Setup;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class Account2RecController : 
		ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long, BRADEREX.Reconciliation.Web.Models.Setup.Account2RecIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Account.SimpleAccountViewModelConfigurator>, BRADEREX.GeneralSetup.BL.AccountRights>
	{
		public Account2RecController(Lazy<IBaseGridControllerHelper<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>> controllerHelper) : 
				base(controllerHelper)
		{
		}
	
		/// <summary>
		/// Reports the configurator type for view parameters; it is paired with
		/// GetEntityViewParameters, which returns the matching Account2RecEntityViewParametersVM.
		/// </summary>
		protected override Type EntityViewParametersType 
		{ get { return typeof(Account2RecViewParametersVmConfigurator); } }
	
		protected override EntityViewParameters GetEntityViewParameters(EntityViewParameters pars)
		{
            // A new object is built on each call and initialized from pars, and that new object is
            // returned in place of pars.
            var newPars = new Account2RecEntityViewParametersVM();
			newPars.Initialize(pars);
			return newPars;
		}
	
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]      
        [GridAction(EnableCustomBinding = true)]        
        public override ContentResult _ListLookupAutocomplete(string query, IList<ConfigurationFilterItem> autocompleteFilters, ConfigurationFilterItem dependantFilter, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, string lookupPropertyPath, bool? isEditMode, string autocompleteProperty = null)
        {
	        // Null and empty both select the default path, so a caller cannot ask for an empty
	        // property path; any non-empty value passes through unchanged.
	        if (String.IsNullOrEmpty(autocompleteProperty))
	        {
	            // The default is the registry id string of Account2Rec with "#Master.Description"
	            // appended, so a type id "X" gives "X#Master.Description".
	            autocompleteProperty = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Account2Rec)) + "#Master.Description";
	        }
	        return base._ListLookupAutocomplete(query, autocompleteFilters, dependantFilter, dependantFilters, preFiltersJSON, lookupPropertyPath, isEditMode, autocompleteProperty);
        }	
	    
		protected override void FillActions(UserActionsModel model)
		{
			// Checked before the base call, so a null model fails here with the parameter name
			// rather than inside the base.
			if (model == null)
				throw new ArgumentNullException("model");
	
			// Base actions go in first, so the report entries below follow them.
			base.FillActions(model);
			
			// Each report entry points at that report controller's Index action, allows several
			// selected rows, sits under the SR.Reports submenu with its own caption and is set to
			// use POST.
			model.AddSubmenuAction<RptByAccountController>(x => x.Index(new long[0]), ActionSelectionType.Multiple, SR.Reports, actionCaption: SR.RecByAccountReportTitle).SetUsePostMethod();
			model.AddSubmenuAction<RptByAccountSummaryController>(x => x.Index(new long[0]), ActionSelectionType.Multiple, SR.Reports, actionCaption: SR.RecByAccountSumReportTitle).SetUsePostMethod();
			model.AddSubmenuAction<RptByAccountEntriesSummaryController>(x => x.Index(new long[0]), ActionSelectionType.Multiple, SR.Reports, actionCaption: SR.RecByAccountEntriesSumReportTitle).SetUsePostMethod();
			model.AddSubmenuAction<RptByCompanySummaryController>(x => x.Index(new long[0]), ActionSelectionType.Multiple, SR.Reports, actionCaption: SR.RecByCompanySumReportTitle).SetUsePostMethod();
			model.AddSubmenuAction<RptBalanceVerificationController>(x => x.Index(new long[0]), ActionSelectionType.Multiple, SR.Reports, actionCaption: SR.RecVerifyBalReportTitle).SetUsePostMethod();
		}
	}
}
