/*
 * Provides the read-only index listing for entity templates, generic over the template type, its
 * view model and its calc-field config. The calc-field config is created from TConfig. The
 * predefined view shows code, description, a calculated public column and the default flag, sorted
 * by code. The predefined filter keeps only templates with no owning user or owned by the current
 * user, through two ORed conditions on TemplateUser.Code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class TemplateIndexModelBase<TTemplate, TTemplateVM, TConfig> : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<TTemplateVM, int>
        where TTemplate : TemplateBase, IEntityTemplate where TTemplateVM : TemplateBase, IEntityTemplate
        where TConfig : TemplateCalcFieldConfigBase<TTemplate>, ICalcFieldsConfig<TTemplateVM, int, object>, new()
    {
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<TConfig, object>();
        }

        public TemplateIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // The as cast yields null if CalcFieldsConfig is not a TemplateCalcFieldConfigBase of
            // TTemplate. IsPublic is added from this calc config rather than as a plain property
            // path.
            var calcFilterConfig = CalcFieldsConfig as TemplateCalcFieldConfigBase<TTemplate>;
            parametersView.AddColumn(PropertyPathInfo.New<TTemplate>(t => t.Code));
            parametersView.AddColumn(PropertyPathInfo.New<TTemplate>(t => t.Description));
            parametersView.AddCalcColumn(calcFilterConfig, x => x.IsPublic);
            parametersView.AddColumn(PropertyPathInfo.New<TTemplate>(t => t.IsDefault));

            // Initial sorting for index view
            parametersView.AddSorting<TTemplate>(t => t.Code);
        }


        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));
            var username = IocContainer.Get<IUserSession>().CurrentUser.Entity.Code;
            // Both filters set IsInOrGroup, so a row passes if either holds. For example, a
            // template with no user passes, and so does one whose user code equals the current
            // user's code.
            parameters.AddFilter(new PropertyPathInfo(typeof(TTemplate), "TemplateUser.Code"), FilterOperator.Null, null,
                typeof(string)).IsInOrGroup = true;

            parameters.AddFilter(new PropertyPathInfo(typeof(TTemplate), "TemplateUser.Code"), FilterOperator.Equal, username,
                typeof(string)).IsInOrGroup = true;
        }
    }
}
