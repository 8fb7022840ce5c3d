/*
 * Describes one aggregate shown for a view column parameter: its type, display mode, aggregate
 * function, caption, and whether it is also shown in the last group.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	public class EntityViewColumnAggregate : CmpPsevdoOwned<int, EntityViewColumnParameter>
	{
		public virtual ColumnAggregateType Type { get; set; }
		public virtual ColumnAggregateDisplay Display { get; set; }
		public virtual AggregateFunction Aggregate { get; set; }
		public virtual string Caption { get; set; }
		public virtual bool ShowInLastGroup { get; set; }

	}
}
