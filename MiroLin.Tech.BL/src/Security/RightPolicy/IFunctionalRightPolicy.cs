/*
 * Defines how a policy judges a call's entities against functional rights, and a policy that needs
 * every listed right. It resolves each right id to its container and simple right, asks the
 * processor about that right, and stops at the first one not granted.
 */
namespace MiroLin.Tech.BL.Security.RightPolicy
{
    public interface IFunctionalRightPolicy
    {
        FunctionalRightPolicyResult Enforce(object entities, IFunctionalRightProcessor processor = null);
    }
}

namespace MiroLin.Tech.BL.Security.RightPolicy
{
    /// <summary>Grants when the user holds every right of the list (right ids as FunctionalRightExpressions2Ids gives them).</summary>
    public class RequireAllFunctionalRightPolicy : IFunctionalRightPolicy
    {
        private readonly System.Collections.Generic.IReadOnlyCollection<string> _rightIds;

        public RequireAllFunctionalRightPolicy(System.Collections.Generic.IEnumerable<string> rightIds)
        {
            // The ids are copied into a list once, so enforcing the policy never re-runs a lazy
            // sequence.
            _rightIds = System.Linq.Enumerable.ToList(rightIds);
        }

        public FunctionalRightPolicyResult Enforce(object entities, IFunctionalRightProcessor processor = null)
        {
            processor = processor ?? MiroLin.BL.IocContainer.Get<IFunctionalRightProcessor>();
            foreach (var id in _rightIds)
            {
                var right = FunctionalRightsContainer.FunctionalRightById(id);
                // An id that no container defines counts as not granted, so an unknown right fails
                // the policy instead of being skipped.
                if (right == null || !processor.IsRightGranted(right.RightsContainer.GetType(), right.SimpleRight.GetType(), entities).Granted)
                    return FunctionalRightPolicyResultHlp.Violation(SR.FR_FailedMessage);
            }
            return FunctionalRightPolicyResultHlp.NoViolation;
        }
    }
}
