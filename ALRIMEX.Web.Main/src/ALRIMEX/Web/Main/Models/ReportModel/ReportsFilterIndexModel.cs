/*
 * Holds two report-filter types. The first is a read-only grid model over saved filters of type
 * TFilter. It passes its constructor arguments to the base, takes its data through
 * ReportsFilterDataProcessing<TFilter> and shows Code and IsDefault by default. The second is a
 * card configurator for the single-date report filter. It puts the date, the output format and the
 * hidden filter id and id list into one property group.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    public class ReportsFilterIndexModel<TFilter> : BaseReadOnlyModel<TFilter, long>
        where TFilter: BaseEntityFilterParameters
    {
        public ReportsFilterIndexModel(string entityPathSuffix,
                                       IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(
                entityPathSuffix, contextDependentFilters
                )
        {

        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            // Resolves data access for the grid through ReportsFilterDataProcessing closed over
            // TFilter.
            return GetDataProcessing<ReportsFilterDataProcessing<TFilter>>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Predefined columns appear in this order: Code, then IsDefault. The long type
            // argument is the grid's id type.
            parametersView.AddColumn<TFilter, long>(entity => entity.Code);
            parametersView.AddColumn<TFilter, long>(entity => entity.IsDefault);
        }
    }
    /// <summary>
    /// Описание полей карточек для формирования отчета по заявке
    /// </summary>
    public abstract class ReportsFilterVmConfigurator<T> : BaseReportsFilterVmConfigurator<T, SingleDateReportsFilterModel>
        where T : MiroLin.Web.Controllers.BaseController.IxnedorBaseController
    {
        /// <summary>
        /// Расширение полей карточек в дочерних классах производим тут, а не в конструкторе дочернего карточного вьювмоделлера
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs first. Subclasses add their own fields by overriding
            // this method and calling it.
            base.InitializeCustomDisplay();

            // A single group object is shared so that all four fields below render in the same
            // section.
            var groupProperty = new PropertyGroup(() => SR.ReportFilter);

            #region [ Дата ]

            _ = ((((this.Define(e => e.ReportDate)
                .SetDisplayName(SR.ReportDate)))
                .SetGroup(groupProperty)));

            #endregion [ Дата ]


            #region [ Формат вывода ]

            _ = ((((this.Define(e => e.OutputFormat)
                .SetDisplayName(SR.ReportOutputFormat)))
                .SetGroup(groupProperty)));

            #endregion [ Формат вывода ]

            #region [hidden] Идентификатор параметров отображения
            // FilterId and Ids are hidden inputs, so the values set in GetReportsFilterEntity stay
            // in the card's form without being shown.
            _ = ((((this.Define(e => e.FilterId)
                .SetGroup(groupProperty))
                .SetHiddenInput())));

            #endregion [hidden] Идентификатор параметров отображения

            #region [hidden] Список заявок в связи
            // Ids also gets the hidden CSS class in addition to being a hidden input.
            _ = ((((((this.Define(e => e.Ids)
                .SetGroup(groupProperty))
                .SetHiddenInput())
                .SetAdditionalHtmlAttributes(new { @class = "hidden" })))));

            #endregion [hidden] Список заявок в связи
        }
    }
}
