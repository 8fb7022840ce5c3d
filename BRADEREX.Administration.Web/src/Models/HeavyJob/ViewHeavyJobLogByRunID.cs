/*
 * Defines two predefined views over HeavyJobLog, told apart by ViewApplicability Id 1 and 2, each
 * giving a localization Code and filling EntityViewParameters in FillView. The first shows event
 * time, state and message, sorted by event time and grouped by RunID. The second declares
 * HeavyJobLogCalcFieldConfig as its calc-fields config type, casts the config it receives to add a
 * computed completion-time column, switches paging off in favour of endless scrolling, and shows
 * event time and message sorted by event time.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    /// <summary>
    /// Подготовка настроек представления "По RunID".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewHeavyJobLogByRunID : BasePredefinedView<HeavyJobLog, EntityViewParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public ViewHeavyJobLogByRunID(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Код для локализации
        /// </summary>
        protected override string Code => SR.ByRunID;

        #endregion

        #region methods

        /// <summary>
        /// Настройка столбцов
        /// </summary>
        /// <param name="parametersView">Параметры представления</param>
        /// <param name="calcFieldsConfig">Конфигурация расчётных полей</param>
        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object is rejected before anything is added.
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            #region Ввод полей предопределенного представления. Не удалять.

            parametersView.AddColumn<HeavyJobLog, long>(entity => entity.EventDateTime);

            parametersView.AddColumn<HeavyJobLog, long>(entity => entity.State);

            parametersView.AddColumn<HeavyJobLog, long>(entity => entity.Msg);

            parametersView.AddSorting<HeavyJobLog, long>(entity => entity.EventDateTime);

            // With hideGroupingColumn true, RunID is not also listed as a column;
            // HeavyJobLogIndexModel passes false for its handler-name grouping instead.
            parametersView.AddGrouping<HeavyJobLog, long>(entity => entity.RunID, hideGroupingColumn: true);


            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Подготовка настроек представления "В попапе".
    /// </summary>
    [ViewApplicability(Id = "2")]
    public class ViewHeavyJobLogByRunIDPopup : BasePredefinedView<HeavyJobLog, EntityViewParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public ViewHeavyJobLogByRunIDPopup(string entityPathSuffix) : base(entityPathSuffix)
        {

        }
        #endregion

        #region properties

        /// <summary>
        /// Код для локализации
        /// </summary>
        protected override string Code => SR.Simplified;

        /// <summary>
        /// This type and the as-cast in FillView must name the same class; otherwise the cast below
        /// yields null.
        /// </summary>
        protected override System.Type CalcFieldsConfigType => typeof(HeavyJobLogCalcFieldConfig);

        #endregion

        #region methods

        /// <summary>
        /// Настройка столбцов
        /// </summary>
        /// <param name="parametersView">Параметры представления</param>
        /// <param name="calcFieldsConfig">Конфигурация расчётных полей</param>
        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // Null check comes before the cast and the paging flags are set.
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));

            // The as-cast gives null instead of throwing when calcFieldsConfig is of another type
            // or is null.
            var heavyJobLogCalcFieldConfig = calcFieldsConfig as HeavyJobLogCalcFieldConfig;
            // ForeverScroll is set together with PagingDisabled, so rows come by scrolling rather
            // than page by page.
            parametersView.ForeverScroll = true;
            parametersView.PagingDisabled = true;
            // The calculated column is added before the regular columns below.
            parametersView.AddCalcColumn(heavyJobLogCalcFieldConfig, t => t.JobCompleteTime);
            
            #region Ввод полей предопределенного представления. Не удалять.
            parametersView.AddColumn<HeavyJobLog, long>(entity => entity.EventDateTime);
            parametersView.AddColumn<HeavyJobLog, long>(entity => entity.Msg);

            parametersView.AddSorting<HeavyJobLog, long>(entity => entity.EventDateTime);

            #endregion
        }

        #endregion
    }
}
