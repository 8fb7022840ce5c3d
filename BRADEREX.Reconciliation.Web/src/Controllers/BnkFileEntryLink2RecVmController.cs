/*
 * Grid controllers for bank file entries linked to reconciliation and for their import errors,
 * both under BnkFileStatementRights. The first adds an Import toolbar action. That action resolves
 * BnkFileEntry2RecImportHelper, imports the entry with the given id and shows a partial dialog
 * whose message comes from the helper's error text for the result. The import error controller
 * adds nothing to its base except being placed in HiddenCategory.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.Setup;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class BnkFileEntryLink2RecVmController : 
		ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.Reconciliation.Web.Models.BnkFileEntryLink2RecVm, long, BRADEREX.Reconciliation.Web.Models.BnkFileEntryLink2RecVmIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.Reconciliation.Web.Models.BnkFileEntryLink2RecVmConfigurator>, BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementRights>
	{
		public BnkFileEntryLink2RecVmController(Lazy<IBaseGridControllerHelper<BRADEREX.Reconciliation.Web.Models.BnkFileEntryLink2RecVm, long>> gridControllerHelper) : 
				base(gridControllerHelper)
		{
		}
		
		[GridAction]
		[DisplayEntityName("ImportBankFileEntry", typeof(SR))]
		public ActionResult Import(long id)
		{
            // The helper is resolved once per request, and the same instance both imports the
            // entry and turns the result into a message.
            var helper = IocContainer.Get<BnkFileEntry2RecImportHelper>();
		    var result = helper.ImportFileEntry(id);
			// GetErrorMessage is called for every result, so the helper decides what text, if any,
			// a successful import shows.
			return PartialDialogView(dialogMessage: helper.GetErrorMessage(result));
		}	
		
		protected override void FillActions(UserActionsModel model)
		{
			// Guarded before the base call, so a null model fails here with its parameter name.
			if (model == null)
				throw new ArgumentNullException("model");
				
			base.FillActions(model);
			// The expression names this controller's Import action; Single selection ties it to
			// one selected row. The action is grouped under SR.Import and given availability mode
			// 15.
			model.AddToolBarAction(() => Import(0), ActionSelectionType.Single, true, ControllerNamespace, ControllerName).SetSubGroupName(() => SR.Import).SetAvailabilityMode(15);
		}	
	}
	

    /// <summary>
    /// Placed in HiddenCategory rather than a visible task category; the grid itself adds nothing
    /// beyond its base.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
	public class BnkFileEntryLink2RecImportErrorController : 
		ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportError, long, BRADEREX.Reconciliation.Web.Models.BnkFileEntryLink2RecImportErrorIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportError, long>>, BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementRights>
	{
		public BnkFileEntryLink2RecImportErrorController(Lazy<IBaseGridControllerHelper<BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportError, long>> gridControllerHelper) : 
				base(gridControllerHelper)
		{
		}	
	}	
}
