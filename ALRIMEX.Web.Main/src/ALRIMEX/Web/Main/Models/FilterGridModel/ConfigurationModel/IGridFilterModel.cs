/*
 * Declares the filter side of a grid configuration model. It adds filter items, operator lists
 * keyed by string, quick-filter settings and optional A and B grid settings on top of the base
 * parameters contract. ConfigurationMode chooses filter, layout or both.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    public enum ConfigurationMode
    {
        Both,
        Filter,
        Layout
    }

    /// <summary>
    /// The out modifier lets a model built on a derived parameters type stand in where one built on
    /// a base parameters type is expected.
    /// </summary>
    public interface IGridFilterModel<out TParameters> : IGridParametersModelBase<TParameters>
        where TParameters : EntityProjectionSettingParameters
    {
        List<ModelHelpers.ConfigurationFilterItem> Filters { get; set; }
        IReadOnlyDictionary<String, IReadOnlyDictionary<String, String>> FilterOperatorList { get; set; }

        String FilterValueChangedHandler { get; set; }
        Boolean QuickFilterMode { get; set; }
        QfConfiguration QfConfiguration { get; set; }

        Boolean IsMultiGrid { get; set; }
        OneGridConfiguration GridAConfiguration { get; set; }
        OneGridConfiguration GridBConfiguration { get; set; }

        Boolean HideGridAfterFilterChanged { get; }

        Boolean AddNewToOrGroup { get; }
    }
}
