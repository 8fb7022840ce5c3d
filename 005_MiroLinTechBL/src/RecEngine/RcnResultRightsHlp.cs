using MiroLin.Tech.BL.Security.Rights;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Shared list of rights managed per user for results; it stays null until assigned.
    /// </summary>
    internal static class RcnResultRightsHlp
    {
        internal static IReadOnlyCollection<ISimpleRight> ManageByUserRights;
    }
}
