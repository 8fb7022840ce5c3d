using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
    /// <summary>
    /// Licence modules of the installed modules: module name and the rule telling which entity types it holds.
    /// </summary>
    public interface IBaseModuleContainer
    {
        IEnumerable<KeyValuePair<string, Func<Type, bool>>> GetLicenseModules();
    }
}
