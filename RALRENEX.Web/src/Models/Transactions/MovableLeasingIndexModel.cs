/*
 * Sets up the default read-only grid for movable leasing transactions. It shows general, date,
 * participant and amount columns, and it aggregates over each transaction's schedule: the sum of
 * interest, the sum of maturity amounts and the earliest maturity date. An average interest rate
 * comes from the calculated-field config. Rows are grouped by currency and sorted by renegotiation
 * group, start date and company code. Detail links attach schedule rows, cash flows and the global
 * schedule beneath each transaction.
 */
namespace RALRENEX.Web.Models.Transactions
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.Comments;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Schedule;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    

    public class MovableLeasingIndexModel : BaseReadOnlyModel<MovableLeasingVM, Int64>
    {
        public MovableLeasingIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }






        #region overrides
        /// <summary>
        /// Supplies MovableLeasingFieldsConfig as the calculated-field config, so CalcFieldsConfig
        /// holds that type when the view is filled.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<MovableLeasingFieldsConfig, object>();
        }



        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // The cast gives null if CalcFieldsConfig is of another type, and that null would then
            // be passed to the interest-rate calc column.
            var Config = CalcFieldsConfig as MovableLeasingFieldsConfig;

            // Most columns follow navigation paths from MovableLeasing, such as GeneralInfo,
            // Properties and Participants, to reach related values.
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.GeneralInfo.TrnNumber);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.GeneralInfo.Type.Code);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Properties.TrnDate);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Properties.StartDate);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Properties.EndDate);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Participants.Company.Master.Code);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Participants.Counterparty.Master.Code);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Properties.TrnCcy.Id);
            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.Properties.TrnAmount);

            // Sums Interest over all schedule rows of the transaction, giving one total interest
            // value per transaction.
            parametersView.AddColumnDetailAggregate<MovableLeasing, Int64, MovableLeasingSchedule, Int64>(
                entity => entity.Schedule, detail => detail.Interest, RALRENEX.Web.SR.InterestsAmount, AggregateFunction.Sum);

            // The calculated interest rate is averaged, and the average is shown in the footer
            // instead of per row.
            parametersView.AddCalcColumn<MovableLeasingFieldsConfig>(
                Config, t => t.InterestRate, null, false, AggregateFunction.Average, ColumnAggregateDisplay.Footer);

            // Sums MaturityAmount over the schedule rows to show the total amount to pay.
            parametersView.AddColumnDetailAggregate<MovableLeasing, Int64, MovableLeasingSchedule, Int64>(
                entity => entity.Schedule, detail => detail.MaturityAmount, RALRENEX.Web.SR.AmountToPay, AggregateFunction.Sum);

            // Min takes the earliest MaturityDate among all schedule rows of the transaction,
            // whether that date is past or future. For example, rows maturing in March and June
            // give March.
            parametersView.AddColumnDetailAggregate<MovableLeasing, Int64, MovableLeasingSchedule, Int64>(
                entity => entity.Schedule, detail => detail.MaturityDate, RALRENEX.Web.SR.NextMaturityDate, AggregateFunction.Min);

            parametersView.AddColumn<MovableLeasing, Int64>(entity => entity.RenegotiationType);

            // Counts the related comments for each transaction.
            parametersView
                 .AddColumn<EntityComment, Int64>(entity => entity.Id, null, AggregateFunction.Count);

            // Grouping by currency id keeps amounts in different currencies in separate groups.
            parametersView
                .AddGrouping<MovableLeasing, Int64>(entity => entity.Properties.TrnCcy.Id);


            // The sorts apply in the order they are added: renegotiation group first, then start
            // date, then company code as the tie-breaker.
            parametersView.AddSorting<MovableLeasing, Int64>(entity => entity.RenegotiationGroup, OrderDirection.Asc);
            parametersView.AddSorting<MovableLeasing, Int64>(entity => entity.Properties.StartDate, OrderDirection.Asc);
            parametersView.AddSorting<MovableLeasing, Int64>(entity => entity.Participants.Company.Master.Code, OrderDirection.Asc);

            #region Details
            // Links each CashFlow detail to its CashFlowsGenerator through the Generator member.
            // The numeric argument is passed through as given.
            parametersView
              .AddDetailMember<CashFlowsGenerator, Int64, CashFlow, Int64>((_, detailEntity) => detailEntity.Generator, 11);

            // Links schedule rows to their leasing transaction through the Transaction member.
            parametersView
              .AddDetailMember<MovableLeasing, Int64, MovableLeasingSchedule, Int64>((_, detailEntity) => detailEntity.Transaction, 0);
            // Adds GlobalSchedule as a further detail of the transaction.
            parametersView
              .AddDetail<MovableLeasing, Int64>(entity => entity.GlobalSchedule, 1);
            #endregion
        }

        #endregion
    }
}
