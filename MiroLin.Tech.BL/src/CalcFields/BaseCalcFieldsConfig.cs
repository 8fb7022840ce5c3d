/*
 * Provides the parts of a calculated grid column. SubPropertyConfig records one entity property a
 * column reads, together with its path. CalculatedColumnConfig pairs these properties with a
 * calculation over their values and optional shared data, and has chained setters for pre-fill,
 * Excel, sorting and view type. BaseCalcFieldsConfig lists a type's columns, exposes their column
 * parameters and creates the shared data object that pre-fill actions fill before values are
 * calculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.CalcFields
{
    /// <summary>A property of the row entity a calculated column reads; AutoFetch: loaded with the row.</summary>
    public partial class SubPropertyConfig<TEntity>
    {
        public SubPropertyConfig(Expression<Func<TEntity, object>> propertyExpression, bool autoFetch = true)
        {
            Expression = propertyExpression;
            // The path is taken from the same expression once, so Expression and Path always
            // describe the same property.
            Path = PropertyPathInfo.New(propertyExpression);
            AutoFetch = autoFetch;
        }

        public static SubPropertyConfig<TEntity> New(Expression<Func<TEntity, object>> propertyExpression, bool autoFetch = true) =>
            new SubPropertyConfig<TEntity>(propertyExpression, autoFetch);

        public Expression<Func<TEntity, object>> Expression { get; }
        public PropertyPathInfo Path { get; }
        public bool AutoFetch { get; }
    }

    /// <summary>A grid column computed from sub-properties of the row and from data prepared once for all rows (TData).</summary>
    public partial class CalculatedColumnConfig<TEntity, TId, TData> : IEntityViewColumnConfig where TData : class
    {
        /// <summary>
        /// Kept typed on TData; the column parameter gets its own untyped wrapper, built in Create.
        /// </summary>
        private readonly Func<object[], TData, object> _calculation;

        private CalculatedColumnConfig(SubPropertyConfig<TEntity>[] subProperties, Func<object[], TData, object> calculation, EntityViewColumnParameter column, Type dataType)
        {
            SubProperties = subProperties;
            _calculation = calculation;
            Column = column;
            DataType = dataType;
        }

        /// <summary>
        /// Builds the column parameter's calculated path from the sub-property expressions and
        /// wraps calculationFunc, so the untyped data object it receives is cast to TData. A data
        /// object of any other type makes that cast throw. A null dataType makes the column a
        /// string column.
        /// </summary>
        public static CalculatedColumnConfig<TEntity, TId, TData> Create(SubPropertyConfig<TEntity>[] subPropertyConfigs, Func<object[], TData, object> calculationFunc,
            string propertyName, string caption, Type dataType = null, string filters = null, string filterEditorValueList = null, string excelCaption = null,
            int width = 0, bool allowUserHide = false, bool allowUnhide = false, int order = 0) =>
            new CalculatedColumnConfig<TEntity, TId, TData>(subPropertyConfigs, calculationFunc,
                new EntityViewColumnParameter(PropertyPathInfo.CreateCalcPropertyPathInfo(typeof(TEntity), subPropertyConfigs.Select(p => (LambdaExpression)p.Expression).ToArray(),
                    (values, data) => calculationFunc(values, (TData)data), propertyName)) { Caption = caption, Width = width, Order = order }, dataType ?? typeof(string))
            { FilterByColumn = filters };

        public IReadOnlyList<SubPropertyConfig<TEntity>> SubProperties { get; }
        public Type DataType { get; }
        public EntityViewColumnParameter Column { get; }
        public CustomCalcColumnViewType CustomCalcColumnViewType { get; private set; }
        /// <summary>
        /// Receives the shared data, the rows as arrays of sub-property values and a dictionary of
        /// string parameters.
        /// </summary>
        public Action<object, IReadOnlyCollection<object[]>, IDictionary<string, string>> PreFillAction { get; private set; }
        public Action<ICalcFieldsConfig, EntityViewParameters, EntityViewColumnParameter> ExcelAction { get; private set; }
        public bool IsSortable { get; private set; }
        public string FilterByColumn { get; private set; }

        /// <summary>The column's value for a row whose sub-property values are given in their order.</summary>
        public object Calculate(object[] subPropertyValues, TData data) => _calculation(subPropertyValues, data);

        /// <summary>Fills the shared data from all rows before any value is calculated.</summary>
        public CalculatedColumnConfig<TEntity, TId, TData> SetPreFillAction(Action<TData, IReadOnlyCollection<object[]>, IDictionary<string, string>> action)
        {
            // The untyped wrapper casts the data back to TData. Passing null clears the action,
            // and ShouldPrepareData then no longer counts this column.
            PreFillAction = action == null ? null : ((d, rows, prms) => action((TData)d, rows, prms));
            return this;
        }

        /// <summary>
        /// Like the other setters, stores the value and returns this, so calls can be chained after
        /// Create.
        /// </summary>
        public CalculatedColumnConfig<TEntity, TId, TData> SetExcelAction(Action<ICalcFieldsConfig, EntityViewParameters, EntityViewColumnParameter> action)
        {
            ExcelAction = action;
            return this;
        }

        public CalculatedColumnConfig<TEntity, TId, TData> SetIsSortable(bool isSortable = true)
        {
            IsSortable = isSortable;
            return this;
        }

        public CalculatedColumnConfig<TEntity, TId, TData> SetCustomCalcColumnViewType(CustomCalcColumnViewType viewType)
        {
            CustomCalcColumnViewType = viewType;
            return this;
        }
    }

    /// <summary>The calculated columns offered for the grids of TEntity; TData is prepared once per grid page.</summary>
    public abstract partial class BaseCalcFieldsConfig<TEntity, TId, TData> : ICalcFieldsConfig<TEntity, TId, TData>
        where TEntity : Entity<TId> where TId : IEquatable<TId> where TData : class, new()
    {
        /// <summary>
        /// Entries may be null, and the members below skip them.
        /// </summary>
        public abstract IEnumerable<IEntityViewColumnConfig> AllConfigs { get; }

        public virtual IEnumerable<EntityViewColumnParameter> GetAllCalcColumns() => AllConfigs.Where(c => c != null).Select(c => c.Column);

        public virtual IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties() =>
            new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>();

        /// <summary>
        /// True when at least one column has a pre-fill action; null entries count as having none.
        /// </summary>
        public virtual bool ShouldPrepareData() => AllConfigs.Any(c => c?.PreFillAction != null);

        /// <summary>
        /// Returns a new TData on each call, so each request starts from empty shared data.
        /// ExecOncePerFlag keeps its flags per data object, so a new object clears them.
        /// </summary>
        public virtual object GetDataInstance() => new TData();
    }
}
