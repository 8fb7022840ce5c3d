using System.Linq;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>The policies' security-by settings.</summary>
    public static class SecurityManagerEx
    {
        /// <summary>Gives the policy's SecuritiesBy (not stored with it) one entry per kind of security-by definition (the ISByDef
        /// classes), the entries the card shows and its binder replaces by the posted ones; with reset they are built anew.</summary>
        public static void InitializeSecuritiesByForPolicy(SecurityPolicy policy, bool reset)
        {
            if (reset)
                policy.SecuritiesBy.Clear();
            foreach (var t in ClassesByIdRegistry.IdByType.Keys.Where(t => typeof(ISByDef).IsAssignableFrom(t) && !t.IsAbstract))
                if (!policy.SecuritiesBy.Any(s => s.Name == t.Name))
                    policy.SecuritiesBy.Add(new SByDefForPolicy { Owner = policy, Name = t.Name });
        }
    }
}
