using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Map of a saved setting (filter, structure) kept in a table of its own.</summary>
    public abstract class EntityProjectionSettingParametersNhibMap<T> : ClassMapping<T> where T : EntityProjectionSettingParameters
    {
        protected EntityProjectionSettingParametersNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
        }

        /// <summary>Names the link table of a collection property.</summary>
        protected void TableName<TProp>(Expression<Func<T, TProp>> property, string tableName) => MappingConvention.TableName(this, property, tableName);
    }

    /// <summary>Map of a saved filter kept in a table of its own.</summary>
    public abstract class BaseEntityFilterParametersNHibMap<T> : EntityProjectionSettingParametersNhibMap<T> where T : BaseEntityFilterParameters
    {
        protected BaseEntityFilterParametersNHibMap(string tableName) : base(tableName) { }
    }

    /// <summary>Rules of a saved setting; quick-filter rules are tagged with _tagsForQfValidation.</summary>
    public abstract class BaseSettingParametersValidator<T> : ValidationDefEx<T> where T : EntityProjectionSettingParameters
    {
        protected static readonly object[] _tagsForQfValidation = { "QuickFilterValidation" };

        protected BaseSettingParametersValidator()
        {
        }
    }

    /// <summary>Tree order of a saved filter: its code first, its conditions last.</summary>
    public abstract class BaseEntityFilterParametersTreeComparer<T> : EntityTreeComparer<T> where T : BaseEntityFilterParameters
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<T>();
            mainGrp.AddProperty(e => e.Code);
            mainGrp.AddProperty(e => e.IsDefault);
            AddBeforeOtherGroup(mainGrp);
            var techGrp = new EntityTreeSortGroup<T>();
            techGrp.AddProperty(e => e.Filters);
            techGrp.AddProperty(e => e.Profile);
            AddAfterOtherGroup(techGrp);
        }
    }
}
