/*
 * Backs the bank contract term card. GetIntervals maps the posted view model to a domain term,
 * resolves a rolling-date calendar from its bank branch and bank, and computes the analysis
 * interval and then the reworking interval from it. Both intervals depend on the report filter
 * start date; without it the response carries "-" placeholders. The edit script publishes the
 * GetIntervals URL together with property and enum member names, and the list of fields whose
 * change should trigger a recalculation. The details view loads only the shared parameter value
 * script.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web.Mvc;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Сонтроллер термина договора с банком
    /// </summary>
    public class BankContractTermController : BaseEditController<BankContractTerm, BankContractTermVM, long, BankContractTermIndexModel, ConfiguredCardModel<BankContractTermViewModelConfigurator>, BankContractTermRights>
    {
        /// <summary>
        /// Конструктор <see cref="BankContractTermController"/>
        /// </summary>
        /// <param name="controllerHelper">ControllerHelper.</param>
        public BankContractTermController(Lazy<IBaseEditControllerHelper<BankContractTerm, BankContractTermVM, long>> controllerHelper) : base(controllerHelper)
        {
        }

        #region GetIntervals

        /// <summary>
        /// Получение интервалов для калькуляции.
        /// </summary>
        /// <param name="entityWithExtenders"> Термин Договора с Банком </param>
        /// <returns> Интервалы </returns>
        [HttpPost]
        public JsonResult GetIntervals(EntityWithExtenders<BankContractTermVM, long> entityWithExtenders)
        {
            // A null posted model raises an exception instead of returning a JSON error.
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException(nameof(entityWithExtenders));
            }

            var filterModel = entityWithExtenders.Entity;

            var filterStartDate = filterModel.ReportFilterStartDate;
            var filterEndDate   = filterModel.ReportFilterEndDate;

            var calcPeriod = filterModel.PeriodProvider;

            // The interval service and the calendar lookup take the domain BankContractTerm, so
            // the view model is mapped first. Bank and BankBranch may be null, in which case null
            // ids go to the calendar lookup.
            var entityBnkContractTerm = ViewModelHelper.Mapper.Map<BankContractTermVM, BankContractTerm>(filterModel);

            var intervalService = IocContainer.Get<IIntervalService>();

            var culture = IocContainer.Get<IUserLocalization>().CultureInfo;
            
            //Для динамических дат
            var calendar = IocContainer.Get<GeneralSetup.BL.Modularity.IBranchCalendarRepository>()
                .GetMappedCalendarForRollingDate(entityBnkContractTerm.BankBranch?.Id, entityBnkContractTerm.Bank?.Id);

            // Both intervals stay null unless a start date is given, and the JSON fields then fall
            // back to "-".
            DateRange? userOrAnalysisInterval = null;
            DateRange? reworkingBalanceInterval = null;

            if (filterStartDate.HasValue)
            {
                // The start-and-end overload is used only when an end date exists and the period
                // option is Standard. Otherwise the start-only overload runs. For example, with
                // start and end set and the option InRelationToContract, the end date is ignored.
                userOrAnalysisInterval =
                    filterEndDate.HasValue && calcPeriod == OptionProvider.Standard
                        ? intervalService.GetAnalysisInterval(entityBnkContractTerm, filterStartDate.Value,
                            filterEndDate.Value, calendar)
                        : intervalService.GetAnalysisInterval(entityBnkContractTerm, filterStartDate.Value, calendar);

                // Derived from the analysis interval assigned just above, so this call must stay
                // after it.
                reworkingBalanceInterval =
                    intervalService.GetReworkingBalanceInterval(entityBnkContractTerm, userOrAnalysisInterval.Value,
                        calendar);
            }

            // Dates are formatted with the user's culture. Calendar falls back to "-" when the
            // lookup returned no calendar.
            return Json(new
            {
                AnalysisInterval = userOrAnalysisInterval.HasValue ? userOrAnalysisInterval.Value.ToShortDateString(culture) : "-",
                ReworkingInterval = reworkingBalanceInterval.HasValue
                    ? reworkingBalanceInterval.Value.ToShortDateString(culture)
                    : "-",
                Calendar = calendar?.Code ?? "-"
            });
        }

        #endregion GetIntervals

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            // Adds the paramValue card script, the same one the details view loads.
            InitializeScripts();

            StringBuilder sb = PooledStringBuilder.Get(512);
            // Builds window.termCard with the GetIntervals URL and the server-side names of view
            // model properties, entity properties and enum members. Because these come from
            // nameof, they follow renames. The intervalCalcTriggerFields entries are literal
            // strings, so renaming Bank, Frequency, PeriodProvider or the other listed properties
            // does not update them.
            sb.Append("window.termCard= {")
                .AddJsProperty("getIntervalsUrl", ControllerTools
                    .GetControllerActionLink<BankContractTermController>(ControllerName, nameof(GetIntervals)))
                .Append(',')
                .AddJsProperty("analysisInterval", nameof(BankContractTermVM.AnalysisInterval))
                .Append(',')
                .AddJsProperty("periodOption", nameof(BankContractTermVM.PeriodProvider))
                .Append(',')
                .AddJsProperty("inRelationToContract", nameof(OptionProvider.InRelationToContract))
                .Append(',')
                .AddJsProperty("reworkingInterval", nameof(BankContractTermVM.ReworkingInterval))
                .Append(',')
                .AddJsProperty("reportFilterStartDate", nameof(BankContractTermVM.ReportFilterStartDate))
                .Append(',')
                .AddJsProperty("reportFilterEndDate", nameof(BankContractTermVM.ReportFilterEndDate))
                .Append(',')
                .AddJsProperty("calendar", nameof(BankContractTermVM.Calendar))
                .Append(',')
                .AddJsProperty("notUsedBalType", nameof(BankContractTerm.NotUsedBalType))
                .Append(',')
                .AddJsProperty("notUsedBalType_Standard", nameof(NotUsedFeeBalancesType.Standard))
                .Append(',')
                .AddJsProperty("calcBasis", nameof(BankContractTerm.CalculationBasis))
                .Append(',')
                .AddJsProperty("maximum", nameof(BankContractTerm.Maximum))
                .Append(',')
                .AddJsProperty("maximumPart", nameof(BankContractTerm.Part))
                .Append(',')
                .AddJsProperty("capitalizedInterests", nameof(BankContractTerm.CapitalizedInterests))
                .Append(',')
                .AddJsProperty("excludeClosedDays", nameof(BankContractTerm.ExcludeClosedDays))
                .Append(',')
                .AddJsProperty("availableBalances", nameof(BankContractTerm.AvailableBalances))
                .Append(',')
                .AddJsProperty("availableBalances_Bank", nameof(AvailableBalances.Bank))
                .Append(',')
                .AddJsProperty("activateReworking", nameof(BankContractTerm.ActivateReworking))
                .Append(',')
                .AddJsProperty("activateAnticipation", nameof(BankContractTerm.ActivateAnticipation))
                .Append(',')
                .AddJsProperty("includeCommissions", nameof(BankContractTerm.IncludeCommissionsToReworking))
                .Append(',')
                .AddJsArray("intervalCalcTriggerFields", () =>
                    sb.Append("\"Bank\"").Append(',')
                        .Append("\"BankBranch\"").Append(',')
                        .Append("\"ContractStartDate\"").Append(',')
                        .Append("\"Frequency\"").Append(',')
                        .Append("\"ProximityFormula\"").Append(',')
                        .Append("\"AdditionalReworkingDaysFormula\"").Append(',')
                        .Append("\"PeriodProvider\"").Append(',')
                        .Append("\"ReportFilterStartDate\"").Append(',')
                        .Append("\"ReportFilterEndDate\""))
                .Append("};");

            // The custom object is registered under the same key as the card script added on the
            // next line.
            JavascriptHelper.AddCustomCardScript(ViewData, "bankContractTermCard", sb.GetStringAndRelease());
            JavascriptHelper.AddCardScript(ViewData, "bankContractTermCard");
        }

        /// <summary>
        /// The details view gets only the shared paramValue script, so window.termCard and the
        /// GetIntervals URL are not set up there.
        /// </summary>
        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts();
        }

        private void InitializeScripts()
        {
            JavascriptHelper.AddCardScript(ViewData, "paramValue");
        }
    }
}
