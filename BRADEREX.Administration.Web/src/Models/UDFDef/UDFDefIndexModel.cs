/*
 * Sets up the admin list of UDF definitions: the default columns, the sort order and the quick
 * filter. GetCalcFieldsConfigFactory names UDFDefCalcFieldsConfig as the source of computed
 * fields. FillPredefinedSettingsView casts CalcFieldsConfig back to that type to place the
 * entity-name and default-value columns among the stored ones. Both fill methods throw
 * ArgumentNullException on a null parameter object before adding anything.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.UDF;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.UDFDef
{
    using UDFDef = MiroLin.Tech.BL.UDF.UDFDef;

    public class UDFDefIndexModel : BaseReadOnlyModel<UDFDefVM, int>
    {
        public UDFDefIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Requests UDFDefCalcFieldsConfig, the type FillPredefinedSettingsView casts
            // CalcFieldsConfig to; an as-cast to any other type yields null.
            return GetCalcFieldsConfig<UDFDefCalcFieldsConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            UDFDefCalcFieldsConfig calcConfig = this.CalcFieldsConfig as UDFDefCalcFieldsConfig;

            // Columns appear in the order added: the computed entity name, then order, type code,
            // caption, data type and the required flag, then the computed default value, then
            // value mode and recalculation type.
            parametersView.AddCalcColumn(calcConfig, (UDFDefCalcFieldsConfig t) => t.EntityName);
            parametersView.AddColumn((UDFDef entity) => entity.Order);
            parametersView.AddColumn((UDFDef entity) => entity.UDFTp.Code);
            parametersView.AddColumn((UDFDef entity) => entity.UDFTp.Caption);
            parametersView.AddColumn((UDFDef entity) => entity.UDFTp.DType);
            parametersView.AddColumn((UDFDef entity) => entity.IsRequired);
            parametersView.AddCalcColumn(calcConfig, (UDFDefCalcFieldsConfig t) => t.DefaultValue);
            parametersView.AddColumn((UDFDef entity) => entity.ValueMode);
            parametersView.AddColumn((UDFDef entity) => entity.RecalculationType);

            // Sorting by Entity first and Order second keeps each entity's definitions together,
            // listed by their Order value.
            parametersView.AddSorting((UDFDef entity) => entity.Entity);
            parametersView.AddSorting((UDFDef entity) => entity.Order);
        }


        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter((UDFDef entity) => entity.Entity);
            // Only the caption matches by substring; entity and data type pass no FilterOperator
            // and use the default one.
            parametersFilter.AddFilter((UDFDef entity) => entity.UDFTp.Caption, FilterOperator.Contains);
            parametersFilter.AddFilter((UDFDef entity) => entity.UDFTp.DType);
        }
    }
}
