/*
 * Defines the import-status portlet grid, where each column key is registered with a caption and a
 * cell built from an ImportStatusDto field. FillColumns first builds filter URL strings, each
 * pairing a controller target with one or two conditions on a file link. It then attaches them as
 * double-click links on the count columns. Reject count columns get a red variant tied to a
 * client-side condition script, and the ratio columns are single charts over two row values. Most
 * URL strings carry literal [[data.…]] tokens rather than values computed in this class.
 */
using System.Linq;
using System.Web;
using BRADEREX.Administration.Web.Models.ExportImport;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.GridConfiguration;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Administration.Web.Controllers {
	public class ImportStatusPortletGridCellsConfiguration : BasePredefinedCustomCellGridConfig<ImportStatusPortletModel, ImportStatusDto> {
		/// <summary>
		/// Passes the base class the portlet's key string, a new ImportStatusPortletGridBuilder and
		/// the portlet name, so each instance gets its own builder.
		/// </summary>
		public ImportStatusPortletGridCellsConfiguration() : base(
			"IMPORT_STATS_PT", new ImportStatusPortletGridBuilder(), "ImportStatusPortlet") {
		}

		/// <summary>
		/// These are the column keys handed to AddColumn in FillColumns. IMPORTED_COUNT is also
		/// passed as the second script argument of the status column's condition.
		/// </summary>
		public const string FOLDER_NAME = "FolderName";
		public const string STATUS = "Status";
		public const string IMPORTED_COUNT = "ImportedCount";
		public const string IMPORTED_BNK_ENT_COUNT = "ImportedBnkEntCount";
		public const string REJECT_COUNT = "RejectCount";
		public const string UPDATED_COUNT = "UpdatedCount";
		public const string IGNORED_COUNT = "IgnoredCount";
		public const string IMPORTED_TO_REJECTED = "ImportedToRejected";
		public const string CREATION_DATETIME = "CreationDateTime";
		public const string MODIFICATION_DATETIME = "ModificationDateTime";
		public const string ERROR_CODE = "ErrorCode";
		public const string ERROR_MESSAGE = "ErrorMessage";
		public const string POSTED_CASH_COUNT = "PostedCashCount";
		public const string REJECT_ST_CASH_COUNT = "RejectStCashCount";
		public const string IGNORED_ST_CASH_COUNT = "IgnoredStCashCount";
		public const string REJECT_ENT_CASH_COUNT = "RejectEntCashCount";
		public const string POSTED_CASH_TO_REJECTED = "PostedCashToRejected";
		public const string POSTED_REC_COUNT = "PostedRecCount";
		public const string REJECT_ST_REC_COUNT = "RejectStRecCount";
		public const string IGNORED_ST_REC_COUNT = "IgnoredStRecCount";
		public const string REJECT_ENT_REC_COUNT = "RejectEntRecCount";
		public const string POSTED_REC_TO_REJECTED = "PostedRecToRejected";

		/// <summary>
		/// Registers all columns in one pass. The filter link strings are computed first, then each
		/// AddColumn call pairs a key, a caption lambda and a cell builder that may use those
		/// strings.
		/// </summary>
		protected override void FillColumns() {
			// Holds the Details action URL of IncomingFileController within its routing area. The
			// folder column appends "/[[data.FileId]]" to it.
			string accountUrl = TypeReflection.GetControllerActionUrl<IncomingFileController>(v => v.Details(0), RoutingHelper.GetControllerArea(typeof(IncomingFileController).FullName));
			// Uses the first type that extends ImportReject when one exists, otherwise
			// ImportReject itself. Both the reject list link and rejectFilePath depend on this
			// choice.
			var RejTy = MappingConvention.GetExtendesTypes(typeof(ImportReject)).FirstOrDefault() ?? typeof(ImportReject);
			// Property path strings on EntityFileLink, used as the filtered property names in the
			// file-link conditions below.
			string fileIdProg = PropertyPathInfo.New<EntityFileLink>(t => t.File.Id).ToString();
			string entVerProp = PropertyPathInfo.New<EntityFileLink>(t => t.EntityVer).ToString();
			// Joins the class id of RejTy and the path to the incoming file id with a '#'. For an
			// extender type the path gains a "Master." prefix, giving
			// "<id>#Master.IncomingFile.Id"; otherwise it is "<id>#IncomingFile.Id". The result is
			// URL-encoded before it goes into filterByFileId.
			string rejectFilePath = $"{ClassesByIdRegistry.GetIdByTypeAsStr(RejTy)}#{(MappingConvention.IsExtender(RejTy) ? $"{"Master."}{"IncomingFile.Id"}" : "IncomingFile.Id")}";

			// Builds the condition that the link's file id equals the row's file id token. The
			// leading 0 and 1 in each condition pair match the order in which the pair is passed
			// to GetComplexFilterUrl.
			var fileInFolderFilter = GridFilterHelper.GenerateFilterForUrl(
					0, fileIdProg, FilterOperator.Equal, "[[data.FileId]]", false
				)
				;
			// Requires EntityVer greater than 1 and is combined with the file condition into the
			// link for the imported count column.
			var isRejectFilter = GridFilterHelper.GenerateFilterForUrl(
					1, entVerProp, FilterOperator.GreaterThan, "1", false,
					true, true
				)
				;
			string hash = GetComplexFilterUrl(
				"[[data.HandlerController:notEncoded]]",
				fileInFolderFilter,
				isRejectFilter
			);

			// Has the same shape but requires EntityVer less than 1, which gives the link for the
			// updated count column.
			var isNoErrorFilter = GridFilterHelper.GenerateFilterForUrl(
					1, entVerProp, FilterOperator.LessThan, "1", false,
					true, true
				)
				;
			string hashNoErr = GetComplexFilterUrl(
				$"[[data.HandlerController:notEncoded]]",
				fileInFolderFilter,
				isNoErrorFilter
			);

			// These single-condition links take a target controller, a property path and the row's
			// file id. They serve the imported bank entry, posted cash and posted rec count
			// columns.
			string importedBnkEntHash =
				GetFilterUrl("[[data.ImportedBankEntryController:notEncoded]]",
					"[[data.ImportedBankEntry2FilePath]]", "[[data.FileId]]");
			// Points at the list task of RejTy and filters the encoded rejectFilePath by the row's
			// file id. Both variants of the reject count column share this link.
			string filterByFileId = GetFilterUrl(ControllerTools.GetListTaskLink(RejTy.FullName),
					HttpUtility.UrlEncode(rejectFilePath), "[[data.FileId]]");

			string postedCashBnkFromFileHash =
				GetFilterUrl(
					"[[data.PostedToCashController:notEncoded]]",
					"[[data.PostedToCashEntry2FilePath]]", "[[data.FileId]]");

			string postedRecBnkFromFileHash =
				GetFilterUrl(
					"[[data.PostedToRecController:notEncoded]]",
					"[[data.PostedToRecEntry2FilePath]]", "[[data.FileId]]");

			// The cash and rec statement links repeat the file-id condition on EntityFileLink and
			// add a state condition. The In value lists "1;2" and "65;66" feed the rejected and
			// the ignored statement columns respectively.
			var cashInFileFolder = GridFilterHelper.GenerateFilterForUrl(
					0, fileIdProg, FilterOperator.Equal, "[[data.FileId]]", false
				)
				;
			var isCashStatementRejectedFilter = GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToCashStmntLink2StatePath]]", FilterOperator.In,
					"1;2", false
				)
				;
			string rejected = GetComplexFilterUrl(
				"[[data.HandlerController:notEncoded]]",
				cashInFileFolder,
				isCashStatementRejectedFilter
			);
			var cashInFolderFilter = GridFilterHelper.GenerateFilterForUrl(
				0, fileIdProg, FilterOperator.Equal, "[[data.FileId]]", false
			);
			var isCashStatementIgnoredFilter =
				GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToCashStmntLink2StatePath]]",
					FilterOperator.In,
					"65;66", false
				);
			string ignored =
				GetComplexFilterUrl(
					"[[data.HandlerController:notEncoded]]", cashInFolderFilter,
					isCashStatementIgnoredFilter
				);
			// Entry-level links filter on the imported bank entry's file path instead of
			// EntityFileLink. They target the imported bank entry controller rather than the
			// handler controller.
			var cashInFileFilter = GridFilterHelper.GenerateFilterForUrl(
					0, "[[data.ImportedBankEntry2FilePath]]", FilterOperator.Equal,
					"[[data.FileId]]", false
				)
				;
			// The state list "1;3" differs from the statement lists above; the rec entries link
			// uses the same value.
			var isCashRejectedFilter = GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToCashEntryLink2StatePath]]",
					FilterOperator.In, "1;3", false
				)
				;
			string rejectedCash = GetComplexFilterUrl(
				"[[data.ImportedBankEntryController:notEncoded]]",
				cashInFileFilter, isCashRejectedFilter
			);
			var recInFileFolder = GridFilterHelper.GenerateFilterForUrl(
					0, fileIdProg, FilterOperator.Equal, "[[data.FileId]]", false
				)
				;
			var isStatementInRecFilter = GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToRecStmntLink2StatePath]]",
					FilterOperator.In, "1;2", false
				)
				;
			string rejectedRec = GetComplexFilterUrl(
				"[[data.HandlerController:notEncoded]]", recInFileFolder,
				isStatementInRecFilter
			);
			var recInFileFolderFilter = GridFilterHelper.GenerateFilterForUrl(
					0, fileIdProg, FilterOperator.Equal, "[[data.FileId]]", false
				)
				;
			var isStatementIgnoredInRecFilter =
				GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToRecStmntLink2StatePath]]",
					FilterOperator.In,
					"65;66", false
				);
			string ignoredRec =
				GetComplexFilterUrl(
					"[[data.HandlerController:notEncoded]]",
					recInFileFolderFilter, isStatementIgnoredInRecFilter
				);
			var recInFileFilter = GridFilterHelper.GenerateFilterForUrl(
					0, "[[data.ImportedBankEntry2FilePath]]", FilterOperator.Equal,
					"[[data.FileId]]", false
				)
				;
			var isRecRejectedFilter = GridFilterHelper.GenerateFilterForUrl(
					1, "[[data.PostedToRecEntryLink2StatePath]]",
					FilterOperator.In, "1;3", false
				)
				;
			string rejectedRecEntrs = GetComplexFilterUrl(
				"[[data.ImportedBankEntryController:notEncoded]]",
				recInFileFilter, isRecRejectedFilter
			);

			// The folder cell links to the IncomingFile details page for the row's file id.
			AddColumn(FOLDER_NAME, () => SR.FilePath, GridBuilder.LinkColumn(l => l.FilePath, () => $"{accountUrl}/[[data.FileId]]"));
			// Shows a green status cell by default. SetCondition attaches a plain variant of the
			// same cell under the wasImportSuccessful script, which receives "RejectedCount" and
			// the IMPORTED_COUNT key.
			AddColumn(STATUS, () => MiroLin.Tech.BL.SR.FileState, GridBuilder.InfoColumn(l => l.StatusLocalized).SetColorScheme("green").Done()
				.SetCondition(GetScript("wasImportSuccessful", new JsVar<string>("RejectedCount", IMPORTED_COUNT)),
					GridBuilder.InfoColumn(l => l.StatusLocalized).Done()));
			AddColumn(IMPORTED_COUNT, () => MiroLin.Tech.BL.SR.NumberOfEntitiesImported, GridBuilder.InfoColumn(l => l.ImportedCount).Done().SetDblClickLink(hash));
			AddColumn(IMPORTED_BNK_ENT_COUNT, () => MiroLin.Tech.BL.SR.NumberOfBankEntriesImported, GridBuilder.InfoColumn(l => l.ImportedBankEntryCount).Done().SetDblClickLink(importedBnkEntHash));
			// Both variants keep the reject list link, and the red one is tied to the
			// noRejectsPresent script over RejectedCount. The statement and entry reject columns
			// below repeat this pattern with their own counts and links.
			AddColumn(REJECT_COUNT, () => MiroLin.Tech.BL.SR.NumberOfEntitiesRejected, GridBuilder.InfoColumn(l => l.RejectedCount).SetDblClickLink(filterByFileId).Done()
				.SetCondition(GetScript("noRejectsPresent", new JsVar<string>("RejectedCount")), GridBuilder.InfoColumn(l => l.RejectedCount).SetColorScheme("red").SetDblClickLink(filterByFileId).Done()));
			AddColumn(UPDATED_COUNT, () => MiroLin.Tech.BL.SR.NumberOfEntitiesUpdated, GridBuilder.InfoColumn(l => l.UpdatedCount).Done().SetDblClickLink(hashNoErr));
			AddColumn(IGNORED_COUNT, () => MiroLin.Tech.BL.SR.NumberOfEntitiesIgnored, GridBuilder.InfoColumn(l => l.IgnoredCount).Done());
			// Draws a chart over two row values, ImpUpdRejCount and ImpUpdCount. The posted cash
			// and posted rec charts pair ImportedBankEntryCount with their own posted counts.
			AddColumn(IMPORTED_TO_REJECTED, () => MiroLin.Tech.BL.SR.ImportedPerc, GridBuilder.SingleChartColumn(l => l.ImpUpdRejCount, l => (l.ImpUpdCount)));
			AddColumn(POSTED_CASH_COUNT, () => MiroLin.Tech.BL.SR.PostedCash,
				GridBuilder.InfoColumn(l => l.PostedToCashCount).Done().SetDblClickLink(postedCashBnkFromFileHash));
			AddColumn(REJECT_ST_CASH_COUNT, () => MiroLin.Tech.BL.SR.RejectedStatementsCash, GridBuilder.InfoColumn(l => l.PostedToCashRejectedStmntsCount)
				.SetDblClickLink(rejected).Done()
				.SetCondition(GetScript("noRejectsPresent", new JsVar<string>("PostedToCashRejectedStmntsCount")),
					GridBuilder.InfoColumn(l => l.PostedToCashRejectedStmntsCount).SetColorScheme("red").SetDblClickLink(rejected).Done()));
			AddColumn(IGNORED_ST_CASH_COUNT, () => MiroLin.Tech.BL.SR.IgnoredStatementsCash,
				GridBuilder.InfoColumn(l => l.PostedToCashIgnoredStmntsCount).Done().SetDblClickLink(ignored));
			AddColumn(REJECT_ENT_CASH_COUNT, () => MiroLin.Tech.BL.SR.RejectedEntriesCash, GridBuilder.InfoColumn(l => l.PostedToCashRejectedEntriesCount)
				.SetDblClickLink(rejectedCash).Done()
				.SetCondition(GetScript("noRejectsPresent", new JsVar<string>("PostedToCashRejectedEntriesCount")),
					GridBuilder.InfoColumn(l => l.PostedToCashRejectedEntriesCount).SetColorScheme("red").SetDblClickLink(rejectedCash)
						.Done()));
			AddColumn(POSTED_CASH_TO_REJECTED, () => MiroLin.Tech.BL.SR.PostedCashPerc,
				GridBuilder.SingleChartColumn(l => l.ImportedBankEntryCount, l => (l.PostedToCashCount)));
			AddColumn(POSTED_REC_COUNT, () => MiroLin.Tech.BL.SR.PostedRec,
				GridBuilder.InfoColumn(l => l.PostedToRecCount).Done().SetDblClickLink(postedRecBnkFromFileHash));
			AddColumn(REJECT_ST_REC_COUNT, () => MiroLin.Tech.BL.SR.RejectedStatementsRec, GridBuilder.InfoColumn(l => l.PostedToRecRejectedStmntsCount)
				.SetDblClickLink(rejectedRec).Done()
				.SetCondition(GetScript("noRejectsPresent", new JsVar<string>("PostedToRecRejectedStmntsCount")),
					GridBuilder.InfoColumn(l => l.PostedToRecRejectedStmntsCount).SetColorScheme("red").SetDblClickLink(rejectedRec).Done()));
			AddColumn(IGNORED_ST_REC_COUNT, () => MiroLin.Tech.BL.SR.IgnoredStatementsRec,
				GridBuilder.InfoColumn(l => l.PostedToRecIgnoredStmntsCount).Done().SetDblClickLink(ignoredRec));
			AddColumn(REJECT_ENT_REC_COUNT, () => MiroLin.Tech.BL.SR.RejectedEntriesRec, GridBuilder.InfoColumn(l => l.PostedToRecRejectedEntriesCount)
				.SetDblClickLink(rejectedRecEntrs).Done()
				.SetCondition(GetScript("noRejectsPresent", new JsVar<string>("PostedToRecRejectedEntriesCount")),
					GridBuilder.InfoColumn(l => l.PostedToRecRejectedEntriesCount).SetColorScheme("red").SetDblClickLink(rejectedRecEntrs).Done()));
			AddColumn(POSTED_REC_TO_REJECTED, () => MiroLin.Tech.BL.SR.PostedRecPerc,
				GridBuilder.SingleChartColumn(l => l.ImportedBankEntryCount, l => (l.PostedToRecCount)));
			// The last four columns are plain info cells with no link or condition.
			AddColumn(CREATION_DATETIME, () => SR.CreationDateTime, GridBuilder.InfoColumn(l => l.CreationDateTime).Done());
			AddColumn(MODIFICATION_DATETIME, () => SR.ModificationDateTime, GridBuilder.InfoColumn(l => l.ModificationDateTime).Done());
			AddColumn(ERROR_CODE, () => MiroLin.Tech.BL.SR.ErrorCode, GridBuilder.InfoColumn(l => l.ErrorCode).Done());
			AddColumn(ERROR_MESSAGE, () => MiroLin.Tech.BL.SR.ErrorMessage, GridBuilder.InfoColumn(l => l.ErrorMessage).Done());
		}
	}
}
