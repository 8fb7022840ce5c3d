/*
 * Defines three predefined filters over HeavyJob, told apart by their FilterApplicability Id, each
 * overriding FillFilter to set a localized Code and add conditions to the parameters object it is
 * given. The scheduled and non-scheduled filters add the same NotNull condition on CronSchedule;
 * the second sets IsNot on it, so the two differ only in that flag. The third adds conditions on
 * User.Id and LastRunDateTime and also sets a specified default view with layout 1.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.BL.SlidingDate;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    /// <summary>
    /// Подготовка параметров предопределенного фильтра "По расписанию".
    /// </summary>
    [FilterApplicability(Id = "1")]
    public class FilterHeavyJobScheduled : BasePredefinedFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, EntityFilterParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public FilterHeavyJobScheduled(string entityPathSuffix) : base(entityPathSuffix, null, false)
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// Sets the Code first, then adds a single condition; the value argument is passed
        /// alongside the NotNull operator.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            // A null parameters object is rejected before any field is written.
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.Scheduled;

            #region Ввод полей предопределенного фильтра. Не удалять.

            parametersFilter.AddFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(e => e.CronSchedule, filterOperator: MiroLin.BL.FilterOperator.NotNull, value: "");

            #endregion
        }

        #endregion
    }


    /// <summary>
    /// Подготовка параметров предопределенного фильтра "Без расписания, одиночные".
    /// </summary>
    [FilterApplicability(Id = "2")]
    public class FilterHeavyJobNonScheduled : BasePredefinedFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, EntityFilterParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public FilterHeavyJobNonScheduled(string entityPathSuffix) : base(entityPathSuffix, null, false)
        {

        }
        #endregion

        #region methods

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.NonScheduled;

            #region Ввод полей предопределенного фильтра. Не удалять.

            // Same call as in FilterHeavyJobScheduled, with IsNot set on the condition this call
            // returns; if the scheduled condition changes, change this one in step so the two
            // filters stay opposites.
            parametersFilter.AddFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(e => e.CronSchedule, filterOperator: MiroLin.BL.FilterOperator.NotNull, value: "").IsNot = true;

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Подготовка параметров предопределенного фильтра "Мои задачи сегодня".
    /// </summary>
    [FilterApplicability(Id = "3")]
    public class FilterHeavyJobMyToday : BasePredefinedFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, EntityFilterParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public FilterHeavyJobMyToday(string entityPathSuffix) : base(entityPathSuffix, null, false)
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// Unlike the other two filters, this one also fixes the default view and layout before
        /// adding its two conditions.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.MyToday;

            #region Ввод полей предопределенного фильтра. Не удалять.

            // Specified makes LayoutId the chosen default rather than leaving the view to a
            // default choice.
            parametersFilter.DefaultView = DefaultViewType.Specified;
            parametersFilter.LayoutId = 1;

            // Compares User.Id with the literal string "-1" using Equal.
            parametersFilter.AddFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(e => e.User.Id, filterOperator: MiroLin.BL.FilterOperator.Equal, value: "-1");
            // The date is passed as the formula text of a sliding current date rather than as a
            // literal date value.
            parametersFilter.AddFilter<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(e => e.LastRunDateTime, filterOperator: MiroLin.BL.FilterOperator.Equal, value: SlidingDateCalculator.CurrentDate().ToFormula());

            #endregion
        }

        #endregion
    }
}
