/*
 * Sets up the admin list of UDF types. The full view shows code, caption, data type, length,
 * decimals, a computed entity name, the zero and negative flags and notes, sorted by code. The
 * computed column comes from UDFTypeCalcConfig, which GetCalcFieldsConfigFactory names and
 * FillPredefinedSettingsView casts CalcFieldsConfig back to. The lookup view adds ByDictionary,
 * the flag the dictionary entry card filters its type lookup on. Quick filters match code and data
 * type with the default operator and caption by substring.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.UDF;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.UDFType
{
    using UDFType = MiroLin.Tech.BL.UDF.UDFType;

    public class UDFTypeIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.UDF.UDFType, long>
    {
        public UDFTypeIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Must name the same type FillPredefinedSettingsView casts CalcFieldsConfig to; an
            // as-cast to any other type yields null.
            return GetCalcFieldsConfig<UDFTypeCalcConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            UDFTypeCalcConfig calcConfig = this.CalcFieldsConfig as UDFTypeCalcConfig;
            parametersView.AddColumn((UDFType entity) => entity.Code);
            parametersView.AddColumn((UDFType entity) => entity.Caption);
            parametersView.AddColumn((UDFType entity) => entity.DType);
            parametersView.AddColumn((UDFType entity) => entity.Length);
            parametersView.AddColumn((UDFType entity) => entity.Decimals);
            // The lambda's parameter type is inferred from calcConfig, so c is a
            // UDFTypeCalcConfig; the computed column sits between Decimals and ZeroAllowed.
            parametersView.AddCalcColumn(calcConfig, (c) => c.EntityName);
            parametersView.AddColumn((UDFType entity) => entity.ZeroAllowed);
            parametersView.AddColumn((UDFType entity) => entity.NegativeAllowed);
            parametersView.AddColumn((UDFType entity) => entity.Notes);

            parametersView.AddSorting((UDFType entity) => entity.Code);
        }

        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.AddColumn((UDFType entity) => entity.Code);
            parametersView.AddColumn((UDFType entity) => entity.Caption);
            parametersView.AddColumn((UDFType entity) => entity.DType);
            parametersView.AddColumn((UDFType entity) => entity.Length);
            parametersView.AddColumn((UDFType entity) => entity.Decimals);
            // ByDictionary appears only in the lookup view, not in the full list.
            parametersView.AddColumn((UDFType entity) => entity.ByDictionary);

            parametersView.AddSorting((UDFType entity) => entity.Code);
        }


        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter((UDFType entity) => entity.Code);
            parametersFilter.AddFilter((UDFType entity) => entity.Caption, FilterOperator.Contains);
            parametersFilter.AddFilter((UDFType entity) => entity.DType);
        }
    }
}
