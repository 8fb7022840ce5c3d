/*
 * Modules derive from SecurityPolicyInitializer to add their default policies to a shared
 * container, and OnInitRole runs each of their AdminPolicies actions with the
 * administrator-without-SBY code, its description and empty notes. DefSecurityPoliciesContainer
 * keeps the policies in a list and tracks one current policy. DefinPolicy or SetCurrentPolicy must
 * run before any AddPolicyRight or ExcludePolicyRight call, because those act only on the current
 * policy. The rights come from the functional rights container of type T, filtered by category or
 * right value, and are added to or removed from the current policy's FunctionalRights set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A module's default policies; its admin policies also make up the administrator policy without SBY.</summary>
    public abstract class SecurityPolicyInitializer : IDefSecurityPolicyInitializer
    {
        public const string ADMIN_WITHOUT_SBY = "CT_NOSBY_A";

        protected SecurityPolicyInitializer(IDefSecurityPoliciesContainer defContainer)
        {
            Container = defContainer;
        }

        protected IDefSecurityPoliciesContainer Container { get; }

        /// <summary>
        /// An empty default, so OnInitRole does nothing unless a module overrides this.
        /// </summary>
        protected virtual IEnumerable<Action<string, string, string>> AdminPolicies => Enumerable.Empty<Action<string, string, string>>();

        public virtual void OnInitRole()
        {
            foreach (var adminPolicy in AdminPolicies)
                adminPolicy(ADMIN_WITHOUT_SBY, SR.RoleDescr_AdminWithoutSby, "");
        }
    }

    /// <summary>The default policies as the initializers define them; rights go to the policy defined or set last.</summary>
    public class DefSecurityPoliciesContainer : IDefSecurityPoliciesContainer
    {
        private readonly List<SecurityPolicy> _policies = new List<SecurityPolicy>();
        private SecurityPolicy _current;

        public void DefinPolicy(string code, string description = null, string notes = null)
        {
            SetCurrentPolicy(code);
            // The first non-null description and notes are kept: DefinPolicy("X", "A") and then
            // DefinPolicy("X", "B") leaves "A", while DefinPolicy("X") and then DefinPolicy("X",
            // "B") gives "B".
            _current.Description = _current.Description ?? description;
            _current.Notes = _current.Notes ?? notes;
        }

        /// <summary>A policy not defined yet is added, so a module can add rights to a policy another module defines.</summary>
        public void SetCurrentPolicy(string code)
        {
            // Codes stay unique in the list, because a policy is added only when no policy has
            // that code.
            _current = _policies.FirstOrDefault(p => p.Code == code);
            if (_current == null)
                _policies.Add(_current = new SecurityPolicy { Code = code });
        }

        public void AddPolicyRight<T>() where T : IFunctionalRightsContainer => AddRights<T>(r => true);

        public void AddPolicyRight<T>(FunctionalRightCategory category) where T : IFunctionalRightsContainer => AddRights<T>(r => r.SimpleRight.Category == category);

        public void AddPolicyRight<T>(int rightCodeValue) where T : IFunctionalRightsContainer => AddRights<T>(r => r.SimpleRight.Value == rightCodeValue);

        /// <summary>
        /// Removes only T's rights with this value from the current policy, and a later
        /// AddPolicyRight can add them back.
        /// </summary>
        public void ExcludePolicyRight<T>(int rightCodeValue) where T : IFunctionalRightsContainer
            => Current.FunctionalRights.ExceptWith(Rights<T>().Where(r => r.SimpleRight.Value == rightCodeValue).ToList());

        /// <summary>
        /// Returns the container's own list, so callers see, and can change, the policies it holds.
        /// </summary>
        public IList<SecurityPolicy> GetDefPolicies() => _policies;

        private void AddRights<T>(Func<FunctionalRight, bool> filter) => Current.FunctionalRights.UnionWith(Rights<T>().Where(filter));

        private static IEnumerable<FunctionalRight> Rights<T>() => FunctionalRightsContainer.GeInstByType(typeof(T)).GetFunctionalRights();

        /// <summary>
        /// Throws when no policy has been defined or set yet.
        /// </summary>
        private SecurityPolicy Current => _current ?? throw new InvalidOperationException("No policy is defined yet.");
    }
}
