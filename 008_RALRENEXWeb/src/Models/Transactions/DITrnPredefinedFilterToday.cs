namespace RALRENEX.Web.Models.Transactions
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Setup.RateModel;
    using BRADEREX.Cash.BL.Setup.TimelineModel;
    using Core.BL;
    using Core.BL.SlidingDate;
    using Core.Tools;
    using Core.Tech.BL.CalcFields;
    using Core.Tech.BL.EntityProjectionSettings;
    using Core.Web;
    using Core.BL.DB;
    using Microsoft.Extensions.DependencyInjection;
    using NHibernate.Criterion;
    using NHibernate.Criterion.Lambda;
    using RALRENEX.BL.Data.Transactions.Extenders;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Setup.RiskModels;
    using RALRENEX.BL.Setup.Transaction;
    using RALRENEX.WebConfig;
    using BRADEREX.Cash.BL.Setup.CustomLookup;
    using System;
    using System.Linq.Expressions;
    using NHibernate.Linq;
    using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
    using DI.BL.Schedule;
    using NHibernate;
    using Core.Tech.Extensions.String;
    using Core.BL.Query;
    using RALRENEX.BL.Data.Transactions.Allocations;
    using RALRENEX.Web;
    using Core.Tools.XlsGenerator;
    using Core.BL.Data;
    using Core.BL.Query.Expressions;
    using Core.BL.Security;
    using DI.BL.Cash_Flows;
    using DI.BL.Cash_Flows.Maintenance;
    using DI.Web.Models.Shared;
    using BRADEREX.Cash.BL.Setup.IR;
    using Core.Tech.BL.Security;
    using Core.BL.Localization;

    /// <summary>
    /// Base filter for deals whose modification date equals the current date, for any cash flows
    /// generator type.
    /// </summary>
    public abstract class DITrnPredefinedFilterToday<T> : BasePredefinedFilter<T, EntityFilterParameters>
        where T : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator
    {
        /// <summary>
        /// The base receives null and false; callers only choose the entity path suffix.
        /// </summary>
        protected DITrnPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix, null, false)
        {

        }



        #region overrides

        /// <summary>
        /// Throws on a null argument; otherwise sets the filter code and a single date condition.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.TodayFilter;

            // The date is passed as a sliding formula rather than a fixed value, so the filter
            // keeps meaning today on later use.
            parametersFilter
                .AddFilter<T, long>(entity => entity.ModificationDateTime, FilterOperator.Equal, SlidingDateCalculator.CurrentDate().ToFormula());
        }




        #endregion
    }
}
