/*
 * Web controller for posting bank file statements to the reconciliation and cash modules and
 * undoing that posting, with toolbar actions and client-side localization for the posting dialogs.
 * Each posting action turns two booleans into a ModuleID bit set and passes the work to the
 * IFileStatementImportHelper taken from IocContainer. It then redirects back, or, if an exception
 * is thrown, returns a dialog with the error text. The *Test actions return JSON flags, combined
 * over every registered IFileEntryImportHelper, that tell the client which modules can be posted
 * to, which use balance control and, for undo, which hold links to the statement. FillActions adds
 * the toolbar buttons that open these dialogs, and the InitializeScripts overrides inject the
 * strings those dialogs show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Models.BankArea;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Logging;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Provides action methods for the BnkFileStatement entity.
	/// </summary>
	public class BnkFileStatementController : BaseEditController<BnkFileStatement, BnkFileStatement, long, BnkFileStatementIndexModel, ConfiguredCardModel<BnkFileStatementViewModelConfigurator>, BnkFileStatementRights>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BnkFileStatementController"/> class.
		/// </summary>
		public BnkFileStatementController(Lazy<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		/// <summary>
		/// For testing purposes.
		/// </summary>
		public virtual JsonResult PostSingleTest(long id)
		{
			// The id is not used; the single-statement dialog gets the same module flags as the
			// multi-select one.
			return this.PostTest();
		}

		/// <summary>
		/// Post the BnkFileStatement entity with the given ID to modules.
		/// </summary>
		[DisplayEntityName("PostFileStmt", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Edit)]
		public ActionResult PostSingle(long id, bool postToRec, bool postToCash, bool overrideBC)
		{
			// Logged before posting is attempted, so the entry is written whether or not posting
			// succeeds.
			this.Logger.LogMessage(SR.PostFileStmt + " on " + this.GetAHrefForReferer());

			// An explicit RedirectUrl request parameter takes precedence over the controller's
			// default redirect.
			string redirect = this.Request.Params["RedirectUrl"] ?? this.GetRedirect();
			// The flags are OR-ed into one value, for example postToRec true and postToCash false
			// gives ModuleID.Rec, and both false gives no module bits at all.
			ModuleID moduleID = (postToRec ? ModuleID.Rec : 0) | (postToCash ? ModuleID.Cash : 0);
			try
			{
				// A failure is caught below and shown as a dialog instead of a redirect. A balance
				// control rejection (overrideBC false) is none: it is kept on the statement's link
				// (its state and import errors, shown on the statement's card).
				IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().PostStatement(id, moduleID, overrideBC);
			}
			catch (Exception e)
			{
				// The dialog text joins the entity label, the failure label and the exception
				// message; the exception itself is not rethrown.
				return this.PartialDialogView(dialogMessage: BRADEREX.GeneralSetup.BL.SR.BnkFileStatement + " " + SR.PostingFailed + ": " + e.Message);
			}

			return this.RedirectTo(redirect);
		}

		/// <summary>
		/// For testing purposes.
		/// </summary>
		public virtual JsonResult PostTest()
		{
			// Starting from two empty sets, each helper adds its ModuleID to PostTo, and to IsBC
			// only when its balance control is enabled. For example, a Rec helper with balance
			// control plus a Cash helper without it gives IsBC = Rec and PostTo = Rec|Cash. With
			// no helpers registered the seed is returned unchanged and every flag below is false.
			var moduleIDs = IocContainer.GetAll<IFileEntryImportHelper<BnkFileStatement, BnkFileStatementEntry>>()
				.Aggregate((IsBC: ModuleID.None, PostTo: ModuleID.None),
				(res, hlp) => (res.IsBC | (hlp.IsBalancesControlEnabled ? hlp.ModuleID : 0), res.PostTo | hlp.ModuleID));
			// Each JSON flag tests one module bit of the combined sets for the client dialog.
			return new JsonResult { Data = new { isBCRec = (moduleIDs.IsBC & ModuleID.Rec) != 0, isBClash = (moduleIDs.IsBC & ModuleID.Cash) != 0, postToRec = (moduleIDs.PostTo & ModuleID.Rec) != 0, postToCash = (moduleIDs.PostTo & ModuleID.Cash) != 0 } };
		}

		/// <summary>
		/// Post the seleted BnkFileStatement to modules.
		/// </summary>
		[GridAction]
		[DisplayEntityName("PostFileStmts", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Edit)]
		public ActionResult Post(long[] ids, bool postToRec, bool postToCash, bool overrideBC)
		{
			this.Logger.LogMessage(SR.PostFileStmts + " on " + this.GetAHrefForReferer());

			// RedirectUrl from the request wins over GetRedirect, as in PostSingle.
			string redirect = this.Request.Params["RedirectUrl"] ?? this.GetRedirect();
			ModuleID moduleID = (postToRec ? ModuleID.Rec : 0) | (postToCash ? ModuleID.Cash : 0);

			try
			{
				// The whole batch goes to the helper in a single call, so one try covers every
				// selected statement and any exception ends the action with one dialog.
				IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().PostStatements(ids, moduleID, overrideBC, null);
			}
			catch (Exception e)
			{
				return this.PartialDialogView(dialogMessage: BRADEREX.GeneralSetup.BL.SR.BnkFileStatements + " " + SR.PostingFailed + ": " + e.Message);
			}
			return this.RedirectTo(redirect);
		}

		/// <summary>
		/// For testing purposes.
		/// </summary>
		public virtual JsonResult UndoPostTest(long id)
		{
			// A module counts as posted when its helper finds a link for the whole statement or at
			// least one link for its entries; UndoPostTo collects every registered helper's
			// module.
			var moduleIDs = IocContainer.GetAll<IFileEntryImportHelper<BnkFileStatement, BnkFileStatementEntry>>()
				.Aggregate((IsPosted: ModuleID.None, UndoPostTo: ModuleID.None),
				(res, hlp) => (res.IsPosted | ((hlp.GetStatementLink(id) != null || (hlp.GetStatementEntriesLinksCount(id) > 0)) ? hlp.ModuleID : 0), res.UndoPostTo | hlp.ModuleID));
			return new JsonResult
			{
				Data = new
				{
					isBCRec = (moduleIDs.IsPosted & ModuleID.Rec) == 0x0,
					isBClash = (moduleIDs.IsPosted & ModuleID.Cash) == 0x0,
					postToRec = (moduleIDs.UndoPostTo & ModuleID.Rec) != 0,
					postToCash = (moduleIDs.UndoPostTo & ModuleID.Cash) != 0
				}
			};
		}

		/// <summary>
		/// Undo post BnkFileStatement with the given ID in modules (with visible actions).
		/// </summary>
		[DisplayEntityName("UndoPosting", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Edit)]
		public ActionResult UndoPost(long id, bool postToRec, bool postToCash)
		{
			this.Logger.LogMessage(SR.UndoPosting + " on " + this.GetAHrefForReferer());

			string redirect = this.Request.Params["RedirectUrl"] ?? this.GetRedirect();
			ModuleID moduleID = (postToRec ? ModuleID.Rec : 0) | (postToCash ? ModuleID.Cash : 0);

			try
			{
				// The single id is wrapped in an array because the helper only offers an undo for
				// several statements.
				IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().UndoStatementsPosting(new long[] { id }, moduleID, null);
			}
			catch (Exception e)
			{
				return this.PartialDialogView(dialogMessage: BRADEREX.GeneralSetup.BL.SR.BnkFileStatement + " " + SR.UndoPostingFailed + ": " + e.Message);
			}
			return this.RedirectTo(redirect);
		}

		/// <summary>
		/// Fills the actions in the specified model.
		/// </summary>
		/// <param name="model">The configurator.</param>
		protected override void FillActions(UserActionsModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			// Base actions are added first, so the posting buttons come after them in the toolbar.
			base.FillActions(model);

			// The lambda only names the Post action for the toolbar; the multi-select button sends
			// the chosen ids and dialog choices. Both posting buttons share one client function
			// and differ in their dlg-import-type attribute value.
			model.AddToolBarAction(() => this.Post(null, false, false, false), ActionSelectionType.Multiple, false, this.ControllerNamespace, this.ControllerName)
				.SetSubGroupName(() => SR.Posting)
				.SetDialogTitle(() => SR.PostFileStmts)
				.SetActionHtmlAttributes(new Dictionary<string, string> { ["dlg-import-type"] = "STATEMENT" })
				.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onPosting")
				.SetActionHtmlClasses("action-emphasize");
			// Single selection, because UndoPost takes one id; it also shows a confirmation text
			// in its dialog.
			model.AddToolBarAction(() => this.UndoPost(0, false, false), ActionSelectionType.Single, false, this.ControllerNamespace, this.ControllerName)
				.SetSubGroupName(() => SR.Posting)
				.SetDialogTitle(() => SR.UndoPosting)
				.SetActionHtmlAttributes(new Dictionary<string, string> { ["dlg-import-type"] = "UNDO" })
				.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onPosting")
				.SetDialogText(() => SR.UndoStatementsPostingDialog)
				.SetActionHtmlClasses("action-emphasize");
		}

		/// <summary>
		/// Initializes the scripts for UI in "Index" action.
		/// </summary>
		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			// The same localization script is added to the grid here and to the card in Details
			// and Edit.
			JavascriptHelper.AddCustomGridScript(this.ViewData, "importIncomingFileGridScript", GetImportLocalizationScript());
		}

		/// <summary>
		/// Initializes the scripts for UI in "Details" action.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			JavascriptHelper.AddCustomCardScript(this.ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
		}

		/// <summary>
		/// Initializes the scripts for UI in "Edit" action.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCustomCardScript(this.ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
		}

		private static string GetImportLocalizationScript()
		{
			// The builder comes from a pool and is handed back by GetStringAndRelease, so it must
			// not be used after that call.
			StringBuilder s = PooledStringBuilder.Get(512);
			// Keeps an existing window.locale.import object, so these assignments add keys without
			// removing ones set by other scripts.
			s.Append("window.locale.import = window.locale.import || {};");
			s.Append("window.locale.import.postTo = \"").Append(SR.PostTo).Append("\";");
			s.Append("window.locale.import.reconciliation = \"").Append(SR.Reconciliation).Append("\";");
			s.Append("window.locale.import.cash = \"").Append(SR.Cash).Append("\";");
			// The overrideBC and undoPostTo strings are needed only by this statement dialog,
			// which offers the balance-control override and undo.
			s.Append("window.locale.import.overrideBC = \"").Append(SR.OverrideBC).Append("\";");
			s.Append("window.locale.import.noModulesToPost = \"").Append(SR.NoModulesToPost).Append("\";");
			s.Append("window.locale.import.undoPostTo = \"").Append(SR.UndoPostingTo).Append("\";");
			return s.GetStringAndRelease();
		}

	}
}
