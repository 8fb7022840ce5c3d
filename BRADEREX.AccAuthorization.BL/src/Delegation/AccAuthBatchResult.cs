/*
 * Holds the outcome of a batch of delegations: the completed ones, and each failed one mapped to
 * its validation results.
 */
using MiroLin.BL;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public class AccAuthBatchResult
    {
        public IList<AccAuth> DelegationsCompleted { get; } = new List<AccAuth>();

        public Dictionary<AccAuth, IReadOnlyCollection<IValidationResult>> DelegationsFailed { get; } = new Dictionary<AccAuth, IReadOnlyCollection<IValidationResult>>();
    }
}
