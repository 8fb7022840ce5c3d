/*
 * Sets up the admin list of UDF dictionary entries, keyed by long. The full view shows each entry
 * with its type's code, caption and data type, groups rows by type code and sorts by type code,
 * then value. The lookup view leads with the entry's own fields and sorts by value alone. The
 * quick filter narrows by type code and data type. Each fill method throws ArgumentNullException
 * on a null parameter object before adding anything.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.UDF;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.UDFDictionary
{
    public class UDFDictionaryIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.UDF.UDFDictionary, long>
    {
        public UDFDictionaryIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.Code);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.Caption);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.DType);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Value);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Description);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Notes);

            // Grouping on the type code puts each type's entries in one group; the first sort
            // keeps the groups in code order, and the sort by Value orders the entries within a
            // group.
            parametersView.AddGrouping<MiroLin.Tech.BL.UDF.UDFDictionary, long>(entity => entity.UdfTp.Code);

            parametersView.AddSorting((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.Code);
            parametersView.AddSorting((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Value);
        }

        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException("parametersView");

            // Value, Description and Notes come before the type code here, so in the lookup the
            // entry itself leads and its type trails.
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Value);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Description);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Notes);
            parametersView.AddColumn((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.Code);

            parametersView.AddSorting((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.Value);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            // Neither filter passes a FilterOperator, so both use the default operator rather than
            // a substring match.
            parametersFilter.AddFilter((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.Code);
            parametersFilter.AddFilter((MiroLin.Tech.BL.UDF.UDFDictionary entity) => entity.UdfTp.DType);
        }
    }
}
