using System;
using System.Collections.Generic;

namespace MiroLin.BL.DB
{
    /// <summary>Dialect-specific rewrites of the placeholders in shared DB scripts, filled once by the dialect in use.</summary>
    public static class DBDiffSqlProcessor
    {
        public static bool IsInited;
        public static readonly Dictionary<string, string> Conversions = new Dictionary<string, string>();
        public static Func<Guid, string> GuidIdToString;
        public static Func<string, string> ColNameFixer = x => x;
    }
}
