/*
 * Builds the calculated, display-formatted columns for the payment schedule rows of a transaction.
 * The constructor creates every column config. Amount columns are formatted with the number of
 * decimals of the row's currency, the interest rate is shown with six decimals, and two columns
 * are derived from the schedule's cash flows: the actual amount and the discrepancy. Those two
 * cash-flow columns register the same pre-fill action. It loads the flows for all requested
 * schedule ids into the shared ScheduleFieldData and then lets the subclass add transaction-level
 * data taken from the first schedule's transaction. Each calculation lambda reads its sub-property
 * values by position, in the order they were declared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule
{
    /// <summary>
    /// Функции и поля транзакции по выплатам
    /// </summary>
    public abstract class BaseScheduleFieldsConfig<TSchedule, TTrn> : BaseCalcFieldsConfig<TSchedule, long, ScheduleFieldData> 
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITrnWithGlobalSchedule<TSchedule>, new()
    {
        /// <summary>
        /// Cache for the display-settings map. It stays null until
        /// GetCustomDisplaySettingsForCalcProperties first runs, and later calls return the same
        /// instance.
        /// </summary>
        protected IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        /// <summary>
        /// Какие данные заполнить
        /// </summary>
        [Flags]
        protected enum DataFillTypes
        {
            /// <summary>
            /// Данные по движениям по расчетам
            /// </summary>
            CashFlowsData = 1
        }

        /// <summary>
        /// Called once by LoadCashFlowsDataBySchedule with the transaction of the first loaded
        /// schedule. Both cash-flow formulas read data.HasBankFlows and data.IntercoFlowsType after
        /// this call, and no other code here assigns them.
        /// </summary>
        protected abstract void FillTransactionData(ScheduleFieldData data, TTrn transaction);

        /// <summary>
        /// This and the following column properties are assigned only by InitFields during
        /// construction, so they are non-null by the time any instance method runs.
        /// </summary>
        public IEntityViewColumnConfig FormattedAWP { get; private set; }

        public IEntityViewColumnConfig FormattedPrincipal { get; private set; }

        public IEntityViewColumnConfig FormattedInitial { get; private set; }

        public IEntityViewColumnConfig FormattedAmortization { get; private set; }

        public IEntityViewColumnConfig FormattedInterest { get; private set; }

        public IEntityViewColumnConfig FormattedFees { get; private set; }

        public IEntityViewColumnConfig FormattedTaxes { get; private set; }

        public IEntityViewColumnConfig FormattedMaturityAmount { get; private set; }

        /// <summary>
        /// This column has no entry in the custom display map, unlike the amount columns.
        /// </summary>
        public IEntityViewColumnConfig InterestRateWithPrecision { get; private set; }

        /// <summary>
        /// The value is filled through the virtual GetActualAmountField, so a subclass can replace
        /// the formula.
        /// </summary>
        public IEntityViewColumnConfig ActualAmount { get; private set; }

        public IEntityViewColumnConfig Discrepancy { get; private set; }

        /// <summary>
        /// Получить особые настройки отображения для некоторых из обычных свойств
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // The map is built lazily with ?? and relies on every referenced column already being
            // set by the constructor. Ten amount columns get right alignment;
            // InterestRateWithPrecision is left out.
            return this._customCssForCalcProperties = this._customCssForCalcProperties ?? new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                // Для всех сумм выравнивание по правому краю
                {
                    FormattedAWP.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedPrincipal.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedInitial.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedAmortization.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedInterest.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedFees.Column.GetPropertyPathInfo(),
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedTaxes.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    FormattedMaturityAmount.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    ActualAmount.Column.GetPropertyPathInfo(), 
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                },
                {
                    Discrepancy.Column.GetPropertyPathInfo(),
                    EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings
                }
            };
        }

        /// <summary>
        /// Derived overrides of the virtual Get...Field methods are called from here, before the
        /// derived constructor body runs, so they cannot depend on state that body sets.
        /// </summary>
        protected BaseScheduleFieldsConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            ActualAmount = GetActualAmountField();
            Discrepancy = GetDiscrepancyField();
            // The sub-properties are p[0] = Id and p[1] = InterestRate, and only p[1] is
            // formatted. For example, a rate of 0.0525 is rendered with six decimals as 0.052500
            // in the user's culture. The Excel export uses SetupRateForExcel.
            InterestRateWithPrecision = CalculatedColumnConfig<TSchedule, long, ScheduleFieldData>.Create(
                    new [] { new SubPropertyConfig<TSchedule>(entity => entity.Id, false), new SubPropertyConfig<TSchedule>(entity => entity.InterestRate, false),}, 
                    (p, data) => UserCultureLocalizationHelper.GetDecimalString(((decimal)p[1]), 6),
                    "InterestRateWithPrecision", SR.InterestRate)
                .SetExcelAction(SetupRateForExcel);

            // Each amount column reuses the same helper with a different decimal property, a
            // column name and a localized caption.
            FormattedAWP = GetFormattedDecimalField(e => e.AWP, "FormattedAWP", SR.AWP);
            FormattedPrincipal = GetFormattedDecimalField(e => e.Principal, "FormattedPrincipal", SR.Principal);
            FormattedInitial = GetFormattedDecimalField(e => e.Initial, "FormattedInitial", SR.Initial);
            FormattedAmortization = GetFormattedDecimalField(e => e.Amortization, "FormattedAmortization", SR.Amortization);
            FormattedInterest = GetFormattedDecimalField(e => e.Interest, "FormattedInterest", SR.Interest);
            FormattedFees = GetFormattedDecimalField(e => e.Fees, "FormattedFees", SR.Fees);
            FormattedTaxes = GetFormattedDecimalField(e => e.Taxes, "FormattedTaxes", SR.Taxes);
            FormattedMaturityAmount = GetFormattedDecimalField(e => e.MaturityAmount, "FormattedMaturityAmount", SR.MaturityAmount);
        }

        /// <summary>
        /// Sub-properties are declared as Id, Ccy and the target property, so the formatter reads
        /// the amount at p[2] and the currency at p[1]. The target must hold a decimal or the cast
        /// throws. For example, 1234.5 in a currency with DecimalsNumber 2 is formatted with two
        /// decimals.
        /// </summary>
        protected virtual CalculatedColumnConfig<TSchedule, long, ScheduleFieldData> GetFormattedDecimalField(
            Expression<Func<TSchedule, object>> propertyExpr, string propertyName, string caption)
        {
            return CalculatedColumnConfig<TSchedule, long, ScheduleFieldData>.Create(new[]
                        {
                            new SubPropertyConfig<TSchedule>(entity => entity.Id, false),
                            new SubPropertyConfig<TSchedule>(entity => entity.Ccy, false),
                            new SubPropertyConfig<TSchedule>(propertyExpr, false)
                        },
                        (p, data) => UserCultureLocalizationHelper.GetDecimalString(((decimal)p[2]), ((Currency) p[1]).DecimalsNumber),
                        propertyName, caption)
                    .SetExcelAction((a, __, colParam) =>
                    {
                        // The exported text is parsed back to a decimal with the same culture used
                        // for display, so both sides must stay on GetDateNumberCulture. Excel then
                        // takes the decimal count for each row from Ccy.DecimalsNumber instead of
                        // a fixed number.
                        colParam.XLConvertValFunc = val => decimal.Parse(val.ToString(), UserCultureLocalizationHelper.GetDateNumberCulture());
                        colParam.XLDecsNumPropPath = PropertyPathInfo.New<TSchedule>(entity => entity.Ccy.DecimalsNumber).PropertyPathWithRoot;
                        colParam.XLUseKSeparator = true;
                    });
        }

        /// <summary>
        /// Фактически выплаченная сумма по расписанию (по движениям по расчетам)
        /// </summary>
        protected virtual CalculatedColumnConfig<TSchedule, long, ScheduleFieldData> GetActualAmountField()
        {
            // The formula needs the cash flows that the pre-fill action placed in
            // data.CashFlowsByScheduleId.
            return CalculatedColumnConfig<TSchedule, long, ScheduleFieldData>.Create(
                    new[] 
                    { 
                        new SubPropertyConfig<TSchedule>(entity => entity.Id, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Ccy, false)
                    }, 
                    (p, data) =>
                    {
                        var scheduleId = (long) p[0];
                        var currency = (Currency) p[1];
                        decimal result = 0;

                        IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flowsData;
                        // A schedule id that was not loaded yields 0. A loaded schedule without
                        // flows is in the dictionary with an empty sequence, and the helper
                        // decides what that gives.
                        if (data.CashFlowsByScheduleId.TryGetValue(scheduleId, out flowsData))
                        {
                            // The transaction-level flags come from FillTransactionData, while the
                            // flows are specific to this schedule.
                            result = PaymentMapperHelper.GetActualAmount(data.HasBankFlows, data.IntercoFlowsType, flowsData);
                        }

                        return UserCultureLocalizationHelper.GetDecimalString(result, currency.DecimalsNumber);
                    },
                    "ActualAmount", SR.ActualAmount)
                .SetPreFillAction(LoadCashFlowsDataBySchedule)
                .SetExcelAction((a, __, colParam) =>
                {
                    colParam.XLConvertValFunc = val => decimal.Parse(val.ToString(), UserCultureLocalizationHelper.GetDateNumberCulture());
                    colParam.XLDecsNumPropPath = PropertyPathInfo.New<TSchedule>(entity => entity.Ccy.DecimalsNumber).PropertyPathWithRoot;
                    colParam.XLUseKSeparator = true;
                });
        }

        /// <summary>
        /// The discrepancy compares the planned schedule parts with the flows that were actually
        /// recorded.
        /// </summary>
        protected virtual CalculatedColumnConfig<TSchedule, long, ScheduleFieldData> GetDiscrepancyField()
        {
            return CalculatedColumnConfig<TSchedule, long, ScheduleFieldData>.Create(
                    new[] 
                    { 
                        new SubPropertyConfig<TSchedule>(entity => entity.Id, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Initial, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Amortization, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Interest, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Fees, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Taxes, false),
                        new SubPropertyConfig<TSchedule>(entity => entity.Ccy, false),
                    }, 
                    (p, data) =>
                    {
                        // These indices follow the order of the sub-property array above, so
                        // adding or reordering entries there means updating every cast here.
                        var scheduleId = ((long)p[0]);
                        var initial = ((decimal) p[1]);
                        var amort = ((decimal) p[2]);
                        var interest = ((decimal) p[3]);
                        var fees = ((decimal) p[4]);
                        var taxes = ((decimal) p[5]);
                        var currency = ((Currency) p[6]);

                        decimal result = 0;
                        IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flowsData;
                        if (data.CashFlowsByScheduleId.TryGetValue(scheduleId, out flowsData))
                        {
                            // Only Initial, Amortization, Interest, Fees and Taxes are passed.
                            // AWP, Principal and MaturityAmount take no part in the discrepancy.
                            result = PaymentMapperHelper.GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(initial, amort, interest, fees, taxes, data.HasBankFlows, data.IntercoFlowsType, flowsData);
                        }

                        return UserCultureLocalizationHelper.GetDecimalString(result, currency.DecimalsNumber);
                    },
                    "Discrepancy", MiroLin.Tech.BL.SR.Discrepancy)
                .SetPreFillAction(LoadCashFlowsDataBySchedule)
                .SetExcelAction((a, __, colParam) =>
                {
                    colParam.XLConvertValFunc = val => decimal.Parse(val.ToString(), UserCultureLocalizationHelper.GetDateNumberCulture());
                    colParam.XLDecsNumPropPath = PropertyPathInfo.New<TSchedule>(entity => entity.Ccy.DecimalsNumber).PropertyPathWithRoot;
                    colParam.XLUseKSeparator = true;
                });
        }


        /// <summary>
        /// Загрузить данные по расчетам, согласно переданным расписаниям.
        /// </summary>
        protected void LoadCashFlowsDataBySchedule(ScheduleFieldData data, IReadOnlyCollection<object[]> fieldValues,
            IDictionary<string, string> entityParams)
        {
            // The data-loading body is keyed by the CashFlowsData flag on the shared data object,
            // the same key for both cash-flow columns.
            ExecOncePerFlag((int)DataFillTypes.CashFlowsData, data, () =>
            {
                // Index 0 of every row is the schedule Id, because each column that uses this
                // pre-fill declares Id first. The sequence is deferred and is consumed inside the
                // query's Contains.
                var scheduleIds = fieldValues.Select(f => (long) f[0]);
                var repository = IocContainer.Get<IRepository<TSchedule, long>>();
                
                // One query projects, for every matching schedule, its flows as (IsDebit, Status,
                // TrnAmount) and keys them by schedule Id. Every matched schedule gets an entry
                // even when it has no flows.
                data.CashFlowsByScheduleId = 
                    repository.Queryable.Where(x => scheduleIds.Contains(x.Id)).Select(x => new
                    {
                        x.Id, 
                        CashFlowData = x.CashFlows.Select(c => new
                        {
                            IsDebit = c.IsDebit,
                            Status = c.Status,
                            TrnAmount =c.TrnAmount
                        })
                    }).ToDictionary(k => k.Id, v => v.CashFlowData.Select(c => (c.IsDebit, c.Status, c.TrnAmount)));
                
                // Requires at least one row, since First() throws on an empty collection. Every
                // row receives the transaction data of this first schedule.
                var firstScheduleId = ((long) fieldValues.First()[0]);
                // The first schedule is loaded separately, to reach its Transaction for
                // FillTransactionData.
                var firstSchedule = repository.Get(firstScheduleId);

                FillTransactionData(data, firstSchedule.Transaction);
            });
        }

        /// <summary>
        /// Дополнительные Excel-настройки для ставки
        /// </summary>
        protected void SetupRateForExcel(ICalcFieldsConfig a, EntityViewParameters viewParams,
            EntityViewColumnParameter colParam)
        {
            // Both view and column parameters are required; the config argument is not read.
            if (viewParams == null) throw new ArgumentNullException(nameof(viewParams));
            if (colParam == null) throw new ArgumentNullException(nameof(colParam));

            // The value is parsed back from the culture-formatted text that the rate formatter
            // produced.
            colParam.XLConvertValFunc = val => decimal.Parse(val.ToString(), UserCultureLocalizationHelper.GetDateNumberCulture());

            // шесть знаков после запятой
            colParam.XLDecsNum = 6;

            // в целой части числа разделять тысячи
            colParam.XLUseKSeparator = true;
        }
    }
}
