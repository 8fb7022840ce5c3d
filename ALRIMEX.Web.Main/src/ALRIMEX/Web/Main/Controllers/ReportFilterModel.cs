/*
 * Read-only view model for the report filter page. It bundles the filter being shown, the
 * selectable filter configurations and the toolbar actions, all set once in the constructor;
 * ReportFilterView builds it for the ReportFilter view.
 */
using System.Collections.Generic;

using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Controllers
{
    /// <summary>
    /// Модель для отображения страницы фильтра отчета.
    /// </summary>
    /// <typeparam name="TFilterEntity">Тип модели фильтра</typeparam>
    public class ReportFilterModel<TFilterEntity> : IReportFilterModel<TFilterEntity>
    {
        public TFilterEntity FilterEntity { get; }

        public IEnumerable<TaskConfigurationItem> Filters { get; }

        public MiroLin.Web.Models.UserActionsModel UserActionsModel { get; }

        public ReportFilterModel(TFilterEntity filterEntity, IEnumerable<TaskConfigurationItem> filters, MiroLin.Web.Models.UserActionsModel userActionsModel)
        {
            FilterEntity = filterEntity;
            Filters = filters;
            UserActionsModel = userActionsModel;
        }
    }
}
