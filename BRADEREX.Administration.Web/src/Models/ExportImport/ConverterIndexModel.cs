/*
 * Configures the read-only grid for Converter entities. It shows a calculated reference-name
 * column and five value columns, groups rows by that reference column and sorts them by
 * LeftValue1. It also gives the client a JSON list of fields to preset when a new row is created.
 * Incoming context filters on the Ref property are widened so that entity types derived from the
 * filtered root type match as well. The config returned by GetCalcFieldsConfigFactory is cast back
 * to ConverterFileConfig when columns are filled, so the two methods must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.ExportImport;
using AutoMapper;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    public class ConverterIndexModel : BaseReadOnlyModel<Converter, long>
    {
        public ConverterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
            
        }
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<ConverterFileConfig, object>();
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            // This cast only works because GetCalcFieldsConfigFactory builds a
            // ConverterFileConfig; if either side changes alone, this line throws
            // InvalidCastException.
            var config = (ConverterFileConfig)CalcFieldsConfig;
            parametersView.AddCalcColumn(config, (m) => { return m.RefName; });
            parametersView.AddColumn<Converter, long>(entity => entity.UsedIn);
            parametersView.AddColumn<Converter, long>(entity => entity.LeftValue1);
            parametersView.AddColumn<Converter, long>(entity => entity.LeftValue2);
            parametersView.AddColumn<Converter, long>(entity => entity.RightValue);
            parametersView.AddColumn<Converter, long>(entity => entity.Delimiter);

            // Grouping uses the same reference column as the calculated column above, with that
            // column's own caption.
            var refcol = config.RefName.Column;
            parametersView.AddGrouping(refcol.GetPropertyPathInfo(), refcol.Caption);

            parametersView.AddSorting<Converter, long> (entity => entity.LeftValue1);
        }

        protected override void GetTableHtmlAttributes(Dictionary<string, object> attributesDic)
        {
            if (attributesDic == null)
            {
                throw new ArgumentNullException("attributesDic");
            }
            // The base attributes go in first. Dictionary.Add throws ArgumentException if the base
            // has already put the same key.
            base.GetTableHtmlAttributes(attributesDic);
            var attr = string.Empty;
            var paths = new List<PropertyPathInfo> {
                    new PropertyPathInfo((Expression<Func<Converter, string>>)(e => e.Ref))
                };
            // Each path becomes one JSON object followed by a comma. The doubled braces are
            // string.Format escapes for literal braces. The trailing comma is trimmed below and
            // the result is wrapped in brackets, so one path gives a one-element JSON array.
            attr = paths.Aggregate(string.Empty, (current, prop) => current + 
                    string.Format(Cult.Inv(), "{{ \"field\": \"{0}\", \"property\": \"{1}.{2}\" }},", 
                    prop.PropertyPath_AsFieldName, 
                    "Entity",
                    prop.PropertyPathFromRoot));
            attributesDic.Add("data-new-entity-initial-fields", "[" + attr.TrimEndChar(',') + "]");
        }

        protected override void SetContextFilter(IReadOnlyCollection<FilterParameter> attemptedContextFilter)
        {
            List<FilterParameter> contextFilter = new List<FilterParameter>();
            foreach (var f in attemptedContextFilter)
            {
                // Only Converter filters on Ref are rewritten; every other filter is passed
                // through unchanged. A null collection throws at the foreach.
                if (f.EnityType == typeof (Converter) && f.PropertyPath == "Ref")
                {
                    // The filter value must be a PropertyPathInfo, or this cast throws.
                    var pinfo = ((PropertyPathInfo)f.PropertyValue).GetDirectPropertyPathInfo();
                    // OrGroupNumber 1 puts the original path and all its subclass variants into
                    // one OR group, so a row matching any of them passes.
                    contextFilter.Add(new FilterParameter(f) { OrGroupNumber = 1, PropertyValue = (string)pinfo });

                    // For each entity type that derives from the path's root type and has a public
                    // property of the same name (inherited ones count for GetProperty), one more
                    // filter is added in the same OR group.
                    EntityMetaDataManager.GetEntitiesTypes().Where(t =>
                            t.IsSubclassOf(pinfo.RootEntityType) && t.GetProperty(pinfo.PropertyName) != null)
                        .ForEach(t =>
                        {
                            var newprop = new PropertyPathInfo(t, pinfo.PropertyName);
                            contextFilter.Add(new FilterParameter(f) { OrGroupNumber = 1, PropertyValue = (string)newprop });
                        });
                }
                else
                {
                    contextFilter.Add(f);
                }
            }
            // The rebuilt list replaces ContextFilter as a whole, never merges into it.
            ContextFilter = contextFilter;
        }
    }
}
