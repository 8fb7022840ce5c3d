/*
 * Edit controller for the bank account analysis report filter. Its edit and details cards both
 * register the same pair of scripts: a generated constants script, then the filter card script.
 * GetConstantsSctipt builds a JavaScript assignment that puts a window.baaReportFilter object on
 * the page. That object maps short client-side names to the filter's field and value names. The
 * method is public and static, so BankAccountAnalysisController registers the identical script on
 * its own screen without needing an instance of this controller.
 */
using System;

using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;

using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// Uses the same saved configuration suffix as BankAccountAnalysisController, but places the
	/// task under the setup analysis category rather than the cash portlet category.
	/// </summary>
	[ControllerTaskCategory(typeof(Cash.BL.Modularity.SetupAnalysisCategoryCash), EntityUsage.None, savedConfigSuffix: "BANK_ACCOUNT_ANALYSIS", order: 5)]
	[DisplayEntityName("BankAccountAnalysisFilter", typeof(SR))]
	public class BankAccountAnalysisFilterController : BaseEditController<BankAccountAnalysisRptFilter, BankAccountAnalysisRptFilter, long, Models.BankAccountAnalysis.BankAccountAnalysisFilterIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Models.BankAccountAnalysis.BankAccountAnalysisFilterCardVMConfigurator>, BankAccountAnalysisRptRights>
	{
		/// <summary>
		/// All editing behaviour comes from the base edit controller through the injected helper;
		/// this class only adds scripts.
		/// </summary>
		public BankAccountAnalysisFilterController(
			Lazy<IBaseEditControllerHelper<BankAccountAnalysisRptFilter, BankAccountAnalysisRptFilter, long>> controllerHelper
		) : base(controllerHelper)
		{
		}

		/// <summary>
		/// The base scripts are registered first, and the filter scripts are then added on top of
		/// them.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			InitializeScripts();
		}

		/// <summary>
		/// The details card gets the same scripts as the edit card, so both views see the same
		/// window.baaReportFilter names.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeScripts();
		}

		private void InitializeScripts()
		{
			// The constants script is registered before the card script that refers to the names
			// it defines.
			JavascriptHelper.AddCustomCardScript(ViewData, "baaReportFilterConstants", GetConstantsSctipt());
			JavascriptHelper.AddCardScript(ViewData, "baaReportFilter");
		}

		/// <summary>
		/// Builds a script that sets window.baaReportFilter, mapping client-side names to the
		/// filter's field and value names so the card scripts can refer to them.
		/// </summary>
		public static string GetConstantsSctipt()
		{
			// The builder comes from a pool and goes back through GetStringAndRelease, so it must
			// not be used after the return.
			var sb = PooledStringBuilder.Get(512);
			// Every entry after the first needs its own leading ',' to keep the object literal
			// valid. For example, groupingType maps to "GroupingType" and selectBy maps to
			// "SelectBy".
			sb.Append("window.baaReportFilter= {")
				.AddJsProperty("groupingType", "GroupingType")
				.Append(',').AddJsProperty("selectBy", "SelectBy")
				.Append(',').AddJsProperty("periodOption", "PeriodProvider")
				.Append(',').AddJsProperty("reworkingOption", "ReworkingProvider")
				.Append(',').AddJsProperty("activateReworking", "ActivateReworking")
				.Append(',').AddJsProperty("includeCommissions", "IncludeCommissionsToReworking")
				.Append(',').AddJsProperty("activateAnticipation", "ActivateAnticipation")
				.Append(',').AddJsProperty("inRelationToContract", "InRelationToContract")
				.Append(',').AddJsProperty("fromDate", "FromDateFormula")
				.Append(',').AddJsProperty("toDate", "ToDateFormula")
				.Append(',').AddJsProperty("showPostedPrms", "ShowPostedPremiums")
				.Append(',').AddJsProperty("showIntPostedPrms", "ShowIntPostedPremiums")
				.Append(',').AddJsProperty("postingMode", "PostingMode")
				.Append(',').AddJsProperty("postingMode_TBAA", "TBAA")
				.Append(',').AddJsProperty("totalDbFlowCode", "TDbCd")
				.Append(',').AddJsProperty("totalCrFlowCode", "TCrCd")
				.Append(',').AddJsProperty("CI", "CreditInterest")
				.Append(',').AddJsProperty("CIFlowCode", "CICd")
				.Append(',').AddJsProperty("DI", "DebitInterest")
				.Append(',').AddJsProperty("DIFlowCode", "DICd")
				.Append(',').AddJsProperty("HOF", "HighestOverdraftFee")
				.Append(',').AddJsProperty("HOFFlowCode", "HOFCd")
				.Append(',').AddJsProperty("NUD", "NotUsedFee")
				.Append(',').AddJsProperty("NUDFlowCode", "NUDCd")
				.Append(',').AddJsProperty("AMF", "AccountManagementFee")
				.Append(',').AddJsProperty("AMFFlowCode", "AMFCd")
				.Append(',').AddJsProperty("Commissions", "Commissions")
				.Append(',').AddJsProperty("CommissionsFlowCode", "ComCd")
				.Append(',').AddJsProperty("ComPostingMode", "ComPostingMode")
				.Append(',').AddJsProperty("Reworking", "Reworking")
				.Append(',').AddJsProperty("ReworkingFlowCode", "RwCCd")
				.Append(',').AddJsProperty("ReworkingAnt", "ReworkingAnticipation")
				.Append(',').AddJsProperty("ReworkingAntFlowCode", "RwACCd")
				.Append(',').AddJsProperty("Anticipation", "Anticipation")
				.Append(',').AddJsProperty("AnticipationFlowCode", "AntCCd")
				.Append("};");
			return sb.GetStringAndRelease();
		}
	}
}
