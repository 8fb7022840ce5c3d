/*
 * Contract for loading one page of entities of a given type using view, filter and calc-field
 * settings. It returns the rows as objects together with the total count. Optional arguments add
 * extra filters, aggregate filters, grouping level, version inclusion, and lookup or autocomplete
 * modes, and takeAll defaults to false.
 */
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Notifications;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Data
{
    public interface IDataProcessing
    {
        Type EntityType { get; }
        (IReadOnlyList<object> result, int totalCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null);
    }
}
