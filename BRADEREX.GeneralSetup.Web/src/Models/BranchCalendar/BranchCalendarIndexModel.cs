/*
 * Sets up the default list view for branch calendar records. The inherited read-only model calls
 * the override below to register which columns appear and how rows are first ordered. Both
 * constructor arguments go to the base class unchanged.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BranchCalendar
{
    public class BranchCalendarIndexModel : BaseReadOnlyModel<BL.BranchCalendar, long>
    {
        public BranchCalendarIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// A null parameters object throws before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.Code);
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.Description);
            // From here on, each column follows a reference to a related record and shows that
            // record's code or description, not the reference itself.
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.BranchCountry.Description);
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.Bank.Code);
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.BankCountry.Description);
            parametersView.AddColumn<BL.BranchCalendar, long>(entity => entity.Calendar.Code);

            // Rows start in ascending code order.
            parametersView.AddSorting<BL.BranchCalendar, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }
}
