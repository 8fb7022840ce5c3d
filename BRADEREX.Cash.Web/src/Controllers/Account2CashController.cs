/*
 * Read-only list of cash accounts that adjusts the base grid controller in four places. Lookup
 * autocomplete fills in a default search property and then defers to the base. View parameters are
 * wrapped in an account-specific model. Details loads the account, checks whether it is
 * intercompany and redirects to the matching account card. The action menu gains two report
 * entries that take several selected accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using AutoMapper;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Reports;
using BRADEREX.Cash.Web.Models.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// Read-only account list used for lookups, opening the matching account card and linking to
	/// analysis reports.
	/// </summary>
	public class Account2CashController(
		Lazy<IBaseGridControllerHelper<Account2Cash, long>> controllerHelper,
		Lazy<IMapperHelper> mapperHelper)
		: BaseReadOnlyWithExtentionsController<Account2Cash, long, Account2CashIndexModel, ConfiguredCardModel<VMConfigurator<Account2Cash, long>>, AccountRights>(controllerHelper)
	{
		private readonly Lazy<IMapperHelper> _mapperHelper = mapperHelper;
		/// <summary>
		/// The mapper helper stays unresolved until Mapper is first read, and each read returns its
		/// GlobalMapper.
		/// </summary>
		protected IMapper Mapper => _mapperHelper.Value.GlobalMapper;

		[GridAction(EnableCustomBinding = true)]
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		public override ContentResult _ListLookupAutocomplete(string query, IList<ConfigurationFilterItem> autocompleteFilters, ConfigurationFilterItem dependantFilter, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, string lookupPropertyPath, bool? isEditMode, string autocompleteProperty = null)
		{
			// Without an explicit property, autocomplete searches the master description, keyed by
			// this type's registered class id.
			if (string.IsNullOrEmpty(autocompleteProperty))
			{
				autocompleteProperty = $"{ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Account2Cash))}#Master.Description";
			}

			// The base search gets the default property only when the caller gave none; a given
			// property passes through unchanged.
			return base._ListLookupAutocomplete(query, autocompleteFilters, dependantFilter, dependantFilters, preFiltersJSON, lookupPropertyPath, isEditMode, autocompleteProperty);
		}

		protected override Type EntityViewParametersType => typeof(Account2CashViewParametersVmConfigurator);

		/// <summary>
		/// The incoming parameters are copied into an account-specific view model through
		/// Initialize, and that model is returned in their place.
		/// </summary>
		protected override EntityViewParameters GetEntityViewParameters(EntityViewParameters pars)
		{
			var parsVm = new Account2CashEntityViewParametersVM();
			parsVm.Initialize(pars);
			return parsVm;
		}

		[DisplayEntityName("Details", typeof(SR))]
		[ActionTypeActivityLog(ActionType.ListView)]
		[ReadOnlyContext]
		public override ActionResult Details(long id)
		{
			// If no account has this id, Get yields null and the check falls back to false, so the
			// link opens the plain Account card. The id is appended with invariant formatting, so
			// 42 becomes "…42".
			var url = ControllerTools.GetDetailTaskLink(((IocContainer.Get<IRepository<Account2Cash, long>>().Get(id)?.IsIntercoAccount() ?? false)
				? typeof(IntercoAccount) : typeof(Account)).FullName, GetUrlPrefix()) + id.ToStringInvariant();
			return RedirectTo(url);
		}

		/// <summary>
		/// Adds the report submenu on top of the base actions.
		/// </summary>
		protected override void FillActions(UserActionsModel model)
		{
			// The argument is checked before base.FillActions runs, so the base never receives a
			// null model.
			if(model == null)
				throw new ArgumentNullException(nameof(model));

			base.FillActions(model);

			// Both reports accept several selected accounts and are sent by POST so the selected
			// ids go in the request body rather than the URL.
			model.AddSubmenuAction<DiscrepancyAnalysisReportController>(x =>
				x.Index(Array.Empty<long>()),
				selectionType: ActionSelectionType.Multiple,
				submenuName: SR.Reports,
				actionCaption: SR.DiscrepancyAnalysisReport).SetUsePostMethod();

			// Shares the Reports submenu with the entry above, so the two reports appear side by
			// side.
			model.AddSubmenuAction<BankAccountAnalysisReportController>(x =>
				x.Index(Array.Empty<long>()),
				selectionType: ActionSelectionType.Multiple,
				submenuName: SR.Reports,
				actionCaption: SR.BankAccountAnalysisReport).SetUsePostMethod();
		}
	}
}
