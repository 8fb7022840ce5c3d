/*
 * Configures the read-only ticket index grids. BaseXEyeTicketIndexModel holds the shared part: it
 * picks XEyeTicketCalcFieldsConfig for calculated fields and defines the columns and the
 * newest-first sort that both subclasses inherit. XEyeTicketIndexModel adds nothing, so it lists
 * tickets under the base settings alone. XEyeTicketMyActiveIndexModel keeps the base filters and
 * appends three more, which select in-progress tickets that have a step action still set to None
 * for the current user.
 */
using BRADEREX.Administration.Web.ViewModels.XEyeProcess;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
    public class XEyeTicketMyActiveIndexModel : BaseXEyeTicketIndexModel
    {
        public XEyeTicketMyActiveIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            // The base runs first, so its filters stay in place and the three below are appended
            // to the same parameters.
            base.FillPredefinedSettingsFilter(parameters, viewParameters);
            // The property path runs through Steps, UsersActions and User to the user Id. That Id
            // is compared with the %CURRENT_USER% token, typed as int.
            parameters.AddFilter(new PropertyPathInfo(typeof(XEyeTicket), $"Steps.UsersActions.User.Id"), FilterOperator.Equal, "%CURRENT_USER%", typeof(int));
            // Keeps user actions whose Action is still StepUserAction.None; the value is passed in
            // enum string form together with its enum type.
            parameters.AddFilter(new PropertyPathInfo(typeof(XEyeTicket), $"Steps.UsersActions.Action"), FilterOperator.Equal, StepUserAction.None.ToStringEnumVal(), typeof(StepUserAction));
            // Only tickets whose Status is InProgress pass this filter.
            parameters.AddFilter<XEyeTicket, long>(e => e.Status, FilterOperator.Equal, XEyeTicketStatus.InProgress.ToStringEnumVal());
        }
    }


    public class XEyeTicketIndexModel : BaseXEyeTicketIndexModel
    {
        public XEyeTicketIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    public abstract class BaseXEyeTicketIndexModel : BaseReadOnlyModel<XEyeTicketVM, long>
    {
        protected BaseXEyeTicketIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }


        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // This type argument fixes the config type, and the as-cast in
            // FillPredefinedSettingsView expects exactly XEyeTicketCalcFieldsConfig.
            return GetCalcFieldsConfig<XEyeTicketCalcFieldsConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<XEyeTicket, long>(entity => entity.Status, null, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeTicket, long>(entity => entity.Definition.Code, null, AggregateFunction.None, false, false, false);

            // Counts the steps of the ticket's process definition, that is, the total number of
            // steps in the workflow.
            parametersView.AddColumnDetailAggregate<XEyeTicket, long, XEyeProcessOneStep, long>(
                entity => entity.Definition.Steps,
                detail => detail.Id,
                SR.XEyeStepsInWorkflow,
                AggregateFunction.Count);

            // Unlike the column above, this counts the ticket's own XEyeTicketStep records, not
            // the definition's steps.
            parametersView.AddColumnDetailAggregate<XEyeTicket, long, XEyeTicketStep, long>(entity => entity.Steps, detail => detail.Id, SR.XEyeCurrentActiveStep, AggregateFunction.Count);
            
            parametersView.AddColumn<XEyeTicket, long>(entity => entity.CreatedBy.Code, null, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeTicket, long>(entity => entity.CreationDateTime, null, AggregateFunction.None, false, false, false);

            // The as-cast yields null if CalcFieldsConfig is any other type, so this column
            // depends on the choice made in GetCalcFieldsConfigFactory.
            parametersView.AddCalcColumn<XEyeTicketCalcFieldsConfig>(CalcFieldsConfig as XEyeTicketCalcFieldsConfig, b => b.EntityName);

            parametersView.AddColumn<XEyeTicket, long>(entity => entity.Right.Code, SR.XEyeTicketsGridRightCode, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeTicket, long>(entity => entity.EntityId, null, AggregateFunction.None, false, false, false);
            parametersView.AddColumn<XEyeTicket, long>(entity => entity.EntityVersion);

            // Descending CreationDateTime puts the newest tickets first.
            parametersView.AddSorting<XEyeTicket, long>(entity => entity.CreationDateTime, OrderDirection.Desc);
        }
    }
}
