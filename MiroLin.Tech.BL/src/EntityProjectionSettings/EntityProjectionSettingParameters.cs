using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>A saved view or filter of an entity list, owned by a user profile.</summary>
    [DisplayResource(typeof(SR))]
    [MiroLin.Tools.NotInspectType] // not mapped: views, structures and filters each have tables of their own
    public abstract class EntityProjectionSettingParameters : EntityVersioned<long>
    {
        public virtual string Code { get; set; }
        public virtual bool IsDefault { get; set; }
        public virtual DefaultViewType DefaultType { get; set; }
        public virtual string EntityPath { get; set; }
        public virtual string EntityPathSuffix { get; set; }
        public virtual string EntityName { get; set; }
        public virtual UserProfile Profile { get; set; }
        /// <summary>Made by the program for a job of its own (a print or export run), not by a user; not listed among the user's views and filters.</summary>
        public virtual bool IsInternal { get; set; }

        /// <summary>Whether the id is that of a view or filter defined in code (a registered predefined one) rather than a stored row.</summary>
        public static bool IsPredefinedeId(long id) => id != 0 && (IocContainer.GetAll<IBasePredefinedView>().Any(v => v.Id == id) || IocContainer.GetAll<IBasePredefinedFilter>().Any(f => f.Id == id));

        /// <summary>The rights container that rules the setting when it belongs to a personal profile; null for the general rules.</summary>
        public virtual FunctionalRightsContainer GetRightContainerForPrivateProfile() => null;

        /// <summary>The entity type the setting is for, found by EntityPath.</summary>
        public virtual Type GetEntityType() => EntityPath == null ? null : ClassesByIdRegistry.GetTypeById(EntityPath) ?? Type.GetType(EntityPath, false);
    }

    [DisplayResource(typeof(SR))]
    [MiroLin.Tools.NotInspectType]
    public abstract class BaseEntityViewParameters : EntityProjectionSettingParameters
    {
        public virtual int PageSize { get; set; }
        public virtual bool OnlyTopRecords { get; set; }
        public virtual bool PagingDisabled { get; set; }
        public virtual bool ForeverScroll { get; set; }
        public virtual GridControlType GridType { get; set; }
        public virtual bool ShowOnlyLastGroupingResult { get; set; }
        public virtual bool AllowFrozenColumns { get; set; }
        public virtual bool ColumnsWidthBestFit { get; set; }
        public virtual bool RememberCollapsedGroups { get; set; }
        public virtual bool ServerGrouping { get; set; }
        public virtual DetailConfiguration DetailConfiguration { get; set; }
        public virtual IDictionary<string, string> EntitySpecificParameters { get; set; } = new Dictionary<string, string>();
    }

    [ClassId("7C0E8B52-2F1A-4E57-9A5C-3E1B7B0D6A11")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public partial class EntityViewParameters : BaseEntityViewParameters
    {
        public virtual ISet<EntityViewColumnParameter> Columns { get; set; } = new HashSet<EntityViewColumnParameter>();
        public virtual ISet<EntityViewColumnForSortParameter> Sortings { get; set; } = new HashSet<EntityViewColumnForSortParameter>();
        public virtual ISet<EntityViewColumnForXGroupParameter> Groupings { get; set; } = new HashSet<EntityViewColumnForXGroupParameter>();
        public virtual ISet<EntityViewDetailParameter> Details { get; set; } = new HashSet<EntityViewDetailParameter>();
        public virtual EntityViewPlot Plot { get; set; }
    }

    [DisplayResource(typeof(SR))]
    public abstract partial class BaseEntityFilterParameters : EntityProjectionSettingParameters
    {
        public virtual ISet<EntityFilterParameter> Filters { get; set; } = new HashSet<EntityFilterParameter>();

        /// <summary>The conditions as filter parameters of the HQL data loader.</summary>
        public virtual IEnumerable<FilterParameter> GetFilterParameters() => Filters.Select(f => f.ToFilterParameter());

        /// <summary>The name the filter validator (IFilterValidator) of the filter's entity class is registered under in the container.</summary>
        public virtual string GetValidatorName() => nameof(IFilterValidator) + ":" + EntityPath;
    }

    /// <summary>One condition of a saved filter.</summary>
    [ClassId("5F2A8C14-7B3E-4D69-A1C0-8E4B2D7F9A36")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class EntityFilterParameter : EntityProjectionSettingParameter
    {
        public EntityFilterParameter() { }
        public EntityFilterParameter(PropertyPathInfo pathInfo) : base(pathInfo) { }
        public virtual BaseEntityFilterParameters Owner { get; set; }
        public virtual FilterOperator Operator { get; set; }
        public virtual bool IsNot { get; set; }
        public virtual string FilterPropertyValue { get; set; }
        public virtual string FilterColumnAliasForValue { get; set; }
        public virtual string PropertyType { get; set; }
        public virtual bool IsInOrGroup { get; set; }
        public virtual int OrGroupNumber { get; set; }
        public virtual string FieldExpressionName { get; set; }
        public virtual bool IsRequired { get; set; }
        /// <summary>Set from the grid's filtering row, not from the settings editor.</summary>
        public virtual bool InFilteringRow { get; set; }
        /// <summary>The calculated column whose filter this condition is part of.</summary>
        public virtual string CalcColumnPropPath { get; set; }
        public virtual MiroLin.BL.DB.ColumnFunction ColumnFunction { get; set; }
        /// <summary>The value is the path of another property to compare with.</summary>
        public virtual bool IsValueAnotherProp { get; set; }
        public virtual bool HasAggregates { get; set; }
        public virtual AggregateFunction Aggregates { get; set; }
        public virtual int Order { get; set; }
        /// <summary>A condition of the shadow-copy (XEye) mode, not shown and not applied to the grid.</summary>
        public virtual bool IsForXEyeMode { get; set; }
        /// <summary>Set by a menu item that opens the list with the filter; not stored.</summary>
        [SkipPropertyInMapping] public virtual bool IsSetInMenu { get; set; }
        public virtual void SetPropertyPathInfo(PropertyPathInfo pathInfo) => PropertyPath = (string)pathInfo;
        /// <summary>The type the grid's filter cell reads the value as, when not the property's own; set by code, not stored.</summary>
        [SkipPropertyInMapping] public virtual Type KendoFilterPropertyType { get; set; }
        /// <summary>Gives the filter value from the root entity of the lookup; set by configuration, not stored.</summary>
        [SkipPropertyInMapping] public virtual Func<object, string> FilterPropertySetter { get; set; }
        public virtual void FilterPropertySet(object rootEntity) => FilterPropertyValue = FilterPropertySetter?.Invoke(rootEntity);

        public virtual FilterParameter ToFilterParameter() => new FilterParameter(GetPropertyPathInfo())
        {
            Operator = Operator, IsNot = IsNot, PropertyValue = FilterPropertyValue, ColumnAliasForValue = FilterColumnAliasForValue,
            IsInOrGroup = IsInOrGroup, OrGroupNumber = OrGroupNumber, FieldExpressionName = FieldExpressionName,
            IsValueAnotherProp = IsValueAnotherProp, HasAggregates = HasAggregates, Aggregates = Aggregates
        };
    }

    [ClassId("A4D0F3C6-91B7-4C1E-8F25-6B3D2E9C7F02")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class EntityFilterParameters : BaseEntityFilterParameters
    {
    }

    /// <summary>One column-level item of a view (column, sorting, grouping...).</summary>
    public abstract class EntityProjectionSettingParameter : Entity<long>
    {
        protected EntityProjectionSettingParameter() { }
        protected EntityProjectionSettingParameter(PropertyPathInfo pathInfo) { PropertyPath = (string)pathInfo; _pathInfo = pathInfo; }

        public virtual string PropertyPath { get; set; }
        /// <summary>The path given (a calculated column's keeps its calculation), or the one the stored path names.</summary>
        public virtual PropertyPathInfo GetPropertyPathInfo() => (object)_pathInfo != null && _pathInfo == PropertyPath ? _pathInfo : _pathInfo = (PropertyPathInfo)PropertyPath;
        private PropertyPathInfo _pathInfo;
    }

    [ClassId("E2B7C1A9-5D34-4F8A-B6E0-9C1F2A3D4E05")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityViewColumnParameter : EntityViewParameterBase
    {
        public EntityViewColumnParameter() { }
        public EntityViewColumnParameter(PropertyPathInfo pathInfo) : base(pathInfo) { }
        public virtual int Width { get; set; }
        public virtual ViewColumnModifier Modifier { get; set; }
        public virtual AggregateFunction Aggregate { get; set; }
        public virtual bool IsFrozenColumn { get; set; }
        /// <summary>Left out of an Excel export (a formatted column whose raw parts the export shows instead).</summary>
        [SkipPropertyInMapping] public virtual bool XLExclude { get; set; }
        /// <summary>Path of the value giving the number of decimals of each row in an Excel export.</summary>
        [SkipPropertyInMapping] public virtual string XLDecsNumPropPath { get; set; }
        /// <summary>Number of decimals of the column in an Excel export, the same for every row.</summary>
        [SkipPropertyInMapping] public virtual int? XLDecsNum { get; set; }
        /// <summary>Thousands separated in an Excel export.</summary>
        [SkipPropertyInMapping] public virtual bool XLUseKSeparator { get; set; }
        /// <summary>Turns the grid's (formatted) value into the value written to an Excel export.</summary>
        [SkipPropertyInMapping] public virtual Func<object, object> XLConvertValFunc { get; set; }
        public virtual bool ColumnWidthBestFit { get; set; }
        /// <summary>The filter whose rows the column's aggregate is computed over.</summary>
        public virtual long? AggregateFilterId { get; set; }
        public virtual ISet<EntityViewColumnAggregate> Aggregates { get; set; } = new HashSet<EntityViewColumnAggregate>();
        /// <summary>Rows in the header of a multi-row (vertical) column.</summary>
        public virtual int VerticalColumnNum { get; set; }
        public virtual bool IsMultiRowColumn { get; set; }
        public virtual bool IsMappedColumn { get; set; }
        /// <summary>Loaded for a calculation, a filter or the XEye mode only, not shown as a column.</summary>
        public virtual bool IsForCalculation { get; set; }
        public virtual bool IsForFilter { get; set; }
        public virtual bool IsForXEyeMode { get; set; }
        /// <summary>The name of the column's field in the grid's rows.</summary>
        public virtual string GetFieldName() => GetPropertyPathInfo().PropertyPath_AsFieldName;

        /// <summary>The totals of the column (footer).</summary>
        public virtual List<EntityViewColumnAggregate> GetColumnAggregatesList() => Aggregates.Where(a => a.Type.HasFlag(ColumnAggregateType.Total)).OrderBy(a => a.Id).ToList();
        /// <summary>The aggregates of the column shown per group.</summary>
        public virtual List<EntityViewColumnAggregate> GetGroupingAggregatesList() => Aggregates.Where(a => a.Type.HasFlag(ColumnAggregateType.Grouping)).OrderBy(a => a.Id).ToList();

        /// <summary>Sets the path from a tree item id ("Path" or "Type#Path[#value]") against the entity type the id names.</summary>
        public virtual void SetPropertyPath(string path, Type entityType)
        {
            var parts = path.Split('#');
            PropertyPath = (string)(parts.Length == 1 ? new PropertyPathInfo(entityType, path) : new PropertyPathInfo(entityType, parts[1], parts.Length > 2 ? parts[2] : null));
        }
        public override Type GetColumnType() => GetPropertyPathInfo()?.PropertyType;
        public override string GetColumnName() => PropertyPath;
    }

    public class EntityProjectionSettingParameterNhibMap<T> : NHibernate.Mapping.ByCode.Conformist.ClassMapping<T> where T : EntityProjectionSettingParameter
    {
    }

    /// <summary>What adding an expression column returns; callers read nothing from it.</summary>
    public class EntityViewColumnWithExpression
    {
    }
}
