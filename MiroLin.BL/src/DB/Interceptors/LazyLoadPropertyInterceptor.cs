/*
 * Works only on proxied entities whose mapping uses dynamic update, and only on lazy properties of
 * simple type. In OnFlushDirty, an unfetched value in the previous state is replaced by the
 * property type's default. A mapped "IsPrev<name>" property is then set to whether that value
 * counts as unchanged. OnDelete only replaces unfetched values in the deleted state. Both then
 * call the inner chain, and GetEntityName names a proxy by its base type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using NHibernate;
using NHibernate.Intercept;
using NHibernate.Type;

using MiroLin.BL.NHibSession;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.DB.Interceptors
{
  /// <summary>
  /// Устанавливает ненагруженным Lazy-свойствам null в OnDelete и OnFlushDirty
  /// </summary>
  public class LazyLoadPropertyInterceptor : BaseInterceptorDecorator
  {
    public LazyLoadPropertyInterceptor(IInterceptor innerInterceptor) : base(innerInterceptor)
    { }

    /// <summary>
    /// Calls nullify for each unfetched lazy value and setIsPrevFlag for each fetched one.
    /// Components, collections, associations and properties that the entity's type does not declare
    /// are skipped.
    /// </summary>
    private void NullifyUnfetchedLazyProperty(object entity, IReadOnlyCollection<object> state,
        IReadOnlyList<string> propertyNames, IType[] types,
        Action<int, object, string> nullify, Action<int, string> setIsPrevFlag = null)
    {
        if (!entity.GetType().IsNHibProxy())
        {
            return;
        }

        if (propertyNames == null)
        {
            throw new ArgumentNullException(nameof(propertyNames));
        }

        if (types == null)
        {
            throw new ArgumentNullException(nameof(types));
        }

        // Falls back to the session from the IoC container when none was given to this
        // interceptor.
        var currentSession = CurrentSession?.GetSessionImplementation() ?? IocContainer.Get<ISessionHelper>().GetSessionImplementation();
        var persister = currentSession.GetEntityPersister((IEntity)entity);
        // Without a persister or without dynamic update, nothing is changed.
        if (persister?.EntityMetamodel.IsDynamicUpdate != true)
        {
            return;
        }

        var propertyLaziness = persister.PropertyLaziness;

        // Pairs each state value with its index and keeps those whose property is lazy;
        // PropertyLaziness is read at the same index as the state.
        foreach (var item in state.Select((item, i) => new { item, i }).Where(v => propertyLaziness[v.i] == true).ToList())
        {
            var i = item.i;
            var type = types[i];
            if (!type.IsComponentType && !type.IsCollectionType && !type.IsAssociationType)
            {
                var propertyInfo = entity.GetType().GetProperty(propertyNames[i]);
                if (propertyInfo == null)
                {
                    continue;
                }

                var nullValue = propertyInfo.PropertyType.GetDefault();
                if (item.item is UnfetchedLazyProperty)
                {
                    nullify(i, nullValue, propertyInfo.Name);
                }
                else
                {
                    setIsPrevFlag?.Invoke(i, propertyInfo.Name);
                }

            }
        }
    }

    //установить свойство с именем по формату "IsPrev<lazyPropertyName>".
    private static Boolean TrySetIsPrevFlagPropertyIndex(IReadOnlyList<String> propertyNames, String lazyPropertyName, IList<Object> currentState, Boolean isPrevFlag)
    {
        // For a lazy property Photo this looks for IsPrevPhoto by ordinal comparison and sets only
        // the first match. False is returned when there is no such property.
        var isPrevPropertyName = "IsPrev" + lazyPropertyName;
        var index = propertyNames.Select((name, i) => new { propName = name, index = i }).Where(pn => String.CompareOrdinal(pn.propName, isPrevPropertyName) == 0).ToArray();
        if (index.Length == 0)
        {
            return false;
        }

        var i = index[0].index;
        currentState[i] = isPrevFlag;

        return true;
    }

    public override Boolean OnFlushDirty(object entity, object id, object[] currentState, object[] previousState,
        String[] propertyNames, IType[] types)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }
      Boolean result = false;
      // Without a previous state only the inner chain runs, and its answer is returned.
      if (previousState != null)
      {
        NullifyUnfetchedLazyProperty(entity, previousState, propertyNames, types,
            (index, nullValue, lazyPropertyName) =>
            {
              previousState[index] = nullValue;
              // Example: a lazy string never fetched is UnfetchedLazyProperty in both arrays. The
              // previous value becomes null, the flag is true, and the current value is set to
              // null as well.
              var isPrevFlag = currentState[index] == nullValue || currentState[index] is UnfetchedLazyProperty ||
                               Object.Equals(previousState[index], currentState[index]);
              if (isPrevFlag && currentState[index] is UnfetchedLazyProperty)
              {
                currentState[index] = nullValue;
              }
              // Any property whose flag was set makes result true, which tells NHibernate that
              // currentState changed.
              result |= TrySetIsPrevFlagPropertyIndex(propertyNames, lazyPropertyName, currentState, isPrevFlag);
            },
            (index, lazyPropertyName) =>
            {
              // For a fetched lazy value, the flag is plain equality of the previous and current
              // values.
              result |= TrySetIsPrevFlagPropertyIndex(propertyNames, lazyPropertyName, currentState, Object.Equals(previousState[index], currentState[index]));
            }
        );
      }

      // The base call comes first in the expression, so the inner chain always runs, whatever
      // result holds.
      return base.OnFlushDirty(entity, id, currentState, previousState, propertyNames, types) || result;
    }

    public override void OnDelete(object entity, object id, object[] state, string[] propertyNames, IType[] types)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      // No IsPrev flags are set here; unfetched values are replaced by defaults before the inner
      // chain sees the state.
      NullifyUnfetchedLazyProperty(entity, state, propertyNames, types, (index, nullValue, _) =>
      {
        state[index] = nullValue;
      });

      base.OnDelete(entity, id, state, propertyNames, types);
    }

    public override String GetEntityName(object entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var type = entity.GetType();
      if (!type.IsNHibProxy())
      {
        return base.GetEntityName(entity);
      }

      // A proxy type derives from the entity class, so the full name of its base type is the
      // entity name.
      return type.BaseType.FullName;
    }
  }
}
