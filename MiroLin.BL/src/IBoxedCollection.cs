using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
    /// <summary>
    /// Typed collection handled through object values (element type known only at run time).
    /// </summary>
    public interface IBoxedCollection
    {
        Type ItemType { get; }
        bool AddBoxed(object val);
        bool RemoveBoxed(object val);
        bool ContainsBoxed(object val);
        List<object> ToList();
    }
}
