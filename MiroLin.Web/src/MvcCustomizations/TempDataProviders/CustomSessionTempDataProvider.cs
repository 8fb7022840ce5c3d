/*
 * Keeps MVC TempData in the container's IMvcSessionStorage under one key. LoadTempData takes the
 * stored dictionary out and removes it, so saved data is returned by one load only. SaveTempData
 * stores a non-empty dictionary or deletes the key. Both work under a lock on the storage's
 * SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;

namespace MiroLin.Web.MvcCustomizations.TempDataProviders
{
    public class CustomSessionTempDataProvider : ITempDataProvider
    {
        private const String SESSION_KEY = "SESSION_TEMPDATA";

        public IDictionary<String, object> LoadTempData(ControllerContext controllerContext)
        {
            var session = IocContainer.Get<IMvcSessionStorage>();
            if (session == null)
            {
                return new Dictionary<String, object>(StringComparer.OrdinalIgnoreCase);
            }

            lock (session.SyncRoot)
            {
                // A stored value that is not a Dictionary<string, object> is treated as absent and
                // left in place.
                var d = session[SESSION_KEY] as Dictionary<String, object>;
                if (d == null)
                {
                    // New empty dictionaries compare keys case-insensitively.
                    return new Dictionary<String, object>(StringComparer.OrdinalIgnoreCase);
                }

                session.Remove(SESSION_KEY);

                return d;
            }
        }

        public void SaveTempData(ControllerContext controllerContext, IDictionary<String, object> values)
        {
            if (controllerContext == null)
            {
                throw new ArgumentNullException(nameof(controllerContext));
            }

            var session = IocContainer.Get<IMvcSessionStorage>();
            var hasValues = values?.Count > 0;
            if (session == null)
            {
                // With no session, empty data is dropped silently but non-empty data throws.
                if (hasValues)
                {
                    throw new InvalidOperationException("Session is null");
                }

                return;
            }

            lock (session.SyncRoot)
            {
                if (hasValues)
                {
                    session[SESSION_KEY] = values;
                }
                else
                {
                    // Empty TempData clears any leftover entry, so a later load returns nothing
                    // stale.
                    if (session[SESSION_KEY] != null)
                    {
                        session.Remove(SESSION_KEY);
                    }
                }
            }
        }
    }
}
