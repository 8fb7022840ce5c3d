/*
 * Decides whether an aggregate changes a filter field's result type. Count and Sum give long,
 * Average gives double, and any other aggregate keeps the field's own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.Filtering
{
  public static class FilterAggregateReturnType
  {
    private static readonly IReadOnlyDictionary<AggregateFunction, Type> _aggregatesRequiredTypeChange =
      new Dictionary<AggregateFunction, Type>
      {
        {AggregateFunction.Count, typeof(long)},
        {AggregateFunction.Sum, typeof(long)},
        {AggregateFunction.Average, typeof(double)}
      };

    public static bool IsAggregateReturnTypeMismatch(AggregateFunction aggregate, Type fieldReturnType)
    {
      // Example: Sum over an int field maps to long, and long differs from int, so this is true.
      // Sum over a long field, or any aggregate missing from the map, gives false.
      return _aggregatesRequiredTypeChange.TryGetValue(aggregate, out var aggregateReturnType)
        && aggregateReturnType != fieldReturnType;
    }

    public static bool TryGetAggregateReturnType(AggregateFunction aggregate, out Type aggregateReturnType)
    {
      return _aggregatesRequiredTypeChange.TryGetValue(aggregate, out aggregateReturnType);
    }
  }
}
