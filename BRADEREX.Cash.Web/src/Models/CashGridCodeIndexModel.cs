/*
 * Sets up the read-only index model for CashGridCode entities, whose identifier is a string. It
 * rejects a null parameter set, adds two default grid columns, the Id and the Description, and
 * passes the constructor arguments unchanged to the base model.
 */
namespace BRADEREX.Cash.Web.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class CashGridCodeIndexModel : BaseReadOnlyModel<CashGridCode, String>
    {
        public CashGridCodeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // default grid settings
            parametersView.AddColumn<CashGridCode, string>(entity => entity.Id);
            parametersView.AddColumn<CashGridCode, string>(entity => entity.Description);
        }
    }
}
