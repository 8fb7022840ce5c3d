using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>The policies' security-by settings.</summary>
    public static class SecurityManagerEx
    {
        /// <summary>The kinds of security-by definition (the ISByDef classes): each one's name, as a policy's SecuritiesBy names it,
        /// with the type of the records it grants (its Ent).</summary>
        public static IEnumerable<Tuple<string, Type>> GetDefs() =>
            ClassesByIdRegistry.IdByType.Keys.Where(t => typeof(ISByDef).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => Tuple.Create(t.Name, t.GetProperty(nameof(ISByDef.Ent)).PropertyType));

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
