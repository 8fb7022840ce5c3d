namespace BRADEREX.AccAuthorization.BL.Letters;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;

public static partial class LetterGenerator
{
    /// <summary>
    /// New letters by the letter's rule for the current delegations of the accounts the letter covered (its
    /// authorisations and cancelled ones); the ids of the new letter packs.
    /// </summary>
    public static IReadOnlyCollection<long> RegenerateLettersByRule(AccAuthLetter letter)
    {
        var accIds = letter.Authorisations.Concat(letter.CncAuthorisations).Select(a => a.Account.Id).Distinct().ToList();
        return GenerateLettersByRule(letter.ByRule, x => accIds.Contains(x.Account.Id));
    }

    private partial class AccAuthProcessor
    {
        /// <summary>
        /// The rule's selections as filters on the delegations: its main company and subsidiaries, its main branch and
        /// dependant branches, and, where "Multiple" is chosen, its accounts, operations and delegatee groups. An empty
        /// selection adds no filter.
        /// </summary>
        public AccAuthProcessor(LetterRule rule, Expression<Func<AccAuth, bool>> additionalFilter)
        {
            _rule = rule;
            _additionalFilter = additionalFilter;

            var cmpIds = rule.Companies.Select(c => c.Id).Concat(rule.Company == null ? new int[0] : new[] { rule.Company.Id }).Distinct().ToList();
            if (cmpIds.Count > 0)
            {
                _cmpExprAcc = acc => cmpIds.Contains(acc.Master.AccOwner.Id);
                _cmpExpr = x => cmpIds.Contains(x.Account.Master.AccOwner.Id);
            }

            var brnIds = rule.Branches.Select(b => b.Id).Concat(rule.Branch == null ? new int[0] : new[] { rule.Branch.Id }).Distinct().ToList();
            if (brnIds.Count > 0)
            {
                _brnExprAcc = acc => brnIds.Contains(acc.Master.Branch.Id);
                _brnExpr = x => brnIds.Contains(x.Account.Master.Branch.Id);
            }

            if (rule.AccAll == SelectionType.Multiple)
            {
                var accIds = rule.Accounts.Select(a => a.Id).ToList();
                _accExpr = x => accIds.Contains(x.Account.Id);
            }

            if (rule.OperAll == SelectionType.Multiple)
            {
                var operIds = rule.Operations.Select(o => o.Id).ToList();
                _operExpr = x => operIds.Contains(x.OperationType.Id);
            }

            if (rule.GroupAll == SelectionType.Multiple)
            {
                var groupIds = rule.DelegateeGroups.Select(g => g.Id).ToList();
                _empExpr = x => groupIds.Contains(x.EmpGroup.Id);
            }
        }
    }
}
