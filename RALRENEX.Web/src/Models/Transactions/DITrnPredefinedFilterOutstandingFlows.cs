/*
 * Abstract predefined filter for transactions that own a payment schedule. It labels itself with
 * the OutstandingFlows code and keeps transactions that have schedule rows maturing later than the
 * moment the filter is filled. Subclasses fix the transaction and schedule types and supply the
 * entity path suffix.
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

    public abstract class DITrnPredefinedFilterOutstandingFlows<TTrn, TSchedule> : BasePredefinedFilter<TTrn, EntityFilterParameters>
        where TTrn : Entity<long>, ITrnWithSchedule<TSchedule>
        where TSchedule: PaymentScheduleBase
    {
        /// <summary>
        /// The base receives the path suffix with null and false as its other arguments.
        /// </summary>
        protected DITrnPredefinedFilterOutstandingFlows(string entityPathSuffix,bool b) : base(entityPathSuffix, null, false)
        {

        }



        #region overrides

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // The code is a localized resource string, which identifies this filter among the
            // predefined ones.
            parametersFilter.Code = RALRENEX.Web.SR.OutstandingFlows;

            // The comparison value is a literal date string taken from DateTime.UtcNow when
            // FillFilter runs. It is formatted with CSharpDateFormat under the current culture, so
            // the cut-off is fixed at fill time rather than worked out again each time, unlike the
            // formula used by the Today filter. GreaterThan excludes rows that mature exactly at
            // that value.
            parametersFilter
                .AddFilter<TTrn, long, TSchedule, long>
                    (entity => entity.Schedule, detail => detail.MaturityDate, FilterOperator.GreaterThan, DateTime.UtcNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur()));
        }




        #endregion
    }
}
