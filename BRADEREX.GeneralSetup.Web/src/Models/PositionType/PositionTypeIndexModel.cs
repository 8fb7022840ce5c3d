/*
 * Configures the read-only position type list: the constructor hands its path suffix and
 * context-dependent filters to the base model, and the override fills the view settings object it
 * is given with default columns and sorting.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.PositionType
{
    /// <summary>
    /// Read-only list of position types, keyed by short.
    /// </summary>
    public class PositionTypeIndexModel : BaseReadOnlyModel<BL.PositionType, short>
    {
        #region  Constructors and Destructors

        /// <summary>
        /// Both arguments go to the base unchanged, and the constructor keeps no state of its own.
        /// </summary>
        public PositionTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows Code and Description columns, sorted by Code ascending by default.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object fails with ArgumentNullException before any column or sorting
            // is added, so nothing is left half-filled.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<BL.PositionType, short>(entity => entity.Code);
            parametersView.AddColumn<BL.PositionType, short>(entity => entity.Description);
            parametersView.AddSorting<BL.PositionType, short>(entity => entity.Code, OrderDirection.Asc);
        }

        #endregion
    }
}
