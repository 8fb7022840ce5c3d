/*
 * Configures the card for OperationRegistryVm: the order, captions and grouping of its fields, and
 * the actions it offers. InitializeCustomDisplay puts the task name first, then the dates,
 * executor, activity and statistics, all in one PropertyGroup. It shows three statistics fields as
 * table columns and skips Job. InitializeActions starts from the base actions and removes those
 * whose Url is Edit or Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Administration.Web.Models.OperationRegistry;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.OperationRegistry
{
    public class OperationRegistryViewModelConfigurator : ViewModelConfigurator<OperationRegistryVm, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // currentOrder starts at 0 and is pre-incremented for each later field. TaskName gets
            // 0, RunDate 1, and so on up to OperationStatistics at 6, with the table columns at 7,
            // 8 and 9.
            var currentOrder = 0;
            // A single group instance is given to all seven card fields below.
            var propertyGroup = new PropertyGroup();

            // TaskName is filled by OperationRegistryProfile from the job's handler name. Its
            // caption comes from the JobName resource, not from the property.
            Define(x => x.Entity.TaskName)
                .SetPropertyOrder(currentOrder)
                .SetDisplayName(MiroLin.Tech.BL.SR.JobName)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.RunDate)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.StartDateTime)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.EndDateTime)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.ExecutedBy)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.Activity)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            Define(x => x.Entity.OperationStatistics)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(propertyGroup);
            // These are table columns inside the OperationStatistics field, each with a resource
            // caption and the next order number.
            DefineTableField<OperationStatistics, string>(x => x.Entity.OperationStatistics, x => x.EntityCode)
                .SetTableField(MiroLin.Tech.BL.SR.EntityCode, ++currentOrder);
            DefineTableField<OperationStatistics, string>(x => x.Entity.OperationStatistics, x => x.OperationCode)
                .SetTableField(MiroLin.Tech.BL.SR.OperationCode, ++currentOrder);
            DefineTableField<OperationStatistics, string>(x => x.Entity.OperationStatistics, x => x.Result)
                .SetTableField(MiroLin.Tech.BL.SR.Result, ++currentOrder);
            // Job itself is skipped; the card shows it only through TaskName.
            Define(x => x.Entity.Job)
                .SetToSkip();
        }

        /// <summary>
        /// Определение доступных действий над карточкой сущности.
        /// </summary>
        /// <param name="model">Доступные действия.</param>
        /// <param name="customAvailability">Дополнительные доступности.</param>
        /// <exception cref="ArgumentNullException">Если модель равна null.</exception>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // The base actions must be built first, because the lookups below can only remove what
            // the base added.
            base.InitializeActions(model, customAvailability);
            // Only the first action with Url "Edit" is removed. If there is none, the list is left
            // unchanged.
            var toRemove = model.UserActionsList.FirstOrDefault(a => a.Url == "Edit");
            if (toRemove != null)
            {
                model.UserActionsList.Remove(toRemove);
            }

            // The same variable is reused for Clone, which is looked up and removed the same way,
            // once at most.
            toRemove = model.UserActionsList.FirstOrDefault(a => a.Url == "Clone");
            if (toRemove != null)
            {
                model.UserActionsList.Remove(toRemove);
            }
        }
    }
}
