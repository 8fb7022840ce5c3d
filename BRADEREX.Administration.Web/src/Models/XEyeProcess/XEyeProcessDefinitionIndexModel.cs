/*
 * Builds the read-only index grid for process definitions. The view setup adds three plain columns
 * (Code, Description, Notes) and one column that counts each definition's steps by Id, then sorts
 * the rows by Code.
 */
using BRADEREX.Administration.Web.ViewModels.XEyeProcess;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.XEye;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
    public class XEyeProcessDefinitionIndexModel : BaseReadOnlyModel<XEyeProcessDefinitionVM, long>
    {
        public XEyeProcessDefinitionIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The guard runs before any column is added, so a null argument raises
            // ArgumentNullException and no columns are half configured.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<XEyeProcessDefinition, long>(entity => entity.Code, null, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeProcessDefinition, long>(entity => entity.Description, null, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeProcessDefinition, long>(entity => entity.Notes, null, AggregateFunction.None, false, false, false);

            // This is a detail aggregate over the Steps collection: each definition row shows how
            // many XEyeProcessOneStep items it has, counted by Id, under the XEyeStepsInWorkflow
            // caption.
            parametersView.AddColumnDetailAggregate<XEyeProcessDefinition, long, XEyeProcessOneStep, long>(
                entity => entity.Steps,
                detail => detail.Id,
                SR.XEyeStepsInWorkflow,
                AggregateFunction.Count);

            // Code is the only sort key, and no direction is given.
            parametersView.AddSorting<XEyeProcessDefinition, long>(entity => entity.Code);
        }
    }
}
