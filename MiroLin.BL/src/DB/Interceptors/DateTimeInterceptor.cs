/*
 * On load, marks every non-null DateTime property value of unspecified kind as local time, leaving
 * its clock value unchanged.
 */
using System;
using System.Collections.Generic;

using NHibernate;
using NHibernate.Type;

namespace MiroLin.BL.DB.Interceptors
{
  class DateTimeInterceptor : BaseInterceptorDecorator
  {
    public DateTimeInterceptor(IInterceptor innerInterceptor) : base(innerInterceptor)
    { }

    public override Boolean OnLoad(object entity, object id, object[] state, string[] propertyNames, IType[] types)
    {
      ConvertDatabaseDateTimeToUtc(state, types);
      // Returns true so NHibernate takes the changed state array.
      return true;
    }

    private static void ConvertDatabaseDateTimeToUtc(object[] state, IList<IType> types)
    {
      // Only indexes present in both the types list and the state array are visited.
      for (int i = 0; i < Math.Min(types.Count, state.Length); i++)
      {
        if (types[i].ReturnedClass == typeof(DateTime))
        {
          // A boxed DateTime gives a value; anything else, including null, gives null and is
          // skipped.
          var currentValue = state[i] as DateTime?;
          if (currentValue != null)
          {
            if (currentValue.Value.Kind == DateTimeKind.Unspecified)
            {
                state[i] = DateTime.SpecifyKind(currentValue.Value, DateTimeKind.Local);
            }
          }
        }
      }
    }
  }
}
