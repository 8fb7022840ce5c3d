/*
 * Declares two pairs of predefined filter and view settings, one pair for bank file statements and
 * one for their entries. Each filter keeps only rows created today by comparing a creation
 * timestamp with two sliding-date formulas. Each view sets its code, two columns and a chart. The
 * filter and the view of a pair use the same localized code string, and all four classes carry an
 * applicability Id of "1".
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    [FilterApplicability(Id = "1")]
    public class BnkFileStatementPredefinedFilterForTodayStatements : BasePredefinedFilter<BnkFileStatement, EntityFilterParameters>
    {
        public BnkFileStatementPredefinedFilterForTodayStatements(string entityPathSuffix)
            : base(entityPathSuffix, null)
        {
        }
        /// <summary>
        /// Sets the code shown for the filter, then adds two conditions on CreationDateTime that
        /// together form a half-open range.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));
            parametersFilter.Code = SR.TodayStatements;

            // The values are sliding-date formulas, not fixed dates: created from today's midnight to tomorrow's.
            parametersFilter.AddFilter<BnkFileStatement>(x => x.CreationDateTime, FilterOperator.GreaterThanOrEqual, SlidingDateCalculator.CurrentDate().ToFormula());
            // LessThan rather than LessThanOrEqual keeps a statement created exactly at tomorrow's
            // midnight out of today's range.
            parametersFilter.AddFilter<BnkFileStatement>(x => x.CreationDateTime, FilterOperator.LessThan, SlidingDateCalculator.CurrentDateWithDayTimeLag(1).ToFormula());
        }
    }
    [ViewApplicability(Id = "1")]
    public class BnkFileStatementPredefinedViewForTodayImpBnkEntries : BasePredefinedView<BnkFileStatement, EntityViewParameters>
    {
        public BnkFileStatementPredefinedViewForTodayImpBnkEntries(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }
        /// <summary>
        /// The Code override and the Code set inside FillView return the same string,
        /// SR.TodayStatementsByCompany.
        /// </summary>
        protected override string Code { get { return SR.TodayStatementsByCompany; } }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            parametersView.Code = SR.TodayStatementsByCompany;
            parametersView.AddColumn<BnkFileStatement>(entity => entity.Company.Code);
            parametersView.AddColumn<BnkFileStatement>(entity => entity.Account.Branch.Code);
            // The bar chart uses the account's branch code for both of the first two selectors and
            // the company code for the third, and aggregates with Count.
            parametersView.AddChart<BnkFileStatement>(SeriaType.Bar,
                x => x.Account.Branch.Code,
                x => x.Account.Branch.Code,
                t => t.Company.Code,
                AggregateFunction.Count);
        }
    }

    [FilterApplicability(Id = "1")]
    public class BankStatementEntitiesPredefinedFilterForToday : BasePredefinedFilter<BnkFileStatementEntry, EntityFilterParameters>
    {
        public BankStatementEntitiesPredefinedFilterForToday(string entityPathSuffix)
            : base(entityPathSuffix, null)
        {

        }
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));
            parametersFilter.Code = SR.TodayImpBankEntries;
            // The range is tested on the parent statement's CreationDateTime, so an entry counts
            // as today's when its statement was created today.
            parametersFilter.AddFilter<BnkFileStatementEntry>(x => x.ParentStatement.CreationDateTime, FilterOperator.GreaterThanOrEqual, SlidingDateCalculator.CurrentDate().ToFormula());
            parametersFilter.AddFilter<BnkFileStatementEntry>(x => x.ParentStatement.CreationDateTime, FilterOperator.LessThan, SlidingDateCalculator.CurrentDateWithDayTimeLag(1).ToFormula());
        }
    }
    [ViewApplicability(Id = "1")]
    public class BankStatementEntitiesPredefinedViewForTodayImpBnkEntries : BasePredefinedView<BnkFileStatementEntry, EntityViewParameters>
    {
        public BankStatementEntitiesPredefinedViewForTodayImpBnkEntries(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }
        protected override string Code { get { return SR.TodayImpBankEntries; } }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            parametersView.Code = SR.TodayImpBankEntries;
            parametersView.AddColumn<BnkFileStatementEntry>(entity => entity.Amount);
            parametersView.AddColumn<BnkFileStatementEntry>(entity => entity.BankTransactionCode);
            // The column chart uses Amount for both of the first two selectors and
            // BankTransactionCode for the third; CountDistinct counts distinct values rather than
            // every row.
            parametersView.AddChart<BnkFileStatementEntry>(SeriaType.Column,
                x => x.Amount,
                x => x.Amount,
                t => t.BankTransactionCode,
                AggregateFunction.CountDistinct);
        }
    }
}
