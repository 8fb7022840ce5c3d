/*
 * Keeps stored security policies and functional rights in step with what the code defines. The
 * rights repository derives the defined rights from every concrete, closed rights container in the
 * class registry; its synchronization deletes stored rights that are no longer defined and creates
 * or refreshes the rest. The policies repository removes dropped rights from policies and copies
 * each default policy's description, notes and rights onto the stored policy with the same code.
 * The policy synchronization reads rights from the database, so those rights must be synchronized
 * first.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    public interface ISecurityPoliciesRepository : IRepositoryExtended<SecurityPolicy, long>
    {
        /// <summary>Stores the default policies the modules' initializers define: new ones are added, the rights of the others are set again.</summary>
        void SynchronizeDefaultSecPoliciesWithDB();
        /// <summary>Drops from the stored policies the rights no module defines any more, so that the rights' synchronization can delete them.</summary>
        void MigrateData();
    }

    public class SecurityPoliciesRepository : RepositoryExtended<SecurityPolicy, long>, ISecurityPoliciesRepository
    {
        public void MigrateData()
        {
            var defined = FunctionalRightRepository.GetDefinedRights();
            foreach (var policy in Queryable.ToList())
            {
                var stale = policy.FunctionalRights.Where(r => !defined.ContainsKey(r.Id)).ToList();
                // Only policies that hold at least one stale right are updated.
                if (stale.Count == 0)
                    continue;
                policy.FunctionalRights.ExceptWith(stale);
                Update(policy);
            }
        }

        public void SynchronizeDefaultSecPoliciesWithDB()
        {
            // The initializers share the operation's container.
            var container = IocContainer.Get<IDefSecurityPoliciesContainer>();
            // Every initializer runs first, so the shared container holds the default policies
            // before they are read.
            foreach (var initializer in IocContainer.GetAll<IDefSecurityPolicyInitializer>())
                initializer.OnInitRole();
            var rights = IocContainer.Get<IFunctionalRightRepository>().Queryable.ToList().ToDictionary(r => r.Id);
            // Duplicate codes among stored policies make ToDictionary throw.
            var stored = Queryable.ToList().ToDictionary(p => p.Code);
            foreach (var def in container.GetDefPolicies())
            {
                // A default whose code is not stored is saved as a new policy. Otherwise the
                // stored policy is changed in place, and fields such as IsGlobal and IsDenyOnly
                // keep their stored values.
                var policy = stored.TryGetValue(def.Code, out var p) ? p : def;
                policy.Description = def.Description;
                policy.Notes = def.Notes;
                // Rights are mapped by id to their stored instances; a default right not yet in
                // the database is silently dropped.
                var defRights = def.FunctionalRights.Select(r => rights.TryGetValue(r.Id, out var db) ? db : null).Where(r => r != null).ToList();
                policy.FunctionalRights.Clear();
                policy.FunctionalRights.UnionWith(defRights);
                Update(policy);
            }
        }
    }

    public class FunctionalRightRepository : RepositoryExtended<FunctionalRight, string>, IFunctionalRightRepository
    {
        /// <summary>
        /// Abstract and open generic containers are skipped; a right id produced by several
        /// containers is kept once, with the first one seen.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<string, FunctionalRight> GetDefinedRights() => ClassesByIdRegistry.IdByType.Keys
                .Where(t => typeof(FunctionalRightsContainer).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                .SelectMany(t => FunctionalRightsContainer.GeInstByType(t).GetFunctionalRights())
                .GroupBy(r => r.Id).ToDictionary(g => g.Key, g => g.First());

        public void SynchronizeDefinedFunctionalRightsWithDB()
        {
            var defined = GetDefinedRights();
            var stored = Queryable.ToList();
            // Stale rights are deleted before the loop, which then creates each missing right with
            // its id or refreshes the stored one.
            Delete(stored.Where(r => !defined.ContainsKey(r.Id)).ToList());
            foreach (var right in defined.Values)
            {
                var db = stored.FirstOrDefault(r => r.Id == right.Id) ?? new FunctionalRight { Id = right.Id };
                db.Code = right.SimpleRight.Name;
                // The node name and the right name are joined by a colon and a space, for example
                // "Users: Read".
                db.Description = right.NodeName + ": " + right.Name;
                db.RightType = right.RightType;
                Update(db);
            }
        }
    }
}
