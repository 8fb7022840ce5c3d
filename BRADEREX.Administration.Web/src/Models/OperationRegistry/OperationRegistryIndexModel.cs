/*
 * The list model for operation registry records, plus one extra predefined view. The aliases
 * inside the namespace bind OperationRegistry and HeavyJob to the MiroLin types. Without them,
 * OperationRegistry inside this namespace would resolve to the namespace itself and not the
 * entity. OperationRegistryIndexModel builds the default grid.
 * ViewOperationRegistryDetailCashResults, with view applicability id "1", builds a view coded by
 * SR.DetailCashResults that has the same columns except the job id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Administration.Web.Models.OperationRegistry;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.OperationRegistry
{
    using HeavyJob = global::MiroLin.Tech.BL.BatchTasks.HeavyJob;
    using OperationRegistry = MiroLin.Tech.BL.RecEngine.OperationRegistry;

    public class OperationRegistryIndexModel : BaseReadOnlyModel<OperationRegistryVm, long>
    {
        public OperationRegistryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Определение предопределенного представления сущности.
        /// </summary>
        /// <param name="parametersView">Параметры представления.</param>
        /// <exception cref="ArgumentNullException">Если параметры представления равны null.</exception>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The check runs before any column is added, so a null input fails with
            // ArgumentNullException and not inside AddColumn.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The default grid shows the identifier, run date, start and end times, activity and
            // the related job's id.
            parametersView.AddColumn<OperationRegistry, long>(e => e.Id);
            parametersView.AddColumn<OperationRegistry, long>(e => e.RunDate);
            parametersView.AddColumn<OperationRegistry, long>(e => e.StartDateTime);
            parametersView.AddColumn<OperationRegistry, long>(e => e.EndDateTime);
            parametersView.AddColumn<OperationRegistry, long>(e => e.Activity);
            // Job.Id is read through the Job navigation property, so the column shows the job's
            // own identifier.
            parametersView.AddColumn<OperationRegistry, long>(e => e.Job.Id);
            // The OperationStatistics collection is attached as a detail of each registry row.
            parametersView.AddDetail<OperationRegistry, long>(e => e.OperationStatistics);
        }
    }

    [ViewApplicability(Id = "1")]
    public class ViewOperationRegistryDetailCashResults : BasePredefinedView<OperationRegistry, EntityViewParameters>
    {
        public ViewOperationRegistryDetailCashResults(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// The view's code is taken from the DetailCashResults resource string.
        /// </summary>
        protected override string Code
        {
            get { return SR.DetailCashResults; }
        }

        /// <summary>
        /// Определение предопределенного представления сущности.
        /// </summary>
        /// <param name="parametersView">Параметры представления.</param>
        /// <exception cref="ArgumentNullException">Если параметры представления равны null.</exception>
        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // This has the same columns as the default grid without Job.Id, and it keeps the
            // OperationStatistics detail.
            parametersView.AddColumn<OperationRegistry, long>(e => e.Id);
            parametersView.AddColumn<OperationRegistry, long>(e => e.RunDate);
            parametersView.AddColumn<OperationRegistry, long>(e => e.StartDateTime);
            parametersView.AddColumn<OperationRegistry, long>(e => e.EndDateTime);
            parametersView.AddColumn<OperationRegistry, long>(e => e.Activity);
            parametersView.AddDetail<OperationRegistry, long>(e => e.OperationStatistics);
        }
    }
}
