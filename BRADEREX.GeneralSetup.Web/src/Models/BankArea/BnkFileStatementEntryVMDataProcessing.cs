/*
 * Post-processes each page of statement entry rows after the base query has fetched, paged and
 * counted them. Every public field whose name contains "_Description" or "_PropertyName" is
 * localized, HTML-encoded and written back into the same object.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    public class BnkFileStatementEntryVMDataProcessing : DataProcessing<BnkFileStatementEntryVM, long>
    {
        public override (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            if (viewParams == null) throw new ArgumentNullException(nameof(viewParams));
            if (filterParams == null) throw new ArgumentNullException(nameof(filterParams));
            var objectsDetails = base.GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum, additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
            // An empty page returns early, because the field list is read from the first object.
            if (objectsDetails.DataObjects.Count == 0) return objectsDetails;
            // Fields, not properties, are reflected once from the first row's runtime type and
            // then reused for every row in the page.
            var properties = objectsDetails.DataObjects[0].GetType().GetFields().Where(prop => prop.Name.Contains("_Description") || prop.Name.Contains("_PropertyName")).ToList();
            if (properties.Count == 0) return objectsDetails;
            foreach (var @object in objectsDetails.DataObjects)
            {
                foreach (var info in properties)
                {
                    // A null field becomes an empty string before it is localized, and the text is
                    // encoded after localizing. For example, "A<B" returned unchanged by
                    // TryLocalize ends as "A&lt;B".
                    var value = HttpUtility.HtmlEncode(LocalizationHelper.CalculatedLocalizedString.TryLocalize((info.GetValue(@object) ?? "").ToString()));
                    // The encoded value is a string, so only fields typed string or object are
                    // overwritten; fields of any other type keep their value.
                    if (info.FieldType.IsInstanceOfType(value))
                        info.SetValue(@object, value);
                }
            }
            return objectsDetails;
        }
    }
}
