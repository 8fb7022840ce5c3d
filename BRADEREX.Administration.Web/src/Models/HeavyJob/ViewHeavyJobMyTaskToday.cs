/*
 * Predefined view over HeavyJob, ViewApplicability Id 1, with the localization Code MyTaskToday.
 * It declares HeavyJobFieldConfig as its calc-fields config type, and FillView casts the config it
 * receives to that type to add a calculated JobName column, followed by state, last run time and
 * last run state.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    /// <summary>
    /// Подготовка настроек представления "Мои сегодня".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewHeavyJobMyTaskToday : BasePredefinedView<MiroLin.Tech.BL.BatchTasks.HeavyJob, EntityViewParameters>
    {
        #region constructor

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        public ViewHeavyJobMyTaskToday(string entityPathSuffix) : base(entityPathSuffix)
        {

        }
        #endregion

        #region properties

        /// <summary>
        /// Код для локализации
        /// </summary>
        protected override string Code => SR.MyTaskToday;

        /// <summary>
        /// Must name the same class as the as-cast in FillView; for any other type that cast yields
        /// null.
        /// </summary>
        protected override System.Type CalcFieldsConfigType => typeof(HeavyJobFieldConfig);

        #endregion

        #region methods

        /// <summary>
        /// Настройка столбцов
        /// </summary>
        /// <param name="parametersView">Параметры представления</param>
        /// <param name="calcFieldsConfig">Конфигурация расчётных полей</param>
        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));

           // The as-cast gives null rather than throwing if the config is not a
           // HeavyJobFieldConfig; the calc column is added before the regular columns.
           parametersView.AddCalcColumn(calcFieldsConfig as HeavyJobFieldConfig, t => t.JobName);

            #region Ввод полей предопределенного представления. Не удалять.

            parametersView.AddColumn<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(entity => entity.State);

            parametersView.AddColumn<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(entity => entity.LastRunDateTime);

            parametersView.AddColumn<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>(entity => entity.LastRunState);

            #endregion
        }

        #endregion
    }
}
