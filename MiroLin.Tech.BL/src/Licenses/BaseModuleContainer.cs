using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace MiroLin.Tech.BL.Licenses
{
    /// <summary>The licence modules: each licence module key takes the entity classes whose category belongs to a module mapped to it.</summary>
    public class BaseModuleContainer : IBaseModuleContainer
    {
        public IEnumerable<KeyValuePair<string, Func<Type, bool>>> GetLicenseModules()
            => SXALicense.Module2LicenseModuleMap.GroupBy(m => m.Value, StringComparer.OrdinalIgnoreCase)
                .Select(g => new KeyValuePair<string, Func<Type, bool>>(g.Key,
                    t => g.Any(m => string.Equals(t.GetEntityCategory()?.ModuleCode, m.Key, StringComparison.OrdinalIgnoreCase))));
    }
}
