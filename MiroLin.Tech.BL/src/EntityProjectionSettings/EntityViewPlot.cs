/*
 * Describes one plot of a projection view: a set of chart parameters, category (X) and series (Y)
 * axes stored as property-path strings, a chart type and a display variant. The _Info properties
 * and the Set methods convert between those strings and PropertyPathInfo objects. This lets
 * callers set an axis from a lambda over an entity type while persistence keeps a plain string.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;
using NHibernate.Proxy;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    [ClassId("1EE3F3F3-366B-49EA-A683-EE93C9FAA356")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class EntityViewPlot : EntityVersioned<Int64>
    {
        private System.Collections.Generic.ISet<EntityViewChartParameters> _charts;
        private EventedSetWrapper<EntityViewChartParameters> _wrappedCharts;

        /// <summary>
        /// Графики.
        /// </summary>
        public virtual System.Collections.Generic.ISet<EntityViewChartParameters> Charts
        {
            // Both accessors go through EventedCollectionExtensions with the raw set, its evented
            // wrapper and this plot. The getter passes this plot as the master side of a
            // master-detail relation.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<EntityViewChartParameters, int, EntityViewPlot>(ref _charts, ref _wrappedCharts, this);
            set => EventedCollectionExtensions.SetContainer(ref _charts, ref _wrappedCharts, value, this);
        }

        /// <summary>
        /// Категория значения.
        /// Ось X
        /// </summary>
        public virtual string CategoryAxis { get; set; }

        public virtual PropertyPathInfo CategoryAxis_Info
        {
            // Each read builds a new PropertyPathInfo from the string, so changes to the returned
            // object are not written back. Null maps to null in both directions.
            get => CategoryAxis==null?null:new PropertyPathInfo(CategoryAxis);
            // Assigning a PropertyPathInfo to the string property relies on an implicit conversion
            // from PropertyPathInfo to string.
            set => CategoryAxis = value is null?null:new PropertyPathInfo(value);
        }
        
        /// <summary>
        /// Серия значений.
        /// Ось Y
        /// У каждого тпа графика должен быть - обязательный
        /// </summary>
        public virtual string SeriesAxis { get; set; }

        /// <summary>
        /// Тип графика.
        /// </summary>
        public virtual ChartType ChartType { get; set; }
        
        
        public virtual PropertyPathInfo SeriesAxis_Info
        {
            // Same string round trip as CategoryAxis_Info, applied to the series axis.
            get => SeriesAxis==null?null:new PropertyPathInfo(SeriesAxis);
            set => SeriesAxis = value is null?null:new PropertyPathInfo(value);
        }

        /// <summary>
        /// Вариация отображения: Общий, сгруппированный или накопленный.
        /// </summary>
        public virtual ChartDisplayType ChartDisplayType { get; set; }

        public virtual void SetCategoryAxis<TEntity, TId>(Expression<Func<TEntity, object>> expression)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            CategoryAxis = new PropertyPathInfo(expression);
        }

        public virtual void SetCategoryAxis<TBaseEntity, TBId, TEntity, TId>(Expression<Func<TBaseEntity, object>> basePropertyExpression, Expression<Func<TEntity, object>> derivedPropertyExpression)
            where TBaseEntity : Entity<TBId>
            where TBId : IEquatable<TBId>
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            // Builds a single path from a base-entity expression and a derived-entity expression
            // through PropertyPathInfo.Create, then stores it as the category axis string.
            CategoryAxis = PropertyPathInfo.Create<TBaseEntity, TBId, TEntity, TId>(basePropertyExpression, derivedPropertyExpression);
        }

        public virtual void SetSeriesAxis<TEntity, TId>(Expression<Func<TEntity, object>> expression) 
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            SeriesAxis = new PropertyPathInfo(expression);
        }

        
    }
}
