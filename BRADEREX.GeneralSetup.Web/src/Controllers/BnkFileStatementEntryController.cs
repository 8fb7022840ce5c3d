/*
 * Web controller for posting single bank file statement entries to the reconciliation and cash
 * modules, with a toolbar action and client scripts for the entry grid and card. The posting
 * actions turn two booleans into a ModuleID bit set and call PostEntry on the statement import
 * helper from IocContainer for each entry. They redirect back when every call succeeds and return
 * an error dialog at the first exception. PostTest gives the client flags, combined over all
 * registered IFileEntryImportHelper instances, for the modules it can offer. The script overrides
 * add localized dialog strings and, on the grid, CSS that replaces the text of the Credit
 * aggregate with direction symbols.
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
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Modularity;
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
	/// Provides action methods for the BnkFileStatementEntry entity.
	/// </summary>
	public class BnkFileStatementEntryController : BaseEditController<BnkFileStatementEntry, BnkFileStatementEntryVM, long, BnkFileStatementEntryIndexModel, ConfiguredCardModel<BnkFileStatementEntryViewModelConfigurator>, BnkFileStatementRights>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BnkFileStatementEntryController"/> class.
		/// </summary>
		public BnkFileStatementEntryController(Lazy<IBaseEditControllerHelper<BnkFileStatementEntry, BnkFileStatementEntryVM, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		/// <summary>
		/// For testing purposes.
		/// </summary>
		public virtual JsonResult PostSingleTest(long id)
		{
			// The id is not used; the flags depend only on the registered helpers.
			return this.PostTest();
		}

		/// <summary>
		/// Post the BnkFileStatementEntry entity with the given ID to modules.
		/// </summary>
		[DisplayEntityName("PostFileEntry", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Edit)]
		public ActionResult PostSingle(long id, bool postToRec, bool postToCash)
		{
			// Logged before posting, so it is written even when posting fails.
			this.Logger.LogMessage(SR.PostFileEntry + " on " + this.GetAHrefForReferer());

			string redirect = this.Request.Params["RedirectUrl"] ?? this.GetRedirect();
			// Example: postToCash true alone gives ModuleID.Cash; both true gives Rec|Cash.
			// Entries take no balance-control override flag.
			ModuleID moduleID = (postToRec ? ModuleID.Rec : 0) | (postToCash ? ModuleID.Cash : 0);
			try
			{
				// Entries are posted one by one through the statement-level helper, whose type is
				// closed over BnkFileStatement.
				IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().PostEntry(id, moduleID);
			}
			catch (Exception e)
			{
				return this.PartialDialogView(dialogMessage: BRADEREX.GeneralSetup.BL.SR.BnkFileStatementEntry + " " + SR.PostingFailed + ": " + e.Message);
			}

			return this.RedirectTo(redirect);
		}

		/// <summary>
		/// For testing purposes.
		/// </summary>
		public virtual JsonResult PostTest()
		{
			// This resolves the non-generic IFileEntryImportHelper, not the statement-typed one,
			// and builds the same two sets. Each helper adds its module to PostTo, and to IsBC
			// only if balance control is enabled. With no helpers both sets stay empty and all
			// flags are false.
			var moduleIDs = IocContainer.GetAll<IFileEntryImportHelper>()
				.Aggregate((IsBC: ModuleID.None, PostTo: ModuleID.None),
				(res, hlp) => (res.IsBC | (hlp.IsBalancesControlEnabled ? hlp.ModuleID : 0), res.PostTo | hlp.ModuleID));
			return new JsonResult { Data = new { isBCRec = (moduleIDs.IsBC & ModuleID.Rec) != 0, isBClash = (moduleIDs.IsBC & ModuleID.Cash) != 0, postToRec = (moduleIDs.PostTo & ModuleID.Rec) != 0, postToCash = (moduleIDs.PostTo & ModuleID.Cash) != 0 } };
		}

		/// <summary>
		/// Post the seleted BnkFileStatementEntry to modules.
		/// </summary>
		[GridAction]
		[DisplayEntityName("PostFileEntries", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Edit)]
		public ActionResult Post(long[] ids, bool postToRec, bool postToCash)
		{
			// A null array is rejected before logging; an empty array posts nothing and just
			// redirects.
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			this.Logger.LogMessage(SR.PostFileEntries + " on " + this.GetAHrefForReferer());

			string redirect = this.Request.Params["RedirectUrl"] ?? this.GetRedirect();
			ModuleID moduleID = (postToRec ? ModuleID.Rec : 0) | (postToCash ? ModuleID.Cash : 0);
			// Each entry gets its own PostEntry call. At the first exception the loop stops:
			// earlier entries have already been passed to PostEntry and later ones are never
			// tried.
			foreach (var id in ids)
			{
				try
				{
					IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().PostEntry(id, moduleID);
				}
				catch (Exception e)
				{
					string message = BRADEREX.GeneralSetup.BL.SR.BnkFileStatementEntry + " " + SR.PostingFailed + ": " + e.Message;
					return this.PartialDialogView(dialogMessage: message);
				}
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

			base.FillActions(model);

			// The lambda only names the Post action; the button takes multiple selected rows, and
			// the ENTRY attribute value tells this dialog apart from the statement dialogs that
			// use the same client function.
			model.AddToolBarAction(() => this.Post(null, false, false), ActionSelectionType.Multiple, false, this.ControllerNamespace, this.ControllerName)
				.SetSubGroupName(() => SR.Posting)
				.SetDialogTitle(() => SR.PostFileEntries)
				.SetActionHtmlAttributes(new Dictionary<string, string> { ["dlg-import-type"] = "ENTRY" })
				.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onPosting")
				.SetActionHtmlClasses("action-emphasize");
		}

		/// <summary>
		/// Initializes the scripts for UI in "Index" action.
		/// </summary>
		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			JavascriptHelper.AddCustomGridScript(this.ViewData, "importIncomingFileGridScript", GetImportLocalizationScript());
			// Gets the converter whose BoolToSymbol output becomes the CSS content below.
			IDefaultDirectionConverter ddc = IocContainer.Get<IDefaultDirectionConverter>();
			string columnNameDebit = BRADEREX.GeneralSetup.BL.SR.Credit;
			// For grid aggregate items titled with the Credit label, a value of true is shown with
			// the symbol for false and false with the symbol for true. The original text span is
			// hidden, leaving only the symbol.
			JavascriptHelper.AddGridInlineCss(this.ViewData, @"
.grid-aggregate-item[title=""" + columnNameDebit + @": true""]:before {
  content: """ + ddc.BoolToSymbol(false) + @""";
}
.grid-aggregate-item[title=""" + columnNameDebit + @": false""]:before {
  content: """ + ddc.BoolToSymbol(true) + @""";
}
.grid-aggregate-item[title=""" + columnNameDebit + @": true""] > span,
.grid-aggregate-item[title=""" + columnNameDebit + @": false""] > span {
  display: none;
}
");
		}

		/// <summary>
		/// Initializes the scripts for UI in "Details" action.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			// Details and Edit share the same card scripts through InitializeScripts.
			this.InitializeScripts();
		}

		/// <summary>
		/// Initializes the scripts for UI in "Edit" action.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			this.InitializeScripts();
		}

		private void InitializeScripts()
		{
			// Runs when the card document is ready and sets the label column cells to an inherited
			// width.
			JavascriptHelper.AddCustomCardOnDocReadyScript(this.ViewData, "LabelCSS", "$('td.labelCol').css('width', 'inherit');");
			JavascriptHelper.AddCustomCardScript(this.ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
		}

		private static string GetImportLocalizationScript()
		{
			// The pooled builder is handed back by GetStringAndRelease and must not be touched
			// after it.
			StringBuilder s = PooledStringBuilder.Get(512);
			s.Append("window.locale.import = window.locale.import || {};");
			s.Append("window.locale.import.postTo = \"").Append(SR.PostTo).Append("\";");
			s.Append("window.locale.import.reconciliation = \"").Append(SR.Reconciliation).Append("\";");
			s.Append("window.locale.import.cash = \"").Append(SR.Cash).Append("\";");
			// Only the post strings are set here; entries have no balance-control override or undo
			// dialog.
			s.Append("window.locale.import.noModulesToPost = \"").Append(SR.NoModulesToPost).Append("\";");
			return s.GetStringAndRelease();
		}
	}
}
