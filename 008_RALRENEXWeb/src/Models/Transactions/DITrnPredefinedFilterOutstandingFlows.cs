namespace RALRENEX.Web.Models.Transactions
{
    using BRADEREX.Cash.BL;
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
    using DI.BL.Data.Transactions.Equity;
    using BRADEREX.Cash.BL.Setup.IR;
    using Core.Tech.BL.Security;
    using Core.BL.Localization;

    /// <summary>
    /// Base filter for deals with at least one schedule line maturing after now.
    /// </summary>
    public abstract class DITrnPredefinedFilterOutstandingFlows<TTrn, TSchedule> : BasePredefinedFilter<TTrn, EntityFilterParameters>
        where TTrn : Entity<long>, ITrnWithSchedule<TSchedule>
        where TSchedule: PaymentScheduleBase
    {
        /// <summary>
        /// The bool argument is accepted but not passed to the base.
        /// </summary>
        protected DITrnPredefinedFilterOutstandingFlows(string entityPathSuffix,bool b) : base(entityPathSuffix, null, false)
        {

        }



        #region overrides

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.OutstandingFlows;

            // The cutoff is fixed when the filter is built, from UTC now formatted with the
            // current culture; only maturities strictly after it match.
            parametersFilter
                .AddFilter<TTrn, long, TSchedule, long>
                    (entity => entity.Schedule, detail => detail.MaturityDate, FilterOperator.Greater, DateTime.UtcNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur()));
        }




        #endregion
    }
}
