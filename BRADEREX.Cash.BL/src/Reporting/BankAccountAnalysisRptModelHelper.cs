/*
 * Turns a bank account analysis filter into the parameters and flat rows of a report. The
 * constructor stores the filter and the user's culture, and sets up a converter that is only built
 * on first use. It then fills Parameters with localized captions and values taken from the filter.
 * GetMasterCollectionBase passes three mapping callbacks, one per model shape, to the analysis
 * service. Each callback turns models into rows through GetDetails, which branches on the filter's
 * FormatType, and GetCommissions. It then copies summary figures onto the last row added. All rows
 * share one type, and their Show* flags tell the report which columns apply to each row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Reporting
{
    /// <summary>
    /// Every row comes from the Map* callbacks below rather than from mapping Account2Cash items,
    /// so the base class is given only the filter's accounts.
    /// </summary>
    public class BankAccountAnalysisRptModelHelper
        : ReportModelHelper<Account2Cash, long, BankAccountAnalysisReportModel, CashBsdReport, CashBsdReportFileStore>
    {
        /// <summary>
        /// Resolved once at construction and used for every "N2" string built here: the reworking
        /// and anticipation amounts and the commission basis.
        /// </summary>
        private readonly CultureInfo _userCultureInfo;
        private readonly BankAccountAnalysisRptFilter _filter;

        /// <summary>
        /// Standard numeric format with two decimals and group separators; under en-US, 1234.5
        /// becomes "1,234.50".
        /// </summary>
        private const string DECIMAL_FORMAT = "N2";

        /// <summary>
        /// Lazy, so the factory is asked for a converter only when a Detailed report first reads
        /// DetailConverter; Standard and Accrued reports never create one.
        /// </summary>
        private readonly Lazy<IDetailStatementsConverter> _detailConverter;
        private IDetailStatementsConverter DetailConverter => _detailConverter.Value;

        /// <summary>
        /// Because of filter?., the base constructor runs with null accounts when filter is null,
        /// and the ArgumentNullException below then rejects the null filter.
        /// </summary>
        public BankAccountAnalysisRptModelHelper(BankAccountAnalysisRptFilter filter)
            : base(filter?.Accounts.AsReadOnlyCollection())
        {
            {
                _filter = filter ?? throw new ArgumentNullException(nameof(filter));
                // The statuses and currency settings are computed here, not inside the lazy
                // factory, so the converter sees the filter's state at construction even if it is
                // built later.
                var statuses = filter.GetCashFlowStatuses();
                var ccySettings = new CurrencySettings(
                    filter.RptCcy, filter.RefCcy, filter.QuotationPlace, _filter.GetRateDate());
                _userCultureInfo = IocContainer.Get<IUserLocalization>().CultureInfo;
                // Only the factory call is deferred; the factory receives the statuses and
                // currency settings captured above.
                _detailConverter = new Lazy<IDetailStatementsConverter>(() =>
                    IocContainer.Get<IDetailStatementsConverterFactory>().Create(statuses, ccySettings));
            }

            // Must run after the block above, because AddParameters reads _filter.
            AddParameters();
        }

        /// <summary>
        /// Left empty on purpose, since rows are not mapped from master items.
        /// </summary>
        protected override void MapMasterProperties(
            IMappingExpression<Account2Cash, BankAccountAnalysisReportModel> map) { /* Nothing */ }

        protected override IEnumerable<BankAccountAnalysisReportModel> GetMasterCollectionBase()
        {
            // The service receives the three methods as callbacks and calls whichever fits the
            // model shape it builds, so the row layout is decided here while the analysis itself
            // is done by the service.
            return IocContainer.Get<IBankAccountAnalysisService>().MapModel(_filter,
                MapSimple, MapDivided, MapTotalized);
        }

        /// <summary>
        /// The report definition looks parameters up by Name. Most entries supply a localized
        /// column or section caption. The later entries pair a caption with a value from the
        /// filter, such as CashFlowStatus with CashFlowStatusValue.
        /// </summary>
        private void AddParameters()
        {
            Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BankAccountAnalysisTitle });
            Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter { Name = "Date", Value = SR.Report_Date});
            Parameters.Add(new ReportParameter { Name = "Balance", Value = SR.Report_Balance });
            Parameters.Add(new ReportParameter { Name = "CapitalizedBalance", Value = SR.Report_CapitalizedBalance });
            Parameters.Add(new ReportParameter { Name = "Transaction", Value = SR.Report_Transaction });
            Parameters.Add(new ReportParameter { Name = "NumberOfDays", Value = SR.Report_NumberOfDays });
            Parameters.Add(new ReportParameter { Name = "AppliedRate", Value = SR.Report_AppliedRate });
            Parameters.Add(new ReportParameter { Name = "DebitInterest", Value = SR.Report_DebitInterest });
            Parameters.Add(new ReportParameter { Name = "CreditInterest", Value = SR.Report_CreditInterest });
            Parameters.Add(new ReportParameter { Name = "Period", Value = SR.Report_Period });
            Parameters.Add(new ReportParameter { Name = "From", Value = SR.Report_From });
            Parameters.Add(new ReportParameter { Name = "To", Value = SR.Report_To });
            Parameters.Add(new ReportParameter { Name = "Total", Value = SR.Report_Total });
            Parameters.Add(new ReportParameter { Name = "CashFlowStatus", Value = SR.TransactionType });
            Parameters.Add(new ReportParameter { Name = "ReportCurrency", Value = SR.Report_Currency });
            Parameters.Add(new ReportParameter { Name = "FormatType", Value = SR.FormatType });
            Parameters.Add(new ReportParameter { Name = "SubPeriod", Value = SR.SubPeriod });
            Parameters.Add(new ReportParameter { Name = "AvailableBalancesType", Value = SR.AvailableBalances });
            Parameters.Add(new ReportParameter { Name = "BalancesCalculationType", Value = SR.CalculateBalances });
            Parameters.Add(new ReportParameter { Name = "HighestOverdraft", Value = SR.Report_HighestOverdraft });
            Parameters.Add(new ReportParameter { Name = "HighestOverdraftFee", Value = SR.Report_HighestOverdraftFee });
            Parameters.Add(new ReportParameter { Name = "HighestOverdraftAllowance", Value = SR.Report_HighestOverdraftAllowance });
            Parameters.Add(new ReportParameter { Name = "NotUsedFee", Value = SR.Report_NotUsedFee });
            Parameters.Add(new ReportParameter { Name = "CommissionBasis", Value = SR.Report_CommissionBasis });
            Parameters.Add(new ReportParameter { Name = "Commissions", Value = SR.Report_Commissions });
            Parameters.Add(new ReportParameter { Name = "OtherCommissionBasis", Value = SR.Report_OtherCommissionBasis });
            Parameters.Add(new ReportParameter { Name = "OtherCommissions", Value = SR.Report_OtherCommissions });
            Parameters.Add(new ReportParameter { Name = "AccountManagementFee", Value = SR.Report_AccountManagementFee });
            Parameters.Add(new ReportParameter { Name = "TotalBankAccountAnalysis", Value = SR.Report_TotalBankAccountAnalysis });
            Parameters.Add(new ReportParameter { Name = "Authorization", Value = SR.Report_Authorization });
            Parameters.Add(new ReportParameter { Name = "AverageOverdraftRate", Value = SR.Report_AverageOverdraftRate });
            Parameters.Add(new ReportParameter { Name = "AverageCreditRate", Value = SR.Report_AverageCreditRate });
            Parameters.Add(new ReportParameter { Name = "AverageBalance", Value = SR.Report_AverageBalance });
            Parameters.Add(new ReportParameter { Name = "TotalCreditAmounts", Value = SR.Report_TotalCreditAmounts });
            Parameters.Add(new ReportParameter { Name = "TotalDebitAmounts", Value = SR.Report_TotalDebitAmounts });
            Parameters.Add(new ReportParameter { Name = "Statistics", Value = SR.Report_Statistics });
            Parameters.Add(new ReportParameter { Name = "Value", Value = SR.Report_Value });
            Parameters.Add(new ReportParameter { Name = "Basis", Value = SR.Report_Basis });
            Parameters.Add(new ReportParameter { Name = "ReworkingAmount", Value = SR.Report_ReworkingAmount });
            Parameters.Add(new ReportParameter { Name = "ReworkingAnticipationAmount", Value = SR.Report_ReworkingAnticipationAmount });
            Parameters.Add(new ReportParameter { Name = "AnticipationAmount", Value = SR.Report_AnticipationAmount });
            // From here on, the values come from the filter rather than from localized resources.
            Parameters.Add(new ReportParameter { Name = "EntityName", Value = _filter.GetEntityName() });
            Parameters.Add(new ReportParameter
            {
                Name = "CashFlowStatusValue",
                Value = _filter.TransactionType.GetEnumElementCaption()
            });
            Parameters.Add(new ReportParameter
            {
                Name = "FormatTypeValue",
                Value = _filter.FormatType.GetEnumElementCaption()
            });
            Parameters.Add(new ReportParameter
            {
                Name = "SubPeriodValue",
                Value = _filter.SubPeriod.GetEnumElementCaption()
            });
            Parameters.Add(new ReportParameter
            {
                Name = "ReportCurrencyValue",
                Value = _filter.RptCcy.Id
            });
            // The caption in FormatTypeValue depends on the culture, so the report uses this code
            // when it must turn the string back into a FormatType.
            Parameters.Add(new ReportParameter
            {
                // Needed for culture independent conversions from string to FormatType
                Name = "FormatTypeCode",
                Value = _filter.FormatType.ToStringEnumVal()
            });
            Parameters.Add(new ReportParameter
            {
                // Needed for culture independent conversions from string to SubPeriod
                Name = "SubPeriodCode",
                Value = _filter.SubPeriod.ToStringEnumVal()
            });
            // Lets the report format dates with the user's short date pattern.
            Parameters.Add(new ReportParameter { Name = "ShortDateFormat", Value = UserCultureLocalizationHelper.ShortDateFormat });
            // Number of decimals of the report currency, passed as a string so the report can
            // round amount columns to it.
            Parameters.Add(new ReportParameter { Name = "DecimalsNumber", Value = _filter.RptCcy.DecimalsNumber.ToString() });
        }

        /// <summary>
        /// For each model, in order: detail rows, then commission rows, then the model's summary
        /// figures written onto the last row appended. The result list is shared by all models, so
        /// each model's rows follow those of the model before.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> MapSimple(IEnumerable<BankAccountAnalysisModel> models)
        {
            var result = new List<BankAccountAnalysisReportModel>();
            foreach (var model in models)
            {
                // AddRange enumerates the lazy sequence at once, so the afterMap callbacks run
                // during this call and tag every row with this model's entity name.
                result.AddRange(GetDetails(model, reportModel => reportModel.EntityName = model.Entity.Name)); 
                result.AddRange(GetCommissions(model, reportModel => reportModel.EntityName = model.Entity.Name));
                SetIndicators(result, model);
            }

            return result;
        }

        /// <summary>
        /// A model with no sub-models produces detail rows for its whole period. Otherwise each
        /// sub-model produces its own detail rows, and its sub-period figures go onto its last row.
        /// Commission rows and the parent's overall figures come last, so the parent's figures land
        /// on the final row of that model.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> MapDivided(IEnumerable<BankAccountAnalysisDividedModel> models)
        {
            var result = new List<BankAccountAnalysisReportModel>();
            foreach (var model in models)
            {
                // Sub-models cover parts of the parent's period. Their figures go into the
                // SubPeriod* fields, which leaves the parent totals for SetIndicators.
                var subModels = model.SubModels;
                if (subModels.Count == 0)
                {
                    result.AddRange(GetDetails(model, reportModel => reportModel.EntityName = model.Entity.Name));
                }
                else
                {
                    foreach (var subModel in subModels)
                    {
                        // MapBase has already filled SubPeriodFromDate and SubPeriodToDate from
                        // the sub-model's dates. This callback then sets FromDate and ToDate to
                        // the parent's range. For example, a January–March parent split into
                        // months gives a February row the sub-period 02/01–02/28 with From/To of
                        // 01/01–03/31.
                        result.AddRange(GetDetails(subModel, reportModel =>
                        {
                            reportModel.EntityName = model.Entity.Name;
                            reportModel.FromDate = model.AnalysisStartDate;
                            reportModel.ToDate = model.AnalysisEndDate;
                        }));
                        SetSubModelIndicators(result, subModel);
                    }
                }

                result.AddRange(GetCommissions(model, reportModel => reportModel.EntityName = model.Entity.Name));
                SetIndicators(result, model);
            }

            return result;
        }

        /// <summary>
        /// A null model yields an empty list. Otherwise the steps match MapSimple for a single
        /// model, except that EntityName is left blank.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> MapTotalized(BankAccountAnalysisTotalizedModel model)
        {
            var result = new List<BankAccountAnalysisReportModel>();
            if (model == null)
            {
                return result;
            }

            result.AddRange(GetDetails(model, reportModel => reportModel.EntityName = string.Empty));
            result.AddRange(GetCommissions(model, reportModel => reportModel.EntityName = string.Empty));
            SetIndicators(result, model);
            return result;
        }

        /// <summary>
        /// Writes the model's period totals onto the last row so that the report shows them once
        /// per model. An empty list makes this a no-op. The three amounts that are formatted to
        /// text stay null when their source is null, because of the ?. operator.
        /// </summary>
        private void SetIndicators(IList<BankAccountAnalysisReportModel> result, BankAccountAnalysisModelBase model)
        {
            var newReportModel = result.LastOrDefault();
            if (newReportModel == null)
            {
                return;
            }

            newReportModel.ReworkingAmount = model.ReworkingAmount?.ToString(DECIMAL_FORMAT, _userCultureInfo);
            newReportModel.ReworkingAnticipationAmount = model.ReworkingAnticipationAmount?.ToString(DECIMAL_FORMAT, _userCultureInfo);
            newReportModel.AnticipationAmount = model.AnticipationAmount?.ToString(DECIMAL_FORMAT, _userCultureInfo);
            newReportModel.TotalDebitInterest = model.TotalDebitInterest;
            newReportModel.TotalCreditInterest = model.TotalCreditInterest;
            newReportModel.AverageOverdraftRate = model.AverageOverdraftRate;
            newReportModel.AverageCreditRate = model.AverageCreditRate;
            newReportModel.AverageBalance = model.AverageBalance;
            newReportModel.TotalDebitAmount = model.TotalDebitAmount;
            newReportModel.TotalCreditAmount = model.TotalCreditAmount;
            newReportModel.HighestOverdraft = model.HighestOverdraft;
            // GetTotalBankAccountAnalysis is computed on the model; this method only copies its
            // result.
            newReportModel.TotalBankAccountAnalysis = model.GetTotalBankAccountAnalysis();
            newReportModel.HighestOverdraftAllowance = model.HighestOverdraftAllowance;
            // Fees are negated so they show as charges: a HighestOverdraftFee of 12.50 appears as
            // -12.50. NotUsedFee and AccountManagementFee are handled the same way.
            newReportModel.HighestOverdraftFee = -model.HighestOverdraftFee;
            newReportModel.NotUsedFee = -model.NotUsedFee;
            newReportModel.AuthorizationLimit = model.AuthorizationLimit;
            newReportModel.AccountManagementFee = -model.AccountManagementFee;
        }

        /// <summary>
        /// Same pattern as SetIndicators for one sub-model, written into the SubPeriod* fields.
        /// IsSubPeriodExist tells the report that these fields are filled. Fees are negated here
        /// too.
        /// </summary>
        private static void SetSubModelIndicators(IList<BankAccountAnalysisReportModel> result, BankAccountAnalysisModelBase model)
        {
            var newReportModel = result.LastOrDefault();
            if (newReportModel == null)
            {
                return;
            }

            newReportModel.IsSubPeriodExist = true;
            newReportModel.SubPeriodTotalDebitInterest = model.TotalDebitInterest;
            newReportModel.SubPeriodTotalCreditInterest = model.TotalCreditInterest;
            newReportModel.SubPeriodAverageOverdraftRate = model.AverageOverdraftRate;
            newReportModel.SubPeriodAverageCreditRate = model.AverageCreditRate;
            newReportModel.SubPeriodAverageBalance = model.AverageBalance;
            newReportModel.SubPeriodHighestOverdraft = model.HighestOverdraft;
            newReportModel.SubPeriodHighestOverdraftAllowance = model.HighestOverdraftAllowance;
            newReportModel.SubPeriodHighestOverdraftFee = -model.HighestOverdraftFee;
            newReportModel.SubPeriodNotUsedFee = -model.NotUsedFee;
            newReportModel.SubPeriodAuthorizationLimit = model.AuthorizationLimit;
            newReportModel.SubPeriodAccountManagementFee = -model.AccountManagementFee;
        }

        /// <summary>
        /// One row per commission, returned lazily; the callers' AddRange calls enumerate it.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> GetCommissions(
            BankAccountAnalysisModelBase model, Action<BankAccountAnalysisReportModel> afterMap)
        {
            return model.Commissions.Select(com => MapCommission(model, com, afterMap));
        }

        /// <summary>
        /// One row per statement, using the standard balance, rate and interest columns.
        /// </summary>
        private static IEnumerable<BankAccountAnalysisReportModel> GetStandardReportModel(
            BankAccountAnalysisModelBase model, Action<BankAccountAnalysisReportModel> afterMap)
        {
            return model.Statements.Select(stm => MapStandard(model, stm, afterMap));
        }

        /// <summary>
        /// One row per accrued statement; MapAccrued adds NumberOfDays on top of the standard
        /// columns.
        /// </summary>
        private static IEnumerable<BankAccountAnalysisReportModel> GetAccruedReportModel(
            BankAccountAnalysisModelBase model, Action<BankAccountAnalysisReportModel> afterMap)
        {
            return model.GetAccruedStatements().Select(stm => MapAccrued(model, stm, afterMap));
        }

        /// <summary>
        /// Builds one balance row per detailed statement plus one transaction row per cash-flow
        /// amount of that statement. It then merges the two sets in date order.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> GetDetailedReportModel(
            BankAccountAnalysisModelBase model, Action<BankAccountAnalysisReportModel> afterMap)
        {
            // Reads DetailConverter here, which creates the converter on first use.
            var detailedStatements = model.GetDetailedStatements(DetailConverter);
            var transactions = detailedStatements
                .SelectMany(stm => stm.CashFlowAmounts, (stm, amount) => MapTransaction(model, stm, amount, afterMap));
            var result = detailedStatements
                .Select(stm => MapStandard(model, stm, afterMap))
                .ToList();
            result.AddRange(transactions);
            // Within a date, ShowBalance false sorts before true, so transaction rows come before
            // that date's balance row. OrderBy is stable, so for a statement on D with amounts 100
            // and -40, the order is 100, -40, then the balance row for D.
            return result
                .OrderBy(x => x.Date)
                .ThenBy(x => x.ShowBalance);
        }

        /// <summary>
        /// Fills the fields every row shares: the balance settings captions and the analysis
        /// period. SubPeriodFromDate and SubPeriodToDate use ToShortDateString, which follows the
        /// current thread culture rather than _userCultureInfo.
        /// </summary>
        private static BankAccountAnalysisReportModel MapBase(BankAccountAnalysisModelBase model)
        {
            var newReportModel = new BankAccountAnalysisReportModel
            {
                BalancesCalculationType = model.BalanceSettings.BalancesCalculationType.GetEnumElementCaption(),
                AvailableBalancesType = model.BalanceSettings.AvailableBalancesType.GetEnumElementCaption(),
                FromDate = model.AnalysisStartDate,
                ToDate = model.AnalysisEndDate
            };

            newReportModel.SubPeriodFromDate = newReportModel.FromDate.ToShortDateString();
            newReportModel.SubPeriodToDate = newReportModel.ToDate.ToShortDateString();
            newReportModel.IsCapitalized = model.IsCapitalized;

            return newReportModel;
        }

        /// <summary>
        /// A transaction row turns off the balance, capitalized balance, rate and interest columns
        /// and shows only its cash-flow amount on the statement's date.
        /// </summary>
        private static BankAccountAnalysisReportModel MapTransaction(BankAccountAnalysisModelBase model, BaseStatement stm,
            decimal amount, Action<BankAccountAnalysisReportModel> afterMap)
        {
            var newReportModel = MapBase(model);

            newReportModel.Date = stm.Date;
            newReportModel.ShowBalance = false;
            newReportModel.ShowCapitalizedBalance = false;
            newReportModel.ShowAppliedRate = false;
            newReportModel.ShowDebitInterest = false;
            newReportModel.ShowCreditInterest = false;
            newReportModel.CashFlowAmount = amount;
            newReportModel.ShowCashFlowAmount = true;

            afterMap?.Invoke(newReportModel);

            return newReportModel;
        }

        /// <summary>
        /// Commission values are negated like the fees in SetIndicators. The commission result
        /// formats its own basis with the same "N2" format and user culture.
        /// </summary>
        private BankAccountAnalysisReportModel MapCommission(BankAccountAnalysisModelBase model, CommissionResult com,
            Action<BankAccountAnalysisReportModel> afterMap)
        {
            var newReportModel = MapBase(model);

            newReportModel.ShowCommissions = true;
            newReportModel.CommissionCode = com.Commission.Code;
            newReportModel.CommissionValue = -com.Value;
            newReportModel.CommissionBasis = com.GetFormattedBasis(DECIMAL_FORMAT, _userCultureInfo);

            afterMap?.Invoke(newReportModel);

            return newReportModel;
        }

        /// <summary>
        /// Missing interest values become 0, with their Show flag false, so the report can tell "no
        /// interest" apart from a real zero.
        /// </summary>
        private static BankAccountAnalysisReportModel MapStandard(BankAccountAnalysisModelBase model, BaseStatement stm,
            Action<BankAccountAnalysisReportModel> afterMap)
        {
            var newReportModel = MapBase(model);

            newReportModel.Date = stm.Date;
            newReportModel.Balance = stm.Balance;
            newReportModel.ShowBalance = true;
            newReportModel.CapitalizedBalance = stm.CapitalizedBalance;
            newReportModel.ShowCapitalizedBalance = true;
            newReportModel.AppliedRate = stm.AppliedRate;
            newReportModel.ShowAppliedRate = true;
            newReportModel.DebitInterest = stm.DebitInterest.GetValueOrDefault();
            newReportModel.ShowDebitInterest = stm.DebitInterest.HasValue;
            newReportModel.CreditInterest = stm.CreditInterest.GetValueOrDefault();
            newReportModel.ShowCreditInterest = stm.CreditInterest.HasValue;

            afterMap?.Invoke(newReportModel);

            return newReportModel;
        }

        /// <summary>
        /// Builds the standard row, which already runs afterMap, and then adds NumberOfDays.
        /// afterMap is called again afterwards; the callbacks in this class only assign fields, so
        /// a second call leaves the same values.
        /// </summary>
        private static BankAccountAnalysisReportModel MapAccrued(BankAccountAnalysisModelBase model,
            AccruedStatement stm, Action<BankAccountAnalysisReportModel> afterMap)
        {
            var newReportModel = MapStandard(model, stm, afterMap);
            newReportModel.NumberOfDays = stm.NumberOfDays;

            afterMap?.Invoke(newReportModel);

            return newReportModel;
        }

        /// <summary>
        /// The filter's FormatType chooses the row layout for detail rows. Any value other than
        /// Standard, Accrued or Detailed throws an ArgumentException.
        /// </summary>
        private IEnumerable<BankAccountAnalysisReportModel> GetDetails(
            BankAccountAnalysisModelBase model, Action<BankAccountAnalysisReportModel> afterMap)
        {
            switch (_filter.FormatType)
            {
                case FormatType.Standard:
                    return GetStandardReportModel(model, afterMap);
                case FormatType.Accrued:
                    return GetAccruedReportModel(model, afterMap);
                case FormatType.Detailed:
                    return GetDetailedReportModel(model, afterMap);
                default:
                    throw new ArgumentException("Unknown format type");
            }
        }
    }
}
