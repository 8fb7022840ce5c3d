/*
 * Keeps a registry that maps action method names to ControllerActionAvailability entries and
 * computes an availability bit mask from a [Flags] enum. Define takes an expression such as () =>
 * Index() and keys the entry by the called method's name. The dictionary is created lazily through
 * Configurations. ActionConfigurations hands out a new dictionary on each read, so adding or
 * removing keys there does not touch the registry, but the entries themselves are shared. Dispose
 * disposes every entry before clearing.
 */
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers
{
    public class ControllerActionConfiguration<T> : IDisposable
    {
        private Dictionary<string, ControllerActionAvailability<T>> _mActionConfigurations;

        public ControllerActionConfiguration()
        {
        }

        public void Dispose()
        {
            if (_mActionConfigurations == null)
                return;

            foreach (var kvp in _mActionConfigurations)
            {
                kvp.Value.Dispose();
            }

            _mActionConfigurations.Clear();
        }

        protected Dictionary<string, ControllerActionAvailability<T>> Configurations =>
            _mActionConfigurations = _mActionConfigurations ?? new Dictionary<string, ControllerActionAvailability<T>>();

        public Dictionary<string, ControllerActionAvailability<T>> ActionConfigurations => new Dictionary<string, ControllerActionAvailability<T>>(Configurations);

        public int ActionAvailabilityFilter { get; private set; }

        public ControllerActionAvailability<T> Define(Expression<Func<ActionResult>> expression)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));
            // The cast throws InvalidCastException when the body is not a method call. Only the
            // name is used, so overloads of one action share a single entry.
            var methodName = ((MethodCallExpression)expression.Body).Method.Name;
            // A repeated Define for the same name returns the existing entry, so predicates
            // registered earlier are kept.
            if (Configurations.TryGetValue(methodName, out var config))
                return config;
            config = new ControllerActionAvailability<T>(methodName);
            Configurations.Add(methodName, config);

            return config;
        }

        public ControllerActionAvailability<T> GetConfiguration(string actionName)
        {
            // Unknown names yield null rather than throwing.
            return !Configurations.ContainsKey(actionName) ? null : Configurations[actionName];
        }

        public ControllerActionConfiguration<T> SetAvailabilityType(Type availabilityType)
        {
            if (availabilityType == null) throw new ArgumentNullException(nameof(availabilityType));

            #region Validations

            if (!(availabilityType.IsEnum && CustomAttributeExtensions.GetCustomAttribute<FlagsAttribute>(availabilityType) != null))
            {
                throw new ArgumentException("availabilityType should be Enum type with [Flags] attribute!");
            }
            #endregion

            var enumVals = Enum.GetValues(availabilityType);

            int lastValue = 0;
            // Enum.GetValues returns values in ascending unsigned order. Example with values 0, 1,
            // 2, 4, 16: the first two are taken while lastValue is still 0, then 2 and 4 are each
            // double the previous value, and 16 is not double 4, so the loop stops with a filter
            // of 7. The first nonzero value is accepted whatever it is. The filter is never reset,
            // so a second call ORs into the earlier result.
            foreach (int val in enumVals)
            {
                if (lastValue != 0 && (lastValue * 2) != val)
                {
                    //тогда это флаг установки запрета - не не HasAll, а чего-то конкретного
                    break;
                }
                else
                {
                    lastValue = val;
                    ActionAvailabilityFilter |= val;
                }
            }

            return this;
        }
    }
}
