using System.Collections.Generic;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Controllers
{
    /// <summary>
    /// Базовый интерфейс для моделей-фильтров отчетов
    /// </summary>
    public interface IReportFilterModel<out TFilterEntity>
    {
        /// <summary>
        /// Данные фильра 
        /// </summary>
        TFilterEntity FilterEntity { get; }

        /// <summary>
        /// Перечень параметров на форме конфигурации 
        /// </summary>
        IEnumerable<TaskConfigurationItem> Filters { get; }

        /// <summary>
        /// Возможные доступные действия пользователя
        /// </summary>
        UserActionsModel UserActionsModel { get; }
    }
}
