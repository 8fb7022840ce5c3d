/*
 * Sets up the read-only index view for calendars. The constructor passes the entity path suffix
 * and the context-dependent filters to the base read-only model. The predefined view has a code
 * column and a description column and is sorted by code.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.Web.Models.Calendar
{
    public class CalendarIndexModel : BaseReadOnlyModel<CalendarVM, int>
    {
        public CalendarIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        { }

        /// <summary>
        /// This override fills the default view on the parameters object it is given. Each Add call
        /// works on that object, and the value it returns is discarded.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView is null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            _ = parametersView.AddColumn<MiroLin.Tech.BL.DateAndTime.Calendar, int>(entity => entity.Code);
            _ = parametersView.AddColumn<MiroLin.Tech.BL.DateAndTime.Calendar, int>(entity => entity.Description);

            // Code is the only sort key that is set here.
            _ = parametersView.AddSorting<MiroLin.Tech.BL.DateAndTime.Calendar, int>(entity => entity.Code);
        }
    }
}
