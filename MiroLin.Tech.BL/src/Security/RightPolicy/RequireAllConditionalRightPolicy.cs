/*
 * Checks, for each entity, a list of rights, each guarded by a function that decides whether the
 * right applies to that entity. A non-negative entry fails when its right is not granted, and a
 * negative entry fails when it is granted. The first failure returns a violation; with no failure,
 * or nothing to check, the result is no violation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Security.RightPolicy
{
    /// <summary>
    /// Grants when, for every entity, each listed right that its check function asks to check is held
    /// (or, when negative, is not held).
    /// </summary>
    public class RequireAllConditionalRightPolicy : IFunctionalRightPolicy
    {
        private readonly IReadOnlyCollection<(string frId, Func<IEntity, CheckRightsMode> checkOutlook, bool negative)> _requiredFRs;

        public RequireAllConditionalRightPolicy(IReadOnlyCollection<(string frId, Func<IEntity, CheckRightsMode> checkOutlook, bool negative)> requiredFRs)
        {
            _requiredFRs = requiredFRs ?? throw new ArgumentNullException(nameof(requiredFRs));
        }

        public FunctionalRightPolicyResult Enforce(object entities, IFunctionalRightProcessor processor = null)
        {
            processor = processor ?? IocContainer.Get<IFunctionalRightProcessor>();
            // A single entity becomes a one-element array, and a collection keeps only its IEntity
            // items, so an empty collection checks nothing and passes. Anything else, null
            // included, is checked once as a null entity, which every check function must accept;
            // the repository's create check treats null as a new entity.
            var list = entities is IEntity one ? new[] { one } : (entities as IEnumerable)?.OfType<IEntity>().ToArray() ?? new IEntity[] { null };
            foreach (var entity in list)
                foreach (var (frId, checkOutlook, negative) in _requiredFRs)
                {
                    if (checkOutlook(entity) == CheckRightsMode.NoCheck)
                        continue;
                    // An id that no container defines resolves to null and counts as not granted.
                    var right = FunctionalRightsContainer.FunctionalRightById(frId);
                    var granted = right != null && processor.IsRightGranted(right.RightsContainer.GetType(), right.SimpleRight.GetType(), entity).Granted;
                    if (granted == negative)
                        return FunctionalRightPolicyResultHlp.Violation(SR.FR_FailedMessage);
                }
            return FunctionalRightPolicyResultHlp.NoViolation;
        }
    }
}
