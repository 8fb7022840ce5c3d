/*
 * Abstract predefined filter over cash-flow generators, labelled with the TodayFilter code. It
 * keeps generators whose modification date-time equals the current date. Subclasses fix the
 * generator type and supply the entity path suffix.
 */
namespace RALRENEX.Web.Models.Transactions
{
    using BRADEREX.Cash.BL;
    using MiroLin.BL;
    using MiroLin.BL.SlidingDate;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web;
    using MiroLin.BL.DB;
    using Microsoft.Extensions.DependencyInjection;
    using NHibernate.Criterion;
    using NHibernate.Criterion.Lambda;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Setup.Transaction;
    using System;
    using System.Linq.Expressions;
    using NHibernate.Linq;
    using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
    using RALRENEX.BL.Schedule;
    using NHibernate;
    using RALRENEX.Web;
    using MiroLin.BL.Security;
    using MiroLin.Tech.BL.Security;
    using MiroLin.BL.Localization;

    public abstract class DITrnPredefinedFilterToday<T> : BasePredefinedFilter<T, EntityFilterParameters>
        where T : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator
    {
        /// <summary>
        /// The base receives the path suffix with null and false as its other arguments, in the
        /// same way as the outstanding-flows filter.
        /// </summary>
        protected DITrnPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix, null, false)
        {

        }



        #region overrides

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // The code is a localized resource string, which identifies this filter among the
            // predefined ones.
            parametersFilter.Code = RALRENEX.Web.SR.TodayFilter;

            // The value is a formula made from SlidingDateCalculator.CurrentDate rather than a
            // fixed date string, so the filter stores a reference to the current date instead of
            // the date on which it was built.
            parametersFilter
                .AddFilter<T, long>(entity => entity.ModificationDateTime, FilterOperator.Equal, SlidingDateCalculator.CurrentDate().ToFormula());
        }




        #endregion
    }
}
