/*
 * Controllers for several entity screens, each built on a shared generic base controller that does
 * the work. Most of them only pass their injected helper to the base. The rest change behaviour by
 * overriding hooks: toolbar actions, index scripts, entity creation and editing, or the index
 * action itself. The interest rate controller adds a batch edit flow: a toolbar action opens the
 * BatchEdit view, the grid loads rows from BatchEdit_Read and posts changes to BatchEdit_Update.
 * The real account controller gives each new account blank bank and branch identifiers, processes
 * identifiers before an edit is saved, and returns a country's default account format as JSON
 * through a static helper.
 */
using System;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.GeneralSetup.Web.Models.ImportExport;

using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using System.Linq;

using MiroLin.Tech.BL.ExportImport;
using System.Linq.Expressions;
using System.Collections.Generic;

using System.Collections;





namespace BRADEREX.GeneralSetup.Web.Controllers
{

	/// <summary>
	/// Audit screen for ImportReject2SBy records keyed by long; it keeps the base audit actions
	/// except the deleted-records view.
	/// </summary>
	public class ImportReject2SByAuditController : ALRIMEX.Web.Main.Controllers.ExtentionController.AuditController<BRADEREX.GeneralSetup.BL.ImportReject2SBy, long, MiroLin.Tech.BL.ExportImport.ImportRejectRights, BRADEREX.GeneralSetup.Web.Models.ImportExport.ImportReject2SByIndexModel, BRADEREX.GeneralSetup.Web.Models.ImportExport.ImportRejectCardModel>
	{
		public ImportReject2SByAuditController(System.Lazy<ALRIMEX.Web.Main.Controllers.ReadOnlyController.IBaseGridControllerHelper<BRADEREX.GeneralSetup.BL.ImportReject2SBy, long>> gridControllerHelper) : base(gridControllerHelper)
		{
		}

		/// <summary>
		/// Throws on a null model before touching it, since the base and RemoveAction would both
		/// dereference it.
		/// </summary>
		protected override void FillActions(MiroLin.Web.Models.UserActionsModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			base.FillActions(model);
			// Must run after the base call, because the base fills the action list and only then
			// can the DeletedAudit entry be removed from it.
			model.RemoveAction(() => DeletedAudit(null));
		}
	}

}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Plain edit screen for IndexRate entities with int keys; all behaviour comes from the base
	/// and the injected helper.
	/// </summary>
	public class IndexRateController : ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.GeneralSetup.BL.IndexRate, BRADEREX.GeneralSetup.BL.IndexRate, int, BRADEREX.GeneralSetup.Web.Models.IndexRate.IndexRateIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.IndexRate.IndexRateViewModelConfigurator>, BRADEREX.GeneralSetup.BL.IndexRateRights>
	{
		public IndexRateController(System.Lazy<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<BRADEREX.GeneralSetup.BL.IndexRate, BRADEREX.GeneralSetup.BL.IndexRate, int>> controllerHelper) : base(controllerHelper)
		{
		}
	}
}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Edit screen for InterestRate entities that adds a per-date batch edit grid to the standard
	/// index and card pages.
	/// </summary>
	public class InterestRateController : ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.GeneralSetup.BL.InterestRate, BRADEREX.GeneralSetup.BL.InterestRate, long, BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateViewModelConfigurator>, BRADEREX.GeneralSetup.BL.InterestRateRights>
	{
		public InterestRateController(System.Lazy<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<BRADEREX.GeneralSetup.BL.InterestRate, BRADEREX.GeneralSetup.BL.InterestRate, long>> controllerHelper) : base(controllerHelper)
		{
		}

		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			// Registers the interestRateBatchEdit grid script on the index page; the toolbar
			// action added in FillActions calls a client function looked up under a matching
			// module key.
			MiroLin.Web.JavascriptHelper.AddGridScript(ViewData, "interestRateBatchEdit");
		}

		[MiroLin.BL.Localization.DisplayEntityNameAttribute("BatchEdit", typeof(SR))]
		[MiroLin.Web.Logging.ActionTypeActivityLogAttribute(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Edit)]
		public System.Web.Mvc.ActionResult BatchEdit(System.DateTime? date)
		{
			// Logs the action name together with a link built from the referring page.
			Logger.LogMessage($"{SR.BatchEdit} on {GetAHrefForReferer()}");

			// Builds the grid model for the saved configuration and the chosen date;
			// BatchEdit_Read makes the same call, so the page and its data come from the same
			// model.
			var model = BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateBatchEditGridModel.GetModelPerDate(SavedConfigSuffix, date.Value);

			// Passes the requested date to the InterestRateGrid view.
			ViewBag.date = date;

			return View("InterestRateGrid", model);
		}

		/// <summary>
		/// Data endpoint for the batch edit grid: it rebuilds the model for the date and returns
		/// its rates as JSON.
		/// </summary>
		public System.Web.Mvc.ActionResult BatchEdit_Read(System.DateTime? date, [Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
		{
			var model = BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateBatchEditGridModel.GetModelPerDate(SavedConfigSuffix, date.Value);

			Response.ContentType = "application/json";
			// ToDataSourceResult applies the paging, sorting and filtering sent in the Kendo
			// request before the result is serialized.
			return Content(model.InterestRates.ToDataSourceResult(request).ToJson());
		}

		/// <summary>
		/// Receives the edited rows, which the binder reads under the "models" prefix, and saves
		/// them in one repository call.
		/// </summary>
		[System.Web.Mvc.HttpPost]
		public System.Web.Mvc.ActionResult BatchEdit_Update([System.Web.Mvc.Bind(Prefix = "models")] IEnumerable<BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateBatchEditVM> interestRates)
		{
			// Resolves the repository from the container on each request instead of taking it from
			// the constructor.
			var rep = IocContainer.Get<IRepository<InterestRate, long>>();
			if (ModelState.IsValid)
			{
				// Each posted row exposes the entity it edits through Owner, so the repository
				// gets the entities rather than the view models.
				rep.Update(interestRates.Select(x => x.Owner));
			}
			else
			{
				// An invalid post gets status 400, so the grid's client side treats the response
				// as an error.
				Response.StatusCode = (int)System.Net.HttpStatusCode.BadRequest;
				// Stops IIS from replacing the 400 response body with its own error page, so the
				// JSON list of messages reaches the client.
				Response.TrySkipIisCustomErrors = true;
				// Flattens every model state entry into one list of error message strings.
				return Json(ModelState.Values.SelectMany(state => state.Errors).Select(error => error.ErrorMessage));
			}
			// A successful save returns an empty body.
			return new System.Web.Mvc.EmptyResult();
		}

		protected override void FillActions(MiroLin.Web.Models.UserActionsModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			base.FillActions(model);

			// The lambda identifies BatchEdit as the target and is given a default date, while the
			// client function opens the dialog and supplies the real date.
			model.AddToolBarAction(() => BatchEdit(new DateTime())).SetClientFunction("braderex.moduleData[\"braderex.interestRateBatchEdit\"].batchEditPerDateAction").SetDialogTitle(() => SR.BatchEdit);
		}
	}
}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Edit screen for intercompany accounts with long keys, with file attachments stored through
	/// AccFileStore.
	/// </summary>
	public class IntercoAccountController : ALRIMEX.Web.Main.Controllers.AttachmentController.EntityWithAttachmentsController<BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount, BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount, long, BRADEREX.GeneralSetup.Web.Models.Account.IntercoAccountIndexModel, BRADEREX.GeneralSetup.Web.Models.Account.IntercoAccountCardModel, BRADEREX.GeneralSetup.BL.AccFileStore, BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccountRights>
	{
		public IntercoAccountController(System.Lazy<ALRIMEX.Web.Main.Controllers.AttachmentController.IEntityWithAttachmentsControllerHelper<BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount, BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount, long, BRADEREX.GeneralSetup.BL.AccFileStore>> controllerHelper) : base(controllerHelper)
		{
		}
	}
}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// The attribute puts this screen in a hidden task category with no entity usage; the
	/// controller itself adds nothing to the base.
	/// </summary>
	[MiroLin.Web.Controllers.ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
	public class PartyBaseController : ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.GeneralSetup.BL.PartyBase, BRADEREX.GeneralSetup.BL.PartyBase, int, BRADEREX.GeneralSetup.Web.Models.PartyBase.PartyBaseIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.PartyBase.PartyBaseViewModelConfigurator>, MiroLin.Tech.BL.Security.Rights.AllRights>
	{
		public PartyBaseController(System.Lazy<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<BRADEREX.GeneralSetup.BL.PartyBase, BRADEREX.GeneralSetup.BL.PartyBase, int>> controllerHelper) : base(controllerHelper)
		{
		}
	}

}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	[MiroLin.Web.Controllers.ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
	public class AccountBaseCompanyController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseGridController<BRADEREX.GeneralSetup.BL.AccountBaseCompany, long, BRADEREX.GeneralSetup.Web.Models.Account.AccountBaseCompanyIndexModel, BRADEREX.GeneralSetup.BL.AccountRights>
	{
		public AccountBaseCompanyController(System.Lazy<ALRIMEX.Web.Main.Controllers.ReadOnlyController.IBaseGridControllerHelper<BRADEREX.GeneralSetup.BL.AccountBaseCompany, long>> gridControllerHelper) : base(gridControllerHelper)
		{
		}

		/// <summary>
		/// Overrides the grid index so it accepts the full parameter list but never renders the
		/// grid.
		/// </summary>
		public override System.Web.Mvc.ActionResult Index(string filterId, string viewId, ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode showMode = ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.Auto, int page = 1, int pageSize = -1, string filterValue = null, string filterPropertyPath = null, string filterOperator = null, bool filterEncoded = false, ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridFilterModel filterModel = null, string filter = null)
		{
			// Every request to this action gets a 404, whatever filter, view or paging values it
			// carries.
			return new System.Web.Mvc.HttpNotFoundResult();
		}
	}

}

#pragma warning restore

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Generic edit screen with attachments for account types that hold bank account identifiers;
	/// the constraints require that TAccountVM derives from TAccount and that identifiers point
	/// back to TAccount.
	/// </summary>
	public class RealAccountController<TAccount, TAccountVM, TAccountIndexModel, TAccountCardModel, TFileStorage, TAccountRights, TBankAccountIdentifier> : ALRIMEX.Web.Main.Controllers.AttachmentController.EntityWithAttachmentsController<TAccount, TAccountVM, long, TAccountIndexModel, TAccountCardModel, TFileStorage, TAccountRights>
		where TAccount : BRADEREX.GeneralSetup.BL.AccountBase, BRADEREX.GeneralSetup.BL.IRealAccountBase<TBankAccountIdentifier>, BRADEREX.GeneralSetup.BL.IRealAccount<TBankAccountIdentifier>, MiroLin.Tech.BL.IEntityWithAttachments<TFileStorage>, new()
		where TAccountVM : TAccount, new()
		where TAccountIndexModel : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<TAccountVM, long>
		where TAccountCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
		where TFileStorage : MiroLin.Tech.BL.IEntityWithAttachment<MiroLin.Tech.BL.AttachedFileStore>, new()
		where TAccountRights : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
		where TBankAccountIdentifier : BankAccountIdentifierBase<TBankAccountIdentifier, TAccount>, new()
	{
		public RealAccountController(System.Lazy<ALRIMEX.Web.Main.Controllers.AttachmentController.IEntityWithAttachmentsControllerHelper<TAccount, TAccountVM, long, TFileStorage>> controllerHelper) : base(controllerHelper)
		{
		}

		protected override object GetEntityForCreate()
		{
			// Builds a new account template together with its extenders.
			var account = CreateNewTemplateWithExtenders();

			// Adds the blank bank and branch identifiers to the new entity before the attachment
			// data is set and the template is returned.
			RealAccountControllerHelper.SetNewAccountIdentifiers<TAccount, TBankAccountIdentifier>(account.Entity);
			SetAttachmentData(account);


            return account;
		}

		protected override void EditEntityInTransaction(long id, MiroLin.BL.EntityWithExtenders<TAccount, long> entityWithExtenders)
		{

			// Checked first because the identifier processing below reads
			// entityWithExtenders.Entity.
			if (entityWithExtenders == null)
			{
				throw new ArgumentNullException("entityWithExtenders");
			}

			// Processes the account's identifiers before the base call, so the base edit works
			// with the processed identifier set.
			RealAccountHelper<TAccount, TBankAccountIdentifier>.ProcessAccountIdentifiers(entityWithExtenders.Entity);

			base.EditEntityInTransaction(id, entityWithExtenders);
		}


		[System.Web.Mvc.AcceptVerbs(System.Web.Mvc.HttpVerbs.Get | System.Web.Mvc.HttpVerbs.Post)]
		public virtual System.Web.Mvc.ActionResult GetDefaultBAFForCountry(string countryID)
		{
			// Declared virtual so a derived account controller can replace the lookup; by default
			// it defers to the shared static helper.
			return RealAccountControllerHelper.GetDefaultBAFForCountry(this, countryID);
		}
	}




	/// <summary>
	/// Static helpers kept apart from the generic controller so they can be called without its type
	/// parameters.
	/// </summary>
	public static class RealAccountControllerHelper
	{
		/// <summary>
		/// Creates two identifiers, one of type Bank and one of type Branch, both marked Main,
		/// owned by the account, given a blank value and sharing one freshly generated group Guid
		/// so they are linked as a pair.
		/// </summary>
		public static void SetNewAccountIdentifiers<TAccount, TBankAccountIdentifier>(TAccount account)
			where TAccount : IRealAccountBase<TBankAccountIdentifier>
			where TBankAccountIdentifier : MiroLin.BL.CmpPsevdoOwned<long, TAccount>, IBankAccountIdentifier, IBankAccountIdentifierBase, new()

		{
			Guid group = Guid.NewGuid();

			TBankAccountIdentifier bank = new TBankAccountIdentifier
			{
				Main = true,
				Owner = account,
				IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Bank,
				IdentifierGroup = group
			};
			bank.SetValue(string.Empty, null);
			account.Identifiers.Add(bank);


			TBankAccountIdentifier branch = new TBankAccountIdentifier
			{
				Main = true,
				Owner = account,
				IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Branch,
				IdentifierGroup = group
			};
			branch.SetValue(string.Empty, null);
			account.Identifiers.Add(branch);
		}

		public static System.Web.Mvc.ActionResult GetDefaultBAFForCountry(System.Web.Mvc.Controller controller, string countryID)
		{
			// Loads the formats for countryID together with every "DEF-FREE" format; for a country
			// with no formats of its own the list holds only the "DEF-FREE" rows, so the last
			// fallback below returns the first of them.
			List<AccountFormat> afsa = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.Where(b => b.Country.Id == countryID || b.Code == "DEF-FREE").NCacheable().ToList();

			// Picks a format in three steps: first a format marked default for countryID, then
			// one whose country matches countryID, then the first row returned. The first step
			// also checks the country, so a "DEF-FREE" row flagged as default for another country
			// cannot win over the requested country's own formats.
			var af = afsa.Find(b => b.DefaultForCountry && b.Country != null && b.Country.Id == countryID) ??
					afsa.Find(b => b.Country != null && b.Country.Id == countryID) ??
					afsa.FirstOrDefault();
			// An empty list, meaning no country match and no "DEF-FREE" row, gives an empty
			// response instead of JSON.
			if (af == null)
			{
				return new System.Web.Mvc.EmptyResult();
			}

			controller.Response.ContentType = "application/json";
			// Serializes the chosen format with the library's JSON helper and returns it as UTF-8
			// application/json content.
			return new System.Web.Mvc.ContentResult { Content = MiroLin.BL.Serialization.JSON.ToJson(af, true, true, 10, false, true, true, false, true), ContentType = "application/json", ContentEncoding = System.Text.Encoding.UTF8 };
		}
	}

}
