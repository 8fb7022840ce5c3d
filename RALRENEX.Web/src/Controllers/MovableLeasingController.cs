/*
 * Serves the web screens for movable leasing transactions on top of the generic transaction
 * controller. Several actions take a posted view model, run business code on it and return either
 * a payment schedule grid or JSON for client scripts. GetPropertiesScript builds the JavaScript
 * that links those scripts to form fields; its selector part is cached in a static field shared by
 * all instances, and the localized messages are added on each call. DoRecalculateSchedule,
 * GetRegulatedInterestsData and GetCalcedAnnuityData first clear leasing types from the NHibernate
 * first-level cache, so posted data is not mixed with entities the session already holds.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Extensions;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web.Mvc;
using IsolationLevel = System.Transactions.IsolationLevel;
using JsonConverter = Newtonsoft.Json.JsonConverter;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using RALRENEX.Web.Models;


namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Closes the generic transaction controller over the leasing entity, view model, schedule,
	/// index and card models, file store and rights types, and adds schedule, validation and script
	/// members specific to leasing.
	/// </summary>
	public class MovableLeasingController : TransactionController<MovableLeasing, MovableLeasingVM, MovableLeasingSchedule, MovableLeasingIndexModel, MovableLeasingCardModel, MovableLeasingFileStore, MovableLeasingRights>
	{
		/// <summary>
		/// The helper is resolved on first use, which happens only while GetPropertiesScript builds
		/// the cached selector script.
		/// </summary>
		protected ITransactionControllerHelper Helper => _helper.Value;
		private readonly Lazy<ITransactionControllerHelper> _helper;

		/// <summary>
		/// The attachment-aware helper goes to the base class; the transaction helper is kept as an
		/// unresolved Lazy.
		/// </summary>
		public MovableLeasingController(
			Lazy<IEntityWithAttachmentsControllerHelper<MovableLeasing, MovableLeasingVM, long, MovableLeasingFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> helper)
			: base(controllerHelper)
		{
			_helper = helper;
		}

		/// <summary>
		/// Recalculates with recalcAll false; the repository decides which part of the schedule
		/// that keeps.
		/// </summary>
		public virtual ActionResult RecalculateSchedule(EntityWithExtenders<MovableLeasingVM, long> entityWithExtenders)
		{
			return DoRecalculateSchedule(entityWithExtenders, recalcAll: false);
		}

		/// <summary>
		/// Same as RecalculateSchedule but asks the repository to recalculate the whole schedule.
		/// </summary>
		public virtual ActionResult RecalculateScheduleAll(EntityWithExtenders<MovableLeasingVM, long> entityWithExtenders)
		{
			return DoRecalculateSchedule(entityWithExtenders, recalcAll: true);
		}

		/// <summary>
		/// Loads the stored transaction, forces its lazy collections to load, detaches it from the
		/// session, overwrites it with the posted values, recalculates and renders the grid.
		/// Because the entity is detached before mapping, the user's unsaved edits and the new
		/// schedule are not flushed to the database by this request. Only the wrapper is
		/// null-checked; a null Entity inside it fails on the first access.
		/// </summary>
		protected virtual ActionResult DoRecalculateSchedule(EntityWithExtenders<MovableLeasingVM, long> entityWithExtenders, bool recalcAll)
		{
			if (entityWithExtenders == null)
				throw new ArgumentNullException("entityWithExtenders");

			// Removes every cached instance of the five leasing types so the Get below reads
			// stored state rather than objects already held in the session.
			var session = IocContainer.Get<ISessionHelper>();
			session.Evict1stLevelCacheByType<MovableLeasing>();
			session.Evict1stLevelCacheByType<MovableLeasingSchedule>();
			session.Evict1stLevelCacheByType<MovableLeasingTax>();
			session.Evict1stLevelCacheByType<MovableLeasingFee>();
			session.Evict1stLevelCacheByType<MovableLeasingPenalty>();

			var repo = IocContainer.Get<IDITransactionBaseRepository<MovableLeasing>>();
			// If no stored transaction has the posted Id, a new template is used instead, so a
			// transaction that was never saved can still be recalculated.
			var entity = repo.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) ?? repo.CreateNewTemplate();

			#region Touch lazy-loaded properties (for NHibernate)

			// Filling Cashflows for every schedule
			foreach (var schedule in entity.Schedule)
			{
				// The list is discarded; the call only forces each lazy collection to load. This
				// must happen before the eviction below, because NHibernate cannot load lazy
				// collections of an entity that is no longer attached to a session.
				schedule.CashFlows.ToList();
			}
			foreach (var globalSchedule in entity.GlobalSchedule)
			{
				globalSchedule.Transactions.ToList();
			}
			foreach (var file in entity.Files)
			{
				// Same purpose as the loops above, applied to the FileStore reference of each
				// attached file.
				file.UnproxyObjectProperties(new[] { nameof(file.FileStore) });
			}

			if (entityWithExtenders.Entity.PrevVersion != null)
			{
				// The result is discarded; the call only brings the previous version and its
				// details into the session before mapping and recalculation.
				repo.Get(entityWithExtenders.Entity.PrevVersion.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
			}

			#endregion

			// Evict all to avoid later flushing
			session.Evict(entity);
			// Schedule rows are evicted one by one after the root; the other child collections
			// touched above are not evicted here.
			foreach (var schedule in entity.Schedule)
			{
				session.Evict(schedule);
			}

			// Copies the posted view model onto the detached entity. This runs after eviction so
			// the changes never reach a flush.
			IocContainer.Get<IMapperHelper>().GlobalMapper.Map<MovableLeasingVM, MovableLeasing>(entityWithExtenders.Entity, entity);

			// The recalculation result stays on the entity and is read back by the schedule model
			// below.
			repo.RecalculateSchedule(entity, recalcAll);

			var model = GeMovableLeasingScheduleModel(entity);
			// The grid is read-only while the transaction is in a change-participants
			// renegotiation.
			model.Editable = !entity.IsChangeParticipants();
			// Returns only the grid markup, which the client swaps into the schedule container.
			return PartialView("_PaymentScheduleGrid", model);
		}

		/// <summary>
		/// Runs validation inside DoActionWithJsonStatus and returns its string as JSON.
		/// ModelState.IsValid covers errors from model binding, from ValidateDeletedExtenders and
		/// the currency check below together, so any of them makes the status "failed".
		/// </summary>
		public virtual ActionResult Validate(EntityWithExtenders<MovableLeasingVM, long> entityWithExtenders)
		{
			var result = CustomTaskController.DoActionWithJsonStatus(() =>
			{
				var entityForValidate = ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders);
				ValidateDeletedExtenders(entityForValidate);

				// Transaction currency is checked here by hand, with its error under the "TrnCcy"
				// key.
				if (entityWithExtenders.Entity.Properties.TrnCcy == null)
				{
					// Builds the required-field message from the shared template and the localized
					// currency label, formatted with the invariant culture.
					var message = string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, BRADEREX.Cash.BL.SR.TrnCcy);
					ModelState.AddModelError("TrnCcy", message);
				}

				// Errors are joined with a comma and a line break; for errors "A" and "B" the
				// message is "A," then a new line, then "B". With no errors the message is empty.
				var model = ModelState.IsValid
					? new { errorStatus = "succeed", message = "" }
					: new { errorStatus = "failed", message = string.Join(string.Concat(",", Environment.NewLine), GetModelStateErrorList()) };

				// Enums would be written as their names; the anonymous object here holds only
				// strings.
				return JSON.SerializeObject(model,
					new JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() });
			});
			// The body is already serialized, so it is returned as raw content rather than through
			// Json().
			return Content(result, "application/json");
		}

		/// <summary>
		/// Read-only card: the shared term scripts are registered without the editable flag.
		/// </summary>
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeTermScripts(false);
		}

		/// <summary>
		/// Edit card: the shared term scripts are registered with window.editableMode set.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			InitializeTermScripts(true);
		}

		/// <summary>
		/// When the transaction has a previous version, sets that version's RenegotiationDate to
		/// the new start date and returns the same, changed wrapper.
		/// </summary>
		protected override EntityWithExtenders<MovableLeasingVM, long> SetRegDateForPrevTrn(EntityWithExtenders<MovableLeasingVM, long> entity)
		{
			if (entity == null)
				throw new NullReferenceException();

			if (entity.Entity.PrevVersion != null)
				entity.Entity.PrevVersion.RenegotiationDate = entity.Entity.Properties.StartDate;
			return entity;
		}

		/// <summary>
		/// Registers the generated properties script under "movableLeasingProperties" plus the card
		/// and flat fee grid scripts.
		/// </summary>
		private void InitializeTermScripts(bool editable)
		{
			ViewData.AddCustomCardScript("movableLeasingProperties", GetPropertiesScript(editable));
			ViewData.AddCardScript("movableLeasingCard");
			ViewData.AddCardScript("flatFeesGrid");
		}

		/// <summary>
		/// Holds the selector part of the properties script, built once and then shared by every
		/// instance and request for the life of the process. It contains no localized text, so it
		/// does not vary with the user's culture.
		/// </summary>
		private static string _termPropsScript;

		/// <summary>
		/// Returns the cached selector script followed by the per-call message part. The order
		/// matters: the cached part runs "window.trnSchedule = {};", so the messages in result must
		/// come after it or that line would wipe them.
		/// </summary>
		private string GetPropertiesScript(bool editable)
		{
			// Rebuilt on every call because the messages come from localized resources. The
			// optional posting message uses backticks, a JavaScript template literal, so it may
			// hold double quotes and line breaks.
			var result =
				$@"window.trnSchedule.changedWarningMsg = ""{SR.ScheduleChangedMsg}"";" +
				$"window.trnSchedule.negativeAvailableMsg = \"{SR.NegativeAvailableOfFinLineMsg}\";" +
				$"window.trnSchedule.exportUnsavedSchedule = \"{SR.TrnMustBeSavedBeforeExportingScheduleMsg}\";" +
				$"window.trnSchedule.recalculateMsg = \"{SR.ConfirmRecalculationMsg}\";" +
				$"window.trnSchedule.cfOptionalPostingMsg = `{TransactionControllerHelper.GetOptionalPostingDialogMsg(true)}`;" +
				$"window.trnSchedule.cfOptionalPostingTitle = \"{RALRENEX.BL.SR.GenerateFlows}\";" +
				$"window.partyTypeCompany = \"{LocalizationHelper.GetEnumElementCaption(BRADEREX.GeneralSetup.BL.PartyType.Company)}\";" +
				(editable ? "window.editableMode = 1;" : string.Empty);
			// Any call after the first returns here and skips all selector building below.
			if (!string.IsNullOrEmpty(_termPropsScript))
				return _termPropsScript + result;

			// Builds a template with the id lists for the fixed-rate and variable-rate fields of
			// the main interest rates; it is copied for the other rate groups at the end.
			var sb = PooledStringBuilder.Get(512);
			sb.Append("window.fixedRateFields = [")
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.FixedRate)).Append('"')
				.Append("];");
			sb.Append("window.variableRateFields = [")
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.VarRate)).Append('"')
				.Append(',')
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.Coefficient)).Append('"')
				.Append(',')
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.Margin)).Append('"')
				.Append(',')
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.Floor)).Append('"')
				.Append(',')
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.Predetermined)).Append('"')
				.Append(',')
				.Append('"').Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.Rates.Ceiling)).Append('"')
				.Append("];");
			// Takes the text and gives the builder back to the pool, so a new builder is fetched
			// before further appends.
			var fieldSetTemplate = PooledStringBuilder.GetStringAndRelease(sb);

			sb = PooledStringBuilder.Get(512);
			sb.Append("window.trnSchedule = {};");
			sb.Append("window.trnSchedule.contSelector = '").Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.ScheduleModel)).Append("';");
			sb.Append("window.trnSchedule.recalculateFlag = '").Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RecalculateSchedule)).Append("';");
			sb.Append("window.trnSchedule.notUsedProps = [");
			// Each field outside the schedule calculation is emitted with a trailing comma.
			// JavaScript accepts the last comma before "]" and adds no element for it.
			foreach (var expression in GetPropertiesNotUsedInScheduleCalculation())
			{
				var idSelector = Helper.HtmlIdSelector(expression);
				sb.Append('"').Append(idSelector).Append("\",");
				// For a lookup field whose id ends in "_SSL_Id", the id with "_SelectedCode"
				// appended is added as well; for example "X_SSL_Id" also adds
				// "X_SSL_Id_SelectedCode".
				if (idSelector.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
				{
					sb.Append('"').Append(Helper.HtmlIdSelector(expression))
						.Append("_SelectedCode")
						.Append("\",");
				}
			}
			sb.Append("];");

			sb.Append("window.isDetailsDirty = '").Append(Helper.HtmlIdSelector<MovableLeasingVM>(e => e.IsDetailsDirty)).Append("';");

			sb.Append("window.trnTaxes = {};");
			// Tax percentages are given a fixed precision of six decimals, written as a string and
			// parsed by the client.
			sb.Append("window.trnTaxes.percentDecimals = parseInt(\"").Append(((byte)6).ToStringInvariant()).Append("\");");

			#region Renegotiation properties

			// The renegotiation type is found by a [name='Entity.<path>'] attribute selector. Its
			// option names come from nameof, so they follow any rename of the members.
			sb.Append("window.renegotiation = {")
				.AddJsProperty("type", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.RenegotiationType).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("changeOnDateName", nameof(MovableLeasingVM.RenegotiationType.ChangeOnDate)).Append(',')
				.AddJsProperty("earlyRedemptionName", nameof(MovableLeasingVM.RenegotiationType.EarlyRedemption)).Append(',')
				.AddJsProperty("carryForwardName", nameof(MovableLeasingVM.RenegotiationType.CarryForward)).Append(',')
				.AddJsProperty("changeParticipantsName", nameof(MovableLeasingVM.RenegotiationType.ChangeParticipants)).Append(',')
				.AddJsProperty("changeCurrencyName", nameof(MovableLeasingVM.RenegotiationType.ChangeCurrency)).Append(',')
				.AddJsProperty("recalcChangeParticipantsUrl", $"{ControllerTools.GetControllerActionLink(GetType(), "GetChangeParticipantsData")}/")
				.Append("};");

			#endregion

			#region Regulated interests

			// Selectors for the regulated interests block and the URL the client posts to
			// GetRegulatedInterestsData. Enum-like fields use name attribute selectors built from
			// PropertyPathFromRoot; the others use id selectors.
			sb.Append("window.regulated = {")
				.AddJsProperty("amount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.Amount, "^", "input")).Append(',')
				.AddJsProperty("prevCcyAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PrevCcyRegulatedAmount, "^", "input")).Append(',')
				.AddJsProperty("prevCcyRegulatedRate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.ChangeCcyRate, "^", "")).Append(',')
				.AddJsProperty("ccy", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.Ccy, "^", "input")).Append(',')
				.AddJsProperty("startDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.StartDate, "^", "input")).Append(',')
				.AddJsProperty("endDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.EndDate, "^", "input")).Append(',')
				.AddJsProperty("applicationDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.ApplicationDate, "^", "input")).Append(',')
				.AddJsProperty("numberOfDays", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.NumberOfDays, "^", "input")).Append(',')
				.AddJsProperty("fixedRate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RegulatedInterests.Rates.FixedRate, "^", "input")).Append(',')
				.AddJsProperty("calcBasis", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.RegulatedInterests.CalcBasis).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("calcMode", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.RegulatedInterests.CalculationMode).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("rateType", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.RegulatedInterests.Rates.RateType).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("getInterestsUrl", $"{ControllerTools.GetControllerActionLink(GetType(), "GetRegulatedInterestsData")}/").Append(',')
				.Append("};");

			#endregion

			// Both URLs are built from typed action expressions with default arguments, then any
			// trailing "/" is removed.
			sb.Append("window.loadInfoBoxesUrl = ").Append('\'').Append(ControllerTools.GetControllerActionLink<MovableLeasingController>(a => a.LoadInfoBoxesForAccount(default(long[]))).TrimEnd("/")).Append("';");
			sb.Append("window.loadFinLineInfoBoxesUrl = ").Append('\'').Append(ControllerTools.GetControllerActionLink<MovableLeasingController>(a => a.LoadInfoBoxesForFinLine(default(long), default(string), default(decimal), default(int), default(int), default(int), default(DateTime))).TrimEnd("/")).Append("';");

			// Key names in this object are read by the client scripts, so renaming a key here
			// breaks them unless the scripts change too.
			sb.Append("window.properties = {")
				.AddJsProperty("renegoGroup", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.RenegotiationGroup)).Append(',')
				.AddJsProperty("finLineFlag", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.HasFinLine)).Append(',')
				.AddJsProperty("allowMultiCcy", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.FinLineConversion)).Append(',')
				.AddJsProperty("finLineEntity", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.FinancialLine)).Append(',')
				.AddJsProperty("finLineQP", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.FinLineQP)).Append(',')
				.AddJsProperty("finLineRate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.FinLineRate)).Append(',')
				.AddJsProperty("postCashFlows", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PostCashFlows)).Append(',')
				.AddJsProperty("postMaturityFrom", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PostMaturityFrom, "^", "input")).Append(',')
				.AddJsProperty("postMaturityTo", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PostMaturityTo, "^", "input")).Append(',')
				.AddJsProperty("trnType", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.GeneralInfo.Type)).Append(',')
				.AddJsProperty("company", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Participants.Company)).Append(',')
				.AddJsProperty("counterparty", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Participants.Counterparty)).Append(',')
				.AddJsProperty("startDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.StartDate, "^", "input")).Append(',')
				.AddJsProperty("interestPeriodicity", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.MaturityDates.Periodicity).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("interestFirstDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.MaturityDates.FirstDate, "^", "input")).Append(',')
				.AddJsProperty("interestEndOfMonth", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.MaturityDates.EndOfMonth, "^", "input")).Append(',')
				.AddJsProperty("interestCapitalized", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.IsCapitalized)).Append(',')
				.AddJsProperty("interestGlobal", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.IsGlobal)).Append(',')
				.AddJsProperty("interestCalcMode", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.CalculationMode).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("interestCalcBasis", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.MaturityDates.CalcBasis).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("interestCalcAccrIntBasis", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.MaturityDates.AccrIntBasis).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("amortizationCalcMode", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Amortizations.CalculationMode).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("fictitiousLength", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.FictitiousLength, "^", "")).Append(',')
				.AddJsProperty("firstAnnuity", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.FirstAnnuity, "^", "")).Append(',')
				.AddJsProperty("firstRedemption", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.FirstRedemption, "^", "")).Append(',')
				.AddJsProperty("firstRedemptionCcy", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.FirstRedemptionCcy, "^", "")).Append(',')
				.AddJsProperty("annuityByFirst", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.UseFirstAnnuity)).Append(',')
				.AddJsProperty("adjustFirstAmortization", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.AdjustFirstAmortization)).Append(',')
				.AddJsProperty("amortizationCalcRate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Amortizations.CalcRate, "^", "")).Append(',')
				.AddJsProperty("getCalcedAnnuityDataUrl", $"{ControllerTools.GetControllerActionLink(GetType(), "GetCalcedAnnuityData")}/").Append(',')
				.AddJsProperty("guarantyCalcBasis", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Guaranty.CalcBasis, "^", "")).Append(',')
				.AddJsProperty("guarantyAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Guaranty.Amount, "^", "")).Append(',')
				.AddJsProperty("guarantyPercent", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Guaranty.PercentOfTrnAmount, "^", "")).Append(',')
				.AddJsProperty("residualCalcBasis", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Residual.CalcBasis, "^", "")).Append(',')
				.AddJsProperty("residualAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Residual.Amount, "^", "")).Append(',')
				.AddJsProperty("residualPercent", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Residual.PercentOfTrnAmount, "^", "")).Append(',')
				.AddJsProperty("residualNotDiscounted", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.Residual.NotDiscounted, "^", "")).Append(',')

				.AddJsProperty("prevCcyAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PrevCcyAmount, "^", "input")).Append(',')
				.AddJsProperty("changeCurrencyQP", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.ChangeCcyQP, "^", "")).Append(',')
				.AddJsProperty("changeCcyAppliedRate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.ChangeCcyRate, "^", "")).Append(',')
				.AddJsProperty("bankAccounts", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.BankAccounts)).Append(',')
				.AddJsProperty("intercoAccounts", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.IntercoAccounts)).Append(',')
				.AddJsProperty("intercoChart", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.IntercoChart)).Append(',')

				.AddJsProperty("flowsType", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Setup.IntercoFlowsType).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("interestsPrepaid", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.MaturityDates.Prepaid, "^", "")).Append(',')
				.AddJsProperty("opMinusAmort", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.OPMinusAmort, "^", "")).Append(',')
				.AddJsProperty("brokenAtBeginning", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.BrokenAtBeginning, "^", "")).Append(',')
				.AddJsProperty("brokenAtEnd", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.BrokenAtEnd, "^", "")).Append(',')
				.AddJsProperty("trnAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.TrnAmount, "^", "")).Append(',')
				.AddJsProperty("trnCcy", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.TrnCcy)).Append(',')
				.AddJsProperty("adjustInterests", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Setup.AdjustInterests)).Append(',')
				.AddJsProperty("deferment", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Setup.Deferment).PropertyPathFromRoot}']").Append(',')

				.AddJsProperty("endDate", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Properties.EndDate, "^", "input")).Append(',')
				.AddJsProperty("numberOfInterestLine", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Interests.MaturityDates.NumberOfPayments)).Append(',')
				.AddJsProperty("rateType", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.Rates.RateType).PropertyPathFromRoot}']").Append(',')
				.AddJsProperty("rateTypeBeginning", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.BrokenBeginningRates.RateType).PropertyPathFromRoot}']")
				.Append(',')
				.AddJsProperty("rateTypeEnd", $"[name='Entity.{PropertyPathInfo.New<MovableLeasingVM>(e => e.Interests.BrokenEndRates.RateType).PropertyPathFromRoot}']")
				.Append("};");

			// Selectors for flags and values on the view model itself, as opposed to its nested
			// sections.
			sb.Append("window.vm = {")
				.AddJsProperty("generateFlows", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.GenerateFlows)).Append(',')
				.AddJsProperty("sideBPartyType", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.SideBPartyType)).Append(',')
				.AddJsProperty("hasNextVersion", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.HasNextVersion)).Append(',')
				.AddJsProperty("prevIsPrepaid", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.PrevTrnIsPrepaid)).Append(',')
				.AddJsProperty("finLineCcy", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.FinLineCcy)).Append(',')
				.AddJsProperty("finLineAmount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.FinLineAmount, "^", ""))
				.Append("};");

			#region Participants

			// Bank account selectors for each flow kind, plus the external account.
			sb.Append("window.participants = {")
				.AddJsProperty("taxAcc", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Tax.Bank.Acc)).Append(',')
				.AddJsProperty("feeAcc", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Fee.Bank.Acc)).Append(',')
				.AddJsProperty("rentAccount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Rent.Bank.Acc)).Append(',')
				.AddJsProperty("paymentAccount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Payment.Bank.Acc)).Append(',')
				.AddJsProperty("repaymentAcc", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Repayment.Bank.Acc)).Append(',')
				.AddJsProperty("externalAccount", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.ExternalAccount))
				.Append("};");

			// Interco account pairs: the "1" key is the company side and the "2" key is the
			// counterparty side of each flow.
			sb.Append("window.interco = {")
				.AddJsProperty("rent1", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Rent.IntercoCmp.Acc)).Append(',')
				.AddJsProperty("rent2", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Rent.IntercoCntrp.Acc)).Append(',')
				.AddJsProperty("tax1", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Tax.IntercoCmp.Acc)).Append(',')
				.AddJsProperty("tax2", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Tax.IntercoCntrp.Acc)).Append(',')
				.AddJsProperty("fee1", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Fee.IntercoCmp.Acc)).Append(',')
				.AddJsProperty("fee2", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Fee.IntercoCntrp.Acc)).Append(',')
				.AddJsProperty("payment1", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Payment.IntercoCmp.Acc)).Append(',')
				.AddJsProperty("payment2", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Payment.IntercoCntrp.Acc)).Append(',')
				.AddJsProperty("repayment1", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Repayment.IntercoCmp.Acc)).Append(',')
				.AddJsProperty("repayment2", Helper.HtmlIdSelector<MovableLeasingVM>(e => e.Flows.Repayment.IntercoCntrp.Acc))
				.Append("};");

			#endregion

			// The template is added as written and then three more times. Each copy rewrites the
			// id prefix and the variable names, so an id containing "Interests_Rates_Margin"
			// becomes "Interests_BrokenEndRates_Margin" in window.variableRateEndFields. The
			// copies rely on the ids containing "Interests_Rates_"; otherwise they would repeat
			// the main ids.
			sb.Append(fieldSetTemplate);
			sb.Append(fieldSetTemplate.Replace("Interests_Rates_", "Interests_BrokenBeginningRates_")
				.Replace("window.fixedRateFields", "window.fixedRateBeginningFields")
				.Replace("window.variableRateFields", "window.variableRateBeginningFields"));
			sb.Append(fieldSetTemplate.Replace("Interests_Rates_", "Interests_BrokenEndRates_")
				.Replace("window.fixedRateFields", "window.fixedRateEndFields")
				.Replace("window.variableRateFields", "window.variableRateEndFields"));
			sb.Append(fieldSetTemplate.Replace("Interests_Rates_", "RegulatedInterests_Rates_")
				.Replace("window.fixedRateFields", "window.fixedRateRegulatedFields")
				.Replace("window.variableRateFields", "window.variableRateRegulatedFields"));
			// Caches the finished selector part; only this part is stored, never the message part.
			_termPropsScript = PooledStringBuilder.GetStringAndRelease(sb);
			return _termPropsScript + result;
		}

		/// <summary>
		/// Runs the regulated interests calculation on the posted view model and returns the values
		/// the client refreshes. A null body gives an empty result.
		/// </summary>
		[HttpPost]
		public ActionResult GetRegulatedInterestsData(EntityWithExtenders<MovableLeasingVM, long> trn, bool? isAmount)
		{
			if (trn == null)
				return new EmptyResult();

			var session = IocContainer.Get<ISessionHelper>();
			session.Evict1stLevelCacheByType<MovableLeasing>();
			session.Evict1stLevelCacheByType<MovableLeasingSchedule>();
			session.Evict1stLevelCacheByType<MovableLeasingTax>();
			session.Evict1stLevelCacheByType<MovableLeasingFee>();
			session.Evict1stLevelCacheByType<MovableLeasingPenalty>();

			// Loads the previous version into the session before the calculation, as
			// DoRecalculateSchedule does.
			if (trn.Entity.PrevVersion != null)
			{
				var repo = IocContainer.Get<IDITransactionBaseRepository<MovableLeasing>>();
				repo.Get(trn.Entity.PrevVersion.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
			}
			// Uses the same calendar lookup as GetCalcedAnnuityData.
			var calendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(0, null);
			IocContainer.Get<IDITransactionBaseBL<MovableLeasing, MovableLeasingSchedule>>()
				.InitTransactionWithRegulatedInterests(trn.Entity, isAmount, calendar);

			// The response fields are read from trn.Entity after the call. A currency change
			// returns the previous-currency amount; other cases return the transaction amount.
			if (trn.Entity.IsChangeCurrency())
			{
				return IxnedorBaseController.Json(new
				{
					status = "success",
					startDate = trn.Entity.Properties.StartDate,
					prevCcyAmount = trn.Entity.Setup.PrevCcyAmount,
					regulatedInterests = trn.Entity.RegulatedInterests
				});
			}
			return IxnedorBaseController.Json(new
			{
				status = "success",
				startDate = trn.Entity.Properties.StartDate,
				trnAmount = trn.Entity.Properties.TrnAmount,
				regulatedInterests = trn.Entity.RegulatedInterests
			});
		}

		/// <summary>
		/// Runs the change-participants calculation on the posted view model and returns its start
		/// date and amount. Unlike its sibling actions, it clears no session cache first.
		/// </summary>
		[HttpPost]
		public ActionResult GetChangeParticipantsData(EntityWithExtenders<MovableLeasingVM, long> trn)
		{
			if (trn == null)
				return new EmptyResult();

			IocContainer.Get<IDITransactionBaseBL<MovableLeasing, MovableLeasingSchedule>>().RecalcForChangeParticipants(trn.Entity);
			return IxnedorBaseController.Json(new { status = "success", startDate = trn.Entity.Properties.StartDate, trnAmount = trn.Entity.Properties.TrnAmount });
		}

		/// <summary>
		/// Asks the leasing business service for the first redemption and the annuity. isRedemption
		/// is passed through as posted and may be null.
		/// </summary>
		[HttpPost]
		public ActionResult GetCalcedAnnuityData(EntityWithExtenders<MovableLeasingVM, long> trn, bool? isRedemption)
		{
			if (trn == null)
				return new EmptyResult();

			var session = IocContainer.Get<ISessionHelper>();
			session.Evict1stLevelCacheByType<MovableLeasing>();
			session.Evict1stLevelCacheByType<MovableLeasingSchedule>();
			session.Evict1stLevelCacheByType<MovableLeasingTax>();
			session.Evict1stLevelCacheByType<MovableLeasingFee>();
			session.Evict1stLevelCacheByType<MovableLeasingPenalty>();
			var calendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(0, null);
			var service = IocContainer.Get<IMovableLeasingBL<MovableLeasing, MovableLeasingSchedule>>();
			// Both tuple parts go into the JSON under their own names.
			var (firstRedemption, annuity) = service.GetFirstRedemptionAndAnnuity(trn.Entity, isRedemption, calendar);

			return IxnedorBaseController.Json(new { status = "success", annuity, firstRedemption });
		}

		/// <summary>
		/// When no configuration is registered for the view model, ?. and ?? turn that into an
		/// empty list. A configuration of another type makes the direct cast throw
		/// InvalidCastException.
		/// </summary>
		protected virtual IEnumerable<Expression<Func<MovableLeasingVM, object>>> GetPropertiesNotUsedInScheduleCalculation()
		{
			return ((ITrnWithScheduleConfiguration<MovableLeasingVM>)EntityConfigurationHelper.GetConfiguration(typeof(MovableLeasingVM)))?.GetNotUsedInScheduleProps() ?? Array.Empty<Expression<Func<MovableLeasingVM, object>>>();
		}

		/// <summary>
		/// Builds the grid model straight from the entity, including any schedule just
		/// recalculated.
		/// </summary>
		protected IBasePaymentScheduleModel GeMovableLeasingScheduleModel(MovableLeasing entity)
		{
			return entity.ToScheduleModel();
		}

		#region Actions

		/// <summary>
		/// Adds three single-selection actions under More/Manage: posting cash flows, updating
		/// currency rates and updating interest rates. The lambdas with default arguments only name
		/// the target action and are not run here.
		/// </summary>
		[SuppressMessage("ReSharper", "UnusedAnonymousMethodSignature")]
		protected override void FillActions(UserActionsModel model)
		{
			// The null check runs before the base class adds its actions.
			if (model == null)
				throw new ArgumentNullException("model");

			base.FillActions(model);

			// Yes calls the client posting handler; No only closes the dialog.
			model.AddSubmenuAction(() => PostCashFlowsSingle(default(long), default(DateTime), default(DateTime)), ActionSelectionType.Single, MiroLin.Web.SR.More)
				.SetSubGroupName(() => MiroLin.Web.SR.Manage)
				.SetDialogChoosing(true, true)
				.SetDialogTitle(() => SR.TransactionCashFlows)
				.SetDialogText(() => TransactionControllerHelper.GetOptionalPostingDialogMsg(false))
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, clientFunctionName: "braderex.moduleData[\"braderex.actions\"].onPostingTrnCashFlows")
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.No);

			// Resolves the rate update controller from the container through its cached handler
			// info and borrows its dialog markup.
			var rateUpdateParamsController = (RateUpdateParamsController)IocContainer.Get(ControllerTools.GetCachedControllerHandlerInfo(typeof(RateUpdateParamsController)).ControllerType);
			// The dialog content is rendered once now and captured by the closure below, not
			// re-rendered when the dialog opens.
			var updateCurrencyRatesDialogContent =
				rateUpdateParamsController.UpdateRatesDialog(
					HttpContext,
					ControllerContext,
					SR.UpdateFlatFees);
			// Both rate update actions give Yes the same client handler, "onUpdateRates".
			model.AddSubmenuAction(() => UpdateCurrencyRatesSingle(default(long), default(bool)), ActionSelectionType.Single, MiroLin.Web.SR.More)
				.SetSubGroupName(() => MiroLin.Web.SR.Manage)
				.SetDialogTitle(() => SR.DoYouWantToUpdateCurrencyRates)
				.SetDialogText(() => updateCurrencyRatesDialogContent)
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, clientFunctionName: "braderex.moduleData[\"braderex.actions\"].onUpdateRates")
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.Cancel)
				.SetDialogChoosing(true, true);

			// Rendered separately from the currency dialog so each one carries its own label.
			var updateInterestRatesDialogContent =
				rateUpdateParamsController.UpdateRatesDialog(
					HttpContext,
					ControllerContext,
					SR.UpdateFeesAndTaxes);
			// Same layout as the currency rate action, but it targets UpdateInterestRatesSingle.
			model.AddSubmenuAction(() => UpdateInterestRatesSingle(default(long), default(bool)), ActionSelectionType.Single, MiroLin.Web.SR.More)
				.SetSubGroupName(() => MiroLin.Web.SR.Manage)
				.SetDialogChoosing(true, true)
				.SetDialogTitle(() => SR.DoYouWantToUpdateInterestRates)
				.SetDialogText(() => updateInterestRatesDialogContent)
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, clientFunctionName: "braderex.moduleData[\"braderex.actions\"].onUpdateRates")
				.SetDialogButton(() => ALRIMEX.Web.Main.SR.Cancel);

		}

		#endregion
	}
}
