/*
 * Holds the shared pieces for calculated grid columns: a name suffix constant, a view-type enum
 * and contracts for column configs. ICalcFieldsConfig lists column configs and columns, maps
 * property paths to custom display settings, and says whether a data instance must be prepared.
 * IEntityViewColumnConfig attaches pre-fill and Excel callbacks to each column.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.CalcFields
{
    public static class CalcColumnHelper
    {
        public const string CALC_COLUMN_SUFFIX = "Display";
    }

    /// <summary>
    /// Byte-backed with implicit values, so Default is 0.
    /// </summary>
    public enum CustomCalcColumnViewType : byte
    {
        Default,
        AmountFormatted,
        MultiRowColumn,
    }

    public interface ICalcFieldData
    {
        int Flag { get; set; }
    }

    public interface IGroupedCalcFieldsConfig
    {
        void FillCalcFields(IList<IEntityViewColumnConfig> calcFields);
    }

    public interface ICalcFieldsConfig
    {
        IEnumerable<IEntityViewColumnConfig> AllConfigs { get; }
        IEnumerable<EntityViewColumnParameter> GetAllCalcColumns();
        IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties();
        bool ShouldPrepareData();
        /// <summary>
        /// Returns the prepared data as object; ShouldPrepareData tells whether one is needed.
        /// </summary>
        object GetDataInstance();
    }

    /// <summary>The calculated columns of TEntity's grids, with TData prepared for them.</summary>
    public interface ICalcFieldsConfig<in TEntity, TId, out TData> : ICalcFieldsConfig
    {
    }

    public interface IEntityViewColumnConfig
    {
        EntityViewColumnParameter Column { get; }
        CustomCalcColumnViewType CustomCalcColumnViewType { get; }
        /// <summary>
        /// The callback receives an object, the rows as object arrays and a string-to-string
        /// dictionary.
        /// </summary>
        Action<object, IReadOnlyCollection<object[]>, IDictionary<string, string>> PreFillAction { get; }
        /// <summary>
        /// The callback receives the owning config, the view parameters and the column being
        /// exported.
        /// </summary>
        Action<ICalcFieldsConfig, EntityViewParameters, EntityViewColumnParameter> ExcelAction { get; }
        bool IsSortable { get; }
        string FilterByColumn { get; }
    }
}
