/*
 * An abstract edit controller shared by the bank statement controllers. It is generic over the
 * statement entity, its view model and the grid model, with the card configurator and rights type
 * fixed. Its constructor turns on loading data after the document is ready, and its index setup
 * adds the amount-with-currency grid script before letting the controller helper add its own
 * scripts.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public abstract class BaseBnkStatementController<TBnkStatement, TBnkStatementVM, TGridModel> : 
		ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<TBnkStatement, TBnkStatementVM, long, TGridModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.Reconciliation.Web.Models.BnkStatementViewModelConfigurator>, BRADEREX.Reconciliation.BL.Data.BnkStatementRights>
			where TBnkStatement : BnkStatement, new()			
			where TBnkStatementVM : BnkStatement, new()		
			where TGridModel : BnkStatementIndexModelBase<TBnkStatementVM> 
	{
		protected BaseBnkStatementController(Lazy<IBaseEditControllerHelper<TBnkStatement, TBnkStatementVM, long>> controllerHelper) : 
				base(controllerHelper)
		{
			// Done in the constructor, so every derived controller gets this loading behavior
			// without repeating the call.
			LoadDataAfterDocumentReady();
		}
		
		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			// Added after the base scripts, and the helper runs after this, with ViewData already
			// holding them.
			ViewData.AddGridScript("gridAmountWithCurrency"); 
			ControllerHelper.InitializeScriptsForIndex(ViewData);
		}
	}
}
