/*
 * Defines a report filter over a period, with its NHibernate mapping and its validator. The
 * period's two ends are kept as sliding-date formulas and turned into dates each time they are
 * read. The mapping stores the filter's accounts in a many-to-many link table named after the
 * filter's table. The validator requires both formulas and at least one account, then checks the
 * period's order with ReportDateValidatorHelper.IsIntervalValid.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A report filter for a period: its first and last dates, given fixed or as sliding-date formulas.</summary>
    public class IntervalDateReportFilter<TAccount, TFRContainer> : BaseReportFilter<TAccount, TFRContainer>, IIntervalDateFilter
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Both ends default to the formula of the current date, so a new filter covers a single
        /// day, today.
        /// </summary>
        public virtual string FromDateFormula { get; set; } = SlidingDateCalculator.CurrentDate().ToFormula();
        public virtual string ToDateFormula { get; set; } = SlidingDateCalculator.CurrentDate().ToFormula();

        /// <summary>
        /// Computed, not stored: the mapping skips it and each read recalculates the formula, so a
        /// sliding formula gives a different date on another day; an empty formula yields
        /// DateTime.MinValue.
        /// </summary>
        [SkipPropertyInMapping]
        public virtual DateTime FromDate => string.IsNullOrEmpty(FromDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(FromDateFormula);

        [SkipPropertyInMapping]
        public virtual DateTime ToDate => string.IsNullOrEmpty(ToDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(ToDateFormula);
    }

    /// <summary>Stores the filter in its table and its accounts in TABLE_2ACC.</summary>
    public abstract class IntervalDateReportFilterNhibMap<TFilter, TAccount, TFRContainer> : BaseEntityFilterParametersNHibMap<TFilter>
        where TFilter : IntervalDateReportFilter<TAccount, TFRContainer>
        where TAccount : class, IEntityExtender, IEntity<long>
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// For a table named T the accounts go to T_2ACC; Inverse(false) makes this side write the
        /// link rows.
        /// </summary>
        protected IntervalDateReportFilterNhibMap(string tableName) : base(tableName)
        {
            TableName(x => x.Accounts, tableName + "_2ACC");
            Set(x => x.Accounts, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>A period that does not end before it starts, with its end given, over at least one account.</summary>
    public abstract class IntervalDateReportFilterValidator<TFilter, TAccount, TFRContainer> : BaseReportFilterValidator<TFilter, TAccount, TFRContainer>
        where TFilter : IntervalDateReportFilter<TAccount, TFRContainer>
        where TAccount : class, IEntityExtender, IEntity<long>
        where TFRContainer : FunctionalRightsContainer
    {
        protected IntervalDateReportFilterValidator()
        {
            Define(x => x.FromDateFormula).NotNullableAndNotEmpty();
            // The two virtual hooks let a subclass change the end-date and account rules, while
            // the whole-instance interval check is always added last.
            ConfigureToDateFormulaValidation();
            ConfigureEntities();
            ValidateInstance.By(ReportDateValidatorHelper.IsIntervalValid);
        }

        protected virtual void ConfigureToDateFormulaValidation() => Define(x => x.ToDateFormula).NotNullableAndNotEmpty();

        protected virtual void ConfigureEntities() => Define(x => x.Accounts).NotNullableAndNotEmpty();
    }
}
