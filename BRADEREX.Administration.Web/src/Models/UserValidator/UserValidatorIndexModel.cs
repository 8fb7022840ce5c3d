/*
 * Sets up the read-only list view of UserValidator records. A calculated-field config supplies an
 * EntityName column that the entity does not store, and FillPredefinedSettingsView lays out the
 * default columns and the sort order.
 */
using MiroLin.Tech.BL.Validation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.CalcFields;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.UserValidator
{
    public class UserValidatorIndexModel : BaseReadOnlyModel<UserValidatorVM, long>
    {
        public UserValidatorIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // FillPredefinedSettingsView casts CalcFieldsConfig to UserValidatorCalcFieldConfig,
            // so the type built here and that cast must match.
            return GetCalcFieldsConfig<UserValidatorCalcFieldConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // This is a hard cast, so it throws InvalidCastException if CalcFieldsConfig holds any
            // other config type.
            var calcConfig = (UserValidatorCalcFieldConfig)CalcFieldsConfig;
            // Columns are added as Code, Description, the calculated EntityName, Behaviour and
            // Message.
            parametersView.AddColumn<MiroLin.Tech.BL.Validation.UserValidator, long>(x => x.Code);
            parametersView.AddColumn<MiroLin.Tech.BL.Validation.UserValidator, long>(x => x.Description);
            // EntityName is read through the calc config rather than from an entity member.
            parametersView.AddCalcColumn(calcConfig, x => x.EntityName);
            parametersView.AddColumn<MiroLin.Tech.BL.Validation.UserValidator, long>(x => x.Behaviour);
            parametersView.AddColumn<MiroLin.Tech.BL.Validation.UserValidator, long>(x => x.Message);
            // Code is the only sort key added.
            parametersView.AddSorting<MiroLin.Tech.BL.Validation.UserValidator, long>(entity => entity.Code);
        }
    }
}
