/*
 * Holds, for one controller action name, a list of predicates over T that decide whether the
 * action is available, plus the message to show when it is not. Both setters return the same
 * instance so calls can be chained, and Dispose only empties the predicate list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Web.Controllers
{
    public class ControllerActionAvailability<T> : IDisposable
    {
        public ControllerActionAvailability(string name)
        {
            ActionName = name;
        }
        protected ControllerActionAvailability()
        {
            //for serialization
        }

        public List<Func<T, bool>> AvailabilityMethods { get; } = new List<Func<T, bool>>();

        public void Dispose()
        {
            AvailabilityMethods.Clear();
        }

        public string ActionName { get; }

        public string ErrorMessage { get; private set; }

        public ControllerActionAvailability<T> SetAvailabilityMethod(Func<T, bool> method)
        {
            if (method == null) throw new ArgumentNullException(nameof(method));
            AvailabilityMethods.Add(method);

            // The message is replaced only when the predicate's method carries
            // EntityActionAvailabilityAttribute. The last such predicate added wins, and a later
            // SetErrorMessage call overrides it.
            var entityActionAccess = method.Method.GetCustomAttribute<EntityActionAvailabilityAttribute>();
            if (entityActionAccess != null)
            {
                ErrorMessage = entityActionAccess.GetErrorMessage();
            }
            return this;
        }

        public ControllerActionAvailability<T> SetErrorMessage(string message)
        {
            ErrorMessage = message;
            return this;
        }
    }
}
