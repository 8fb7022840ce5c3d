/*
 * Counts account authorisations by status and by whether any letter lists them, and builds letters
 * from sets of authorisations. Sets come from an entity filter, a list of ids, or a LetterRule.
 * For a rule, AccAuthProcessor selects the matching authorisations, may split them by account,
 * operation type and employee group, and passes each batch to GenerateLetters. Each
 * GenerateLetters call works inside one DoInTransaction callback. It may delete the rule's draft
 * letters, then makes one letter per branch, company and delegator set, numbers letters within the
 * UTC day, and returns one pack code shared by all of them.
 */
namespace BRADEREX.AccAuthorization.BL.Letters;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using FastEnumUtility;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune.IdGenerators;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using SR = BRADEREX.AccAuthorization.BL.SR;

public static partial class LetterGenerator
{
    /// <summary>
    /// Read from the container on every access. When true, both the filter and id-list overloads
    /// keep only Validated authorisations.
    /// </summary>
    private static bool IsAllowLettersOnlyForValidatedAuth =>
        IocContainer.Get<AllowLettersOnlyForValidatedAuthSettings>().Value;

    /// <summary>
    /// Projects to Id before Count, so only the matching rows are counted and no entities are
    /// loaded.
    /// </summary>
    public static int AccAuthByStatusCnt(AccAuthStatus status)
    {
        return IocContainer.Get<IRepository<AccAuth, long>>().Queryable.Where(accAuth => accAuth.Status == status)
            .Select(accAuth => accAuth.Id).Count();
    }

    /// <summary>
    /// Every AccAuthStatus value is present in the result. Statuses with no rows are added with 0,
    /// so if only Validated has 3 rows the result holds Validated=3 and 0 for every other value.
    /// </summary>
    public static Dictionary<AccAuthStatus, int> AccAuthByStatusCntAll()
    {
        var repAccAuth = IocContainer.Get<IRepository<AccAuth, long>>();
        var cnt = repAccAuth.Queryable.GroupBy(accAuth => accAuth.Status).Select(accAuthStatusGroup =>
            new KeyValuePair<AccAuthStatus, int>(accAuthStatusGroup.Key, accAuthStatusGroup.ToList().Count)).ToDictionary(pair => pair.Key, pair => pair.Value);
        foreach (var status in FastEnum.GetValues<AccAuthStatus>().Where(status => !cnt.ContainsKey(status)))
            cnt.Add(status, 0);
        return cnt;
    }

    /// <summary>
    /// The subquery checks only each letter's Authorisations collection, not CncAuthorisations.
    /// With true it counts authorisations listed by at least one letter; with false it counts those
    /// listed by none.
    /// </summary>
    private static int AccAuthLettersCnt(bool withWithoutFlag)
    {
        var repoAccAuths = IocContainer.Get<IAccAuthRepository>();
        var repoLetters = IocContainer.Get<IRepository<AccAuthLetter, long>>();
        return repoAccAuths.Queryable
            .Where(accAuth => repoLetters.Queryable
                                  .Where(letter => letter.Authorisations.Contains(accAuth))
                                  .Select(letter => letter.Id)
                                  .Any() == withWithoutFlag)
            .Select(accAuth => accAuth.Id).Count();
    }

    /// <summary>
    /// Thin wrapper over AccAuthLettersCnt with the "no letter" flag.
    /// </summary>
    public static int AccAuthWithNoLettersCnt()
    {
        return AccAuthLettersCnt(false);
    }

    /// <summary>
    /// Thin wrapper over AccAuthLettersCnt with the "has letter" flag.
    /// </summary>
    public static int AccAuthWithLettersCnt()
    {
        return AccAuthLettersCnt(true);
    }

    /// <summary>
    /// Uses the same subquery as AccAuthLettersCnt(false) but loads the entities instead of
    /// counting them.
    /// </summary>
    public static IList<AccAuth> AccAuthWithNoLetters()
    {
        var repoAccAuths = IocContainer.Get<IAccAuthRepository>();
        var repoLetters = IocContainer.Get<IRepository<AccAuthLetter, long>>();
        return repoAccAuths.Queryable
            .Where(accAuth => !repoLetters.Queryable
                                  .Where(letter => letter.Authorisations.Contains(accAuth))
                                  .Select(letter => letter.Id)
                                  .Any())
            .ToList();
    }

    /// <summary>
    /// Loads the rule without eager loading and defers to the LetterRule overload, which returns an
    /// empty array when the rule is null.
    /// </summary>
    public static IReadOnlyCollection<long> GenerateLettersByRule(int ruleId,
        Expression<Func<AccAuth, bool>> additionalFilter = null)
    {
        return GenerateLettersByRule(IocContainer.Get<IRepository<LetterRule, int>>().Get(ruleId, EagerLoadingMode.None),
            additionalFilter);
    }

    /// <summary>
    /// Each batch the processor yields becomes one GenerateLetters call, so the result holds one
    /// pack code per batch. retIds is filled inside the callback.
    /// </summary>
    public static IReadOnlyCollection<long> GenerateLettersByRule(LetterRule rule,
        Expression<Func<AccAuth, bool>> additionalFilter = null)
    {
        List<long> retIds = new List<long>();

        if (rule == null)
            return Array.Empty<long>();

        var accAuthProcessor = new AccAuthProcessor(rule, additionalFilter);

        accAuthProcessor.PrepareDelegationsForLetters(delegations =>
        {
            retIds.Add(GenerateLetters(delegations, rule, out _));
        });

        return retIds;
    }

    /// <summary>
    /// With the setting on, only the Validated status is checked here. With it off,
    /// NoApprovalNeeded is used as the filter instead. The filtered list then goes to the rule-less
    /// overload.
    /// </summary>
    public static long GenerateLetters(EntityFilterParameters filter, out string warnMessage)
    {
        var repoAccAuths = IocContainer.Get<IAccAuthRepository>();

        List<AccAuth> allAccAuths;
        if (IsAllowLettersOnlyForValidatedAuth)
            allAccAuths = repoAccAuths.GetByFilter(filter).Where(aa => aa.Status == AccAuthStatus.Validated).ToList();
        else
            allAccAuths = repoAccAuths.GetByFilter(filter).Where(repoAccAuths.NoApprovalNeeded).ToList();

        var lettersPackCode = GenerateLetters(allAccAuths, out warnMessage);

        return lettersPackCode;
    }

    /// <summary>
    /// Ids are resolved one at a time through Get. Ids that return null or need approval are
    /// dropped, and the Validated check is added on top when the setting is on. The sequence stays
    /// lazy until one of the ToList calls in the ternary runs.
    /// </summary>
    public static long GenerateLetters(IEnumerable<long> accAuthIdList, out string warnMessage)
    {
        var repoAccAuths = IocContainer.Get<IAccAuthRepository>();
        var allAccAuths = accAuthIdList.Select(id => repoAccAuths.Get(id, EagerLoadingMode.None))
            .Where(accAuth => accAuth != null && repoAccAuths.NoApprovalNeeded(accAuth));

        var lettersPackCode = GenerateLetters(
            IsAllowLettersOnlyForValidatedAuth
                ? allAccAuths.Where(aa => aa.Status == AccAuthStatus.Validated).ToList()
                : allAccAuths.ToList(),
            out warnMessage);
        return lettersPackCode;
    }

    /// <summary>
    /// With no rule there is no draft deletion and no rule description, and branch and company
    /// always come from each authorisation.
    /// </summary>
    public static long GenerateLetters(IEnumerable<AccAuth> accAuths, out string warnMessage)
    {
        return GenerateLetters(accAuths, rule: null, out warnMessage);
    }

    /// <summary>
    /// The pack code is taken before the transaction starts. An empty input still returns a fresh
    /// code even though no letter is created.
    /// </summary>
    public static long GenerateLetters(IEnumerable<AccAuth> accAuths, LetterRule rule, out string warnMessage)
    {
        var warn = string.Empty;

        var repLetters = IocContainer.Get<IRepository<AccAuthLetter, long>>();

        var lettersPackCode = LongIdGenerator.GetNext();

        // Materialised once because the set is enumerated by the draft loop, by GroupBy and again
        // for the warning count.
        var accAuthsRo = accAuths.AsReadOnlyCollection();

        IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
        {
            #region Delete draft letters that AccAuth is present in them

            // Runs only when a rule is given and its DeleteDraftLetters flag is set. A draft is a
            // letter of the same rule that is not sent, confirmed by the bank, archived or
            // inconsistent, and that lists this authorisation.
            if (rule?.DeleteDraftLetters ?? false)
            {
                foreach (var accauth in accAuthsRo)
                {
                    var drafts = repLetters.Queryable.Where(letter =>
                                                            letter.ByRule == rule &&
                                                            !letter.Sent &&
                                                            !letter.ConfirmedByBank &&
                                                            !letter.Archived &&
                                                            !letter.Inconsistent &&
                                                            letter.Authorisations.Contains(accauth))
                                                            .Select(letter => letter.Id)
                                                            .ToList();
                    if (drafts.Count != 0)
                        foreach (var letter in drafts)
                        {
                            repLetters.Delete(letter);
                        }
                }
            }

            #endregion

            // The next number continues from the highest trailing segment among today's letters.
            // For example, numbers ending in _7 and _12 give 12, so the next letter gets 13. Blank
            // numbers count as 0, and a tail that is not numeric makes Convert.ToInt32 throw
            // inside the transaction.
            var maxSequentialNumber = 0;
            var todayStart = DateTimeHelper.UtcToday;
            var tomorrowStart = todayStart.AddDays(1);
            // The Any check guards the Max call, which throws on an empty sequence.
            if (repLetters.Queryable.Any(letter => letter.CreationDate >= todayStart && letter.CreationDate < tomorrowStart))
                maxSequentialNumber = repLetters.Queryable.Where(letter => letter.CreationDate >= todayStart && letter.CreationDate < tomorrowStart)
                    .Select(letter => letter.Number)
                    .AsEnumerable()
                    .Max(num =>
                    {
                        return string.IsNullOrWhiteSpace(num)
                            ? 0
                            : Convert.ToInt32(num.Split('_').Last());
                    });

            // Parsed as (rule?.DescForLetters ?? false) ? rule.Description : empty. The rule's
            // description is used only when a rule exists and asks for it; otherwise an empty
            // string later yields the per-branch description.
            var newDescription = rule?.DescForLetters ?? false ? rule.Description : string.Empty;

            // Any matching authorisation, whether of the main branch or of one listed in
            // rule.Branches, is filed under rule.Branch, so they share one letter; companies work
            // the same way. Otherwise Company2Auth is looked up by owner id and may be null.
            // Delegator ids are sorted ascending and then joined in reverse, so 3, 5, 9 gives "9 5
            // 3". Aggregate has no seed, so an authorisation with no delegators throws.
            var groups = accAuthsRo.GroupBy(auth => new
                {
                    // First partition by Branch. Want to send 1 letter for each Branch
                    // If letter for the specific branch - set branch param explicitly
                    Branch = (rule?.Branch != null && 
                        (rule.Branch.Id == auth.Account.Master.Branch.Id ||
                        rule.Branches.Any(c => c.Id == auth.Account.Master.Branch.Id))
                        ? rule.Branch
                        : auth.Account.Master.Branch),
                    Company = rule?.Company != null && 
                        (rule.Company.Master.Id == auth.Account.Master.AccOwner.Id ||
                        rule.Companies.Any(c => c.Master.Id == auth.Account.Master.AccOwner.Id)) 
                        ? rule.Company
                        : IocContainer.Get<IRepository<Company2Auth, int>>()
                            .Get(auth.Account.Master.AccOwner.Id, EagerLoadingMode.None),
                    Delegators = auth.Delegators.OrderBy(emp => emp.Id)
                        .Select(emp => emp.Id.ToStringInvariant()).AsEnumerable()
                        .Aggregate((expr, next) => next + " " + expr)
                })
                .ToList();

            // Groups without a company are skipped here and reported in the warning. Within a
            // letter, cancelled authorisations go to CncAuthorisations and all others to
            // Authorisations. The sequence number is incremented per letter in group order, so
            // with a maximum of 12 two letters get 13 and 14.
            var letters = groups
                .Where(gr => gr.Key.Company != null)
                .Select(myGroup =>
                {
                    var letter = new AccAuthLetter
                    {
                        Description = string.IsNullOrEmpty(newDescription)
                            ? (SR.Letter_ToBranch + " " + myGroup.Key.Branch.Description)
                            : newDescription,
                        CreationDate = DateTimeHelper.UtcNow,
                        LetterPackCode = lettersPackCode,
                        Authorisations =
                            new HashSet<AccAuth>(
                                myGroup.Where(aa => aa.Status != AccAuthStatus.Cancelled)),
                        CncAuthorisations = new HashSet<AccAuth>(myGroup
                            .Where(aa => aa.Status == AccAuthStatus.Cancelled)),
                        Recipient = myGroup.Key.Branch.Code,
                        Sender = myGroup.Key.Company.Master.Code,
                        Number = myGroup.Key.Company.Master.Code + "_"
                                 + myGroup.Key.Branch.Code + "_"
                                 + DateTimeHelper.UtcToday.ToString("ddMMyyyy", Cult.Cur()) + "_"
                                 + (++maxSequentialNumber).ToStringInvariant(),
                        ByRule = rule,
                    };
                    return letter;
                })
                .ToList();

            #region Process not enough info

            // The warning gives the count of skipped authorisations and the total input count.
            if (groups.Any(gr => gr.Key.Company == null))
            {
                var notEnoughInfo = groups.Where(gr => gr.Key.Company == null).SelectMany(gr => gr);
                warn = string.Format(Cult.Inv(),
                    SR.AccAuthLetterConnotCreateForCmpWoBRADEREX,
                    notEnoughInfo.Count().ToStringInvariant(),
                    accAuthsRo.Count.ToStringInvariant());
            }

            #endregion

            // Tricky, NHIB interpetes ByRule as child and fully updates AccAuthLetter as a child of LetterRule
            repLetters.Update(letters);
        });

        // Side effects
        warnMessage = warn;

        // Callers use this code to find every letter created by this call.
        return lettersPackCode;
    }

    private partial class AccAuthProcessor
    {
        /// <summary>
        /// Holds the rule and its filters for PrepareDelegationsForLetters.
        /// </summary>
        private readonly LetterRule _rule;
        private readonly Expression<Func<AccAuth, bool>> _additionalFilter;
        private readonly Func<Account2Auth, bool> _cmpExprAcc;
        private readonly Func<Account2Auth, bool> _brnExprAcc;
        /// <summary>
        /// These four fields, together with _accExpr, _empExpr and _additionalFilter, are merged by
        /// CombineExpression into one predicate for the database query.
        /// </summary>
        private readonly Expression<Func<AccAuth, bool>> _cmpExpr;
        private readonly Expression<Func<AccAuth, bool>> _brnExpr;
        private readonly Expression<Func<AccAuth, bool>> _accExpr;
        private readonly Expression<Func<AccAuth, bool>> _operExpr;
        private readonly Expression<Func<AccAuth, bool>> _empExpr;

        /// <summary>
        /// Calls action once with all selected authorisations, or once per partition when any
        /// separation flag is set, so each call yields its own pack code upstream.
        /// </summary>
        public void PrepareDelegationsForLetters(Action<IEnumerable<AccAuth>> action)
        {
            #region Load Delegations list by Rule

            var repoAccAuths = IocContainer.Get<IAccAuthRepository>();
            // Uses CacheMode.Ignore, so the session does not read results from NHibernate's
            // second-level cache.
            var repoAccAuthsQuery = IocContainer.Get<IRepositoryExtended<AccAuth, long>>().Queryable.NCacheMode(CacheMode.Ignore);

            // These checks run in memory after AsEnumerable. With AddCancelledInfo, a cancelled
            // authorisation is kept only while the bank has not been told of the cancellation, and
            // others must need no approval. Without it, only NoApprovalNeeded applies.
            Func<AccAuth, bool> accAuthFilter = _rule.AddCancelledInfo
                ? x => (x.Status != AccAuthStatus.Cancelled && repoAccAuths.NoApprovalNeeded(x)) ||
                       (x.Status == AccAuthStatus.Cancelled && !repoAccAuths.BankInformedOnCancellation(x))
                : x => repoAccAuths.NoApprovalNeeded(x);

            // The combined predicate runs in the database and accAuthFilter runs on the loaded
            // rows. The sequence is lazy until action or GroupBy enumerates it.
            var accAuthsAll = repoAccAuthsQuery.Where(
                    NullExrpessionExtension.CombineExpression(new[] { _accExpr, _cmpExpr, _brnExpr, _operExpr, _empExpr, _additionalFilter })
                )
                .AsEnumerable()
                .Where(accAuthFilter);

            #endregion

            // With no separation flag set there is a single batch, hence one letter pack.
            if (!_rule.AccSeparate && !_rule.OperSeparate && !_rule.GroupSeparate)
            {
                action.Invoke(accAuthsAll);

                return;
            }

            #region Separate by Account and Branch and Operation Type and Group

            // The key is an anonymous object holding only the chosen properties. Anonymous types
            // compare by value, so each distinct combination forms one batch. For example,
            // AccSeparate plus OperSeparate over two accounts and two operation types gives up to
            // four batches.
            accAuthsAll.GroupBy(acc => _rule.AccSeparate && _rule.OperSeparate && _rule.GroupSeparate
                    ? new { acc.Account, acc.OperationType, acc.EmpGroup } as object
                    : _rule.AccSeparate && _rule.OperSeparate
                        ? new { acc.Account, acc.OperationType }
                        : _rule.AccSeparate && _rule.GroupSeparate
                            ? new { acc.Account, acc.EmpGroup }
                            : _rule.OperSeparate && _rule.GroupSeparate
                                ? new { acc.OperationType, acc.EmpGroup }
                                : _rule.AccSeparate
                                    ? new { acc.Account }
                                    : _rule.OperSeparate
                                        ? new { acc.OperationType }
                                        : _rule.GroupSeparate
                                            ? new { acc.EmpGroup } as object
                                            : null)
                .ToList().ForEach(action);

            #endregion
        }
    }
}
