/*
 * Holds the chart settings of an entity view plot: the property path that supplies the value axis,
 * plus line type, series type, aggregate, colour and decimal shortening. The axis path is stored
 * as a string and also exposed as a PropertyPathInfo.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
	public class EntityViewChartParameters : CmpPsevdoOwned<int, EntityViewPlot>
	{
		public virtual string ValueAxis { get; set; }

		/// <summary>
		/// Computed view of ValueAxis. A new PropertyPathInfo is built on every read, and null on
		/// either side maps to null.
		/// </summary>
		public virtual PropertyPathInfo ValueAxis_Info
		{
			get { return ValueAxis == null ? null : new PropertyPathInfo(ValueAxis); }
			set { ValueAxis = value is null ? null : new PropertyPathInfo(value); }
		}

		public virtual ChartLineType ChartLineType { get; set; }
		public virtual SeriaType SeriaType { get; set; }
		public virtual AggregateFunction Aggregate { get; set; }
		public virtual string Color { get; set; }
		public virtual bool ShortenDecimal { get; set; }
        
		public virtual void SetValueAxis<TEntity, TId>(Expression<Func<TEntity, object>> expression) where TEntity : Entity<TId> where TId : IEquatable<TId>
		{
			ValueAxis = new PropertyPathInfo(expression);
		}

		public virtual void SetValueAxis(PropertyPathInfo ppi)
		{
		    ValueAxis = ppi;
		}
	}
}
