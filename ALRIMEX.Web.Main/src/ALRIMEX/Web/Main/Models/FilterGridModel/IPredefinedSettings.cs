/*
 * Declares lookups of predefined views and filters, each a map from Int64 to string, plus all
 * calculated columns.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    public interface IPredefinedSettings
    {
        Dictionary<Int64, String> GetPredefinedViews();
        Dictionary<Int64, String> GetPredefinedFilters();
        
        IEnumerable<EntityViewColumnParameter> GetAllCalcColumns();
    }
}
