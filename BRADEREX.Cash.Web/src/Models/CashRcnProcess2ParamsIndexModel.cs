/*
 * Configures a read-only grid over CashRcnProcess2Params records that shows each record's process
 * code and order. The base model calls one override for the main grid view and another for the
 * property grid. Both add the same two columns, but only the property grid adds a sort.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnProcess2ParamsIndexModel : BaseReadOnlyModel<CashRcnProcess2Params, long>
    {
        public CashRcnProcess2ParamsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashRcnProcess2Params, long>(entity => entity.Process.Code);
            parametersView.AddColumn<CashRcnProcess2Params, long>(entity => entity.Order);
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // These repeat the two columns of the main view, so any change to the columns there
            // has to be made in both places to keep the two grids alike.
            parametersView.AddColumn<CashRcnProcess2Params, long>(entity => entity.Process.Code);
            parametersView.AddColumn<CashRcnProcess2Params, long>(entity => entity.Order);

            // Rows are sorted ascending by Order, so a process with Order 1 is listed before one
            // with Order 2; the main view adds no sorting.
            parametersView.AddSorting<CashRcnProcess2Params, long>(entity => entity.Order, OrderDirection.Asc);
        }
    }
}
