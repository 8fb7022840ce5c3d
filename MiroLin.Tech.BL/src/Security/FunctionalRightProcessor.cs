/*
 * Decides whether the current user may run a method or hold a functional right, using policies
 * registered per type and method pair and the rights granted in the user session. CanExecut finds
 * the policy list for a calling type and method through a global memoized lookup and runs each
 * policy's Enforce, which can call back into IsRightGranted on the same instance. IsRightGranted
 * finds the right within a container type and honours temporarily enabled rights. For user-managed
 * rights it checks session grants, deny-only policy conditions per entity and a main right, then
 * may start an XEye ticket check. Instance fields such as _doXEyeCheck, _onCheckRes and
 * _strictDeny carry state across these nested calls, while the two enabler classes change
 * CheckEnabled and TempEnabledRights for the lifetime of a disposable scope.
 */
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.XEye;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Security
{
    public class FunctionalRightProcessor : IFunctionalRightProcessor
    {
        /// <summary>
        /// Set only inside InitImpl's lock, after the definers are resolved; Init reads it without
        /// the lock as a fast path.
        /// </summary>
        private static bool _dataInited;

        /// <summary>
        /// Registry filled through AddMethodPolicy; each list keeps policies in the order they were
        /// added, which is the order CanExecut enforces them.
        /// </summary>
        private static readonly IDictionary<MethodDescr, List<IFunctionalRightPolicy>> _data = new Dictionary<MethodDescr, List<IFunctionalRightPolicy>>();

        /// <summary>
        /// Memoized per calling type and method. It first tries each interface of the calling type
        /// that the method's declaring type is assignable from, stopping at the first with an
        /// entry, then falls back to the calling type itself. Null means no policies, which
        /// CanExecut treats as no violation.
        /// </summary>
        private static readonly Func<Type, MethodInfo, IReadOnlyList<IFunctionalRightPolicy>> _policesForMethod = CacheHelper.MemoizeGlobal<Type, MethodInfo, IReadOnlyList<IFunctionalRightPolicy>>((callingType, method) =>
        {
            var decType = method.DeclaringType;
            // When several interfaces match, the order returned by GetInterfaces decides which
            // registered entry wins.
            var intfs = callingType.GetInterfaces().Where(i => decType.IsAssignableFrom(i));
            List<IFunctionalRightPolicy> res = null;

            foreach (var intf in intfs)
            {
                if (_data.TryGetValue(new MethodDescr(intf, method), out res)) break;
            }

            // Reached only when no interface entry was found, so an interface registration takes
            // precedence over one for the concrete type.
            if (res == null) _data.TryGetValue(new MethodDescr(callingType, method), out res);

            return res;
        }, "FunctionalRightProcessor#_policesForMethod", true);
        /// <summary>
        /// Registry key; two keys are equal only when both the Type and the MethodInfo compare
        /// equal with ==.
        /// </summary>
        internal readonly struct MethodDescr : IEquatable<MethodDescr>
        {
            public readonly Type ConfiguredType;
            public readonly MethodInfo Method;

            public MethodDescr(Type configuredType, MethodInfo method)
            {
                ConfiguredType = configuredType;
                Method = method;
            }

            public override int GetHashCode()
            {
                // Multiplication binds tighter than XOR, so this is (type hash * 31) ^ method
                // hash; for hashes 2 and 5 that gives 62 ^ 5 = 59.
                return ConfiguredType.GetHashCode() * 31 ^ Method.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (obj is MethodDescr)
                {
                    var rr = (MethodDescr)obj;
                    return Equals(rr);
                }
                return false;
            }

            public bool Equals(MethodDescr other)
            {
                return ConfiguredType == other.ConfiguredType && Method == other.Method;
            }
        }

        /// <summary>
        /// Set by CanExecut for the duration of its policy loop so that IsRightGranted calls made
        /// from inside Enforce see it; reset to false in CanExecut's finally.
        /// </summary>
        private bool _doXEyeCheck;

        /// <summary>
        /// Per container type, builds a late-bound delegate for IsRightGranted&lt;T&gt;(Type,
        /// object, bool) closed over that type, so the non-generic overload can dispatch on a
        /// runtime Type.
        /// </summary>
        private static readonly Func<Type, LateBoundMethod> _getIsRightGrantedDelegate = CacheHelper.MemoizeGlobal<Type, LateBoundMethod>(frContainerType => DelegateFactory.Create(TypeReflection.GetMethodOrRaise(typeof(FunctionalRightProcessor), "IsRightGranted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, new[] { typeof(Type), typeof(object), typeof(bool) }, null).MakeGenericMethod(new[] { frContainerType })), "FunctionalRightProcessor#_getIsRightGrantedDelegate", false);

        public FunctionalRightProcessor()
        {
            // Checks start enabled; FrGeneralEnabler switches them off for a scope.
            CheckEnabled = true;
        }

        private static void Init()
        {
            if (_dataInited )
                return;

            InitImpl();
        }

        /// <summary>
        /// Double-checked: the flag is tested again inside the lock, so threads that waited on it
        /// return without resolving the definers a second time.
        /// </summary>
        private static void InitImpl()
        {
            lock (_data)
            {
                if (_dataInited)
                    return;

                // The returned definers are not kept; only resolving them matters before the flag
                // is set.
                IocContainer.GetAll<IFunctionalRightDefiner>();

                _dataInited = true;
            }
        }

        /// <summary>
        /// Appends to the existing list for the key or creates a new one; the same policy added
        /// twice is enforced twice.
        /// </summary>
        internal static void AddMethodPolicy(MethodDescr method, IFunctionalRightPolicy policy)
        {
            List<IFunctionalRightPolicy> policies;

            if (_data.TryGetValue(method, out policies))
            {
                policies.Add(policy);
            }
            else
            {
                _data.Add(method, new List<IFunctionalRightPolicy>() { policy });
            }
        }

        /// <summary>
        /// Runs the policies in order and returns the first result with a violation, or NoViolation
        /// when there are no policies or none object.
        /// </summary>
        public FunctionalRightPolicyResult CanExecut(Type callingType, MethodInfo method, object entities = null, bool doXEyeCheck = false)
        {
            _doXEyeCheck = doXEyeCheck;

            // Init must come before the lookup so that the registry is populated before the
            // memoized lookup first runs.
            Init();

            var policies = _policesForMethod(callingType , method);
            try
            {
                if (policies == null)
                {
                    return FunctionalRightPolicyResultHlp.NoViolation;
                }

                for (int i = 0; i < policies.Count; i++)
                {
                    // The processor passes itself so that a policy can ask IsRightGranted, which
                    // then reads the _doXEyeCheck value set above.
                    var dessision = policies[i].Enforce(entities, this);

                    if (dessision.ViolationOccured)
                    {
                        return dessision;
                    }
                }

                return FunctionalRightPolicyResultHlp.NoViolation;
            }
            finally
            {
                _doXEyeCheck = false;
            }
        }

        //metoduni çalışma öncesindeki policy check'i gerçekleştiririr
        public void CheckExecutionPossibility(Type callingType, MethodInfo method, object entities = null, bool doXEyeCheck = false)
        {
            FunctionalRightPolicyResult result = CanExecut(callingType, method, entities, doXEyeCheck);

            if (result.ViolationOccured)
            {
                // Any violation becomes an exception carrying the policy's message.
                throw new NoFunctionalRightException(result.Message);
            }
        }

        /// <summary>
        /// Shared results with an empty per-entity map, returned for every outcome that has no
        /// entity-specific deny reasons.
        /// </summary>
        private static readonly GrantedRes _grantedRes = new GrantedRes()
        {
            Granted = true,
            PerEntReason = ImmutableDictionary<IEntity, DenyRes>.Empty
        };

        private static readonly GrantedRes _notGrantedRes = new GrantedRes()
        {
            Granted = false,
            PerEntReason = ImmutableDictionary<IEntity, DenyRes>.Empty
        };

        public GrantedRes IsRightsGranted<T>(out IReadOnlyList<Type> absentRights, params Type[] rights)
            where T : FunctionalRightsContainer
        {
            return IsRightsGranted(typeof(T), out absentRights, rights);
        }

        /// <summary>
        /// Checks every right without stopping early, collecting each missing one in input order;
        /// an empty array is granted with an empty list, while null throws ArgumentNullException.
        /// </summary>
        public GrantedRes IsRightsGranted(Type frContainerType, out IReadOnlyList<Type> absentRights, params Type[] rights)
        {
            if (rights == null)
                throw new ArgumentNullException("rights");

            List<Type> absentRights1 = null;

            foreach (var tRight in rights)
            {
                // Goes through the delegate-backed overload with no entities and strictCheck true.
                if (!IsRightGranted(frContainerType, tRight).Granted)
                {
                    (absentRights1 ?? (absentRights1 = new List<Type>())).Add(tRight);
                }
            }

            // The list is allocated only once a right is missing; otherwise the shared empty
            // immutable list is returned.
            absentRights = (IReadOnlyList<Type>)absentRights1 ?? ImmutableList<Type>.Empty;

            if (absentRights.Count != 0)
                return _notGrantedRes;

            return _grantedRes;
        }

        private IEntity _onCheckEntity;
        /// <summary>
        /// Set whenever a right is denied in IsRightGranted; only StartCheckTracking clears it, so
        /// it covers every check since that call.
        /// </summary>
        private bool _strictDeny;
        private IXEyeTicketRepository _xEyeTicketRepo;
        /// <summary>
        /// Gathers per-entity deny reasons written by CheckAllowedByDenyOnlyPolicies during one
        /// IsRightGranted call.
        /// </summary>
        private GrantedRes _onCheckRes;

        public GrantedRes IsRightGranted<T>(Type right, object entities = null, bool strictCheck = true) where T : FunctionalRightsContainer
        {
            // Cleared first so that reasons from an earlier call cannot be returned by this one.
            _onCheckRes = null;

            // Captured at entry and written back in finally, so nested checks leave the flag as
            // this call found it.
            var doXEyeCheck = _doXEyeCheck;

            try
            {
                var t = typeof(T);

                // T must reach FunctionalRightsContainer through a generic direct subclass; the
                // loop stops at that subclass, whose first type argument serves as the entity type
                // when looking up temporary rights.
                while (t.BaseType != typeof(FunctionalRightsContainer))
                {
                    t = t.BaseType;
                }


                // Temporarily enabled rights are granted before Init, the CheckEnabled test and
                // any session lookup.
                if (IsInTempRights(t.GetGenericArguments()[0], right))
                    return _grantedRes;

                Init();

                var funcRight = FunctionalRightsContainer.FunctionalRightByType<T>(right, false);

                switch (funcRight.RightType)
                {
                    case FunctionalRightType.IsAlwaysAllowed:
                        return _grantedRes;
                    case FunctionalRightType.IsAlwaysDenied:

                        _strictDeny = strictCheck;
                        // With checks disabled, even an always-denied right reports as granted.
                        return CheckEnabled ? _notGrantedRes : _grantedRes;

                    case FunctionalRightType.IsManageByUser:
                        if (CheckEnabled && !UserSession.GrantedRightIDs().Contains(funcRight.Id))
                        {
                            _strictDeny = strictCheck;
                            return _notGrantedRes;
                        }
                        else if (CheckEnabled)
                        {
                            // frc holds the deny-only policy conditions attached to this right for
                            // the session, if there are any.
                            var checkConds = UserSession.SecPolCondRightsIDs().TryGetValue(funcRight.Id, out var frc);
                            // Without entities only conditions with CheckType.No can be judged, so
                            // the conditions are evaluated only when at least one such condition
                            // exists.
                            if (checkConds && entities == null)
                            {
                                CheckInitFuncRightConds(frc);
                                checkConds = frc.Conds.Any(c => c.CheckType == CheckType.No);
                            }

                            if (checkConds && !OperationCtx.IsContextActive(PolicyCondCheckMode.DoNotCheck))
                            {
                                // Every entity is evaluated, not only up to the first denial, so
                                // _onCheckRes gathers a reason for each denied entity. With null
                                // entities the check runs once with a null entity, recorded under
                                // _fakeEntity.
                                if (!DoForAllEntities(this, entities, frc, (ixnedor, ent, prm) => ixnedor.CheckAllowedByDenyOnlyPolicies(ent, ((SecPolFuncRightConds)prm))))
                                {
                                    var preRes = _onCheckRes;

                                    // Cleared before returning so that the next call starts
                                    // without these reasons.
                                    _onCheckRes = null;

                                    return preRes;
                                }
                            }

                            var mainFuncRight = MainFunctionalRightsContainer.GetMainFuncRightFor(funcRight);

                            // A user-managed right also needs its main right, checked recursively
                            // with no entities and through the explicit conversion of GrantedRes
                            // to bool.
                            if (mainFuncRight != null && !(bool)IsRightGranted<MainFunctionalRightsContainer>(mainFuncRight.SimpleRight.GetType(), (object)null, strictCheck))
                                return _notGrantedRes;
                        }

                        // Also reached when CheckEnabled is false, so an XEye check can still
                        // happen for a right that was not checked.
                        DoXEyeCheck(funcRight, entities, doXEyeCheck);

                        return _grantedRes;

                    default:
                        throw new NotSupportedException();
                }
            }
            finally
            {
                _doXEyeCheck = doXEyeCheck;
            }
        }

        #region XEye backend

        /// <summary>
        /// Resolved from the container on first use and kept for this instance.
        /// </summary>
        private IXEyeTicketRepository XEyeTicketRepo
        {
            get { return _xEyeTicketRepo ?? (_xEyeTicketRepo = IocContainer.Get<IXEyeTicketRepository>()); }
        }

        #endregion
        
        /// <summary>
        /// Loads conditions lazily: Conds is filled in CondsIds order, fetching only the indexes
        /// past its current count. With 3 IDs and 1 loaded condition, indexes 1 and 2 are fetched,
        /// and the repository is resolved once.
        /// </summary>
        private static void CheckInitFuncRightConds(SecPolFuncRightConds frc)
        {
           
            if (frc.Conds.Count == frc.CondsIds.Count)
                return;

            IRepository<FunctionalRightForPolicyCond, long> repo = null;
            for (var i = 0; i < frc.CondsIds.Count; i++)
            {
                if (i >= frc.Conds.Count)
                {
                    if (repo == null)
                    {
                        repo = IocContainer.Get<IRepository<FunctionalRightForPolicyCond, long>>();
                    }
                    var cond = repo.Get(frc.CondsIds[i].Id, EagerLoadingMode.FirstLevelRelations);
                    frc.Conds.Add(cond);
                }
            }
        }

        /// <summary>
        /// A condition denies when its applicability holds (inverted by IsNotApplic) and then its
        /// availability holds (inverted by IsNotAvail). The first denying condition records its
        /// PolicyCode for the entity and returns false; true means no condition denied.
        /// </summary>
        private bool CheckAllowedByDenyOnlyPolicies(IEntity entity, SecPolFuncRightConds frc)
        {
            CheckInitFuncRightConds(frc);
            for (var i = 0; i < frc.CondsIds.Count; i++)
            {
                var cond = frc.Conds[i];
                var ok = cond.IsApplicAlwaysTrue;
                if (!ok)
                    ok = CheckCondOnEntByType(cond.Applic, cond, entity);
                if (cond.IsNotApplic)
                {
                    ok = !ok;
                }
                if (ok)
                {
                    ok = cond.IsAvailAlwaysTrue;
                    if (!ok)
                        ok = CheckCondOnEntByType(cond.Avail, cond, entity);
                    if (cond.IsNotAvail)
                    {
                        ok = !ok;
                    }

                    if (ok)
                    {
                        if (_onCheckRes == null)
                        {
                            _onCheckRes = new GrantedRes() { Granted = false, PerEntReason = new Dictionary<IEntity, DenyRes>() };
                        }
                        // A null entity is keyed under _fakeEntity; since the method returns right
                        // after adding, each call adds at most one reason.
                        _onCheckRes.PerEntReason.Add(entity ?? _fakeEntity, new DenyRes() { Reason = frc.CondsIds[i].PolicyCode });
                        return false;
                    }

                   
                }
            }
            return true;
        }

        private static bool CheckCondOnEntByType(EntityCondition cond, FunctionalRightForPolicyCond cn, IEntity entity)
        {
            // The policy's conditions stay loaded for the user's later requests: the condition (its filter is loaded lazily) is read in this one's session.
            cond = IocContainer.Get<ISessionHelper>().Get<EntityCondition>(cond.Id);
            // Both is true if the current state matches or, unless the condition is an advanced
            // InitialVsModified one, the old state matches; Initial uses only the old state,
            // Current only the current one, and No evaluates against null.
            switch (cn.CheckType)
            {
                case CheckType.Both:
                    if (cond.IsTrueFor(entity, cn.CustomTZId))
                        return true;
                    if (cond.IsAdvanced && cond.AdvancedType == EntityConditionAdvancedType.InitialVsModified) return false;
                    // Old state comes from the session's dirty-state tracking and includes
                    // collections.
                    var ent = (IEntity)EntityDirtyStateHelper.GetOldState(IocContainer.Get<ISessionHelper>(), entity, DirtyAnalysisMode.Collections);
                    return cond.IsTrueFor(ent, cn.CustomTZId);
                case CheckType.Initial:
                    var ent1 = (IEntity)EntityDirtyStateHelper.GetOldState(IocContainer.Get<ISessionHelper>(), entity, DirtyAnalysisMode.Collections);
                    return cond.IsTrueFor(ent1, cn.CustomTZId);
                case CheckType.Current:
                    return cond.IsTrueFor(entity, cn.CustomTZId);
                case CheckType.No:
                    return cond.IsTrueFor(null, cn.CustomTZId);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Key used in PerEntReason when the checked entity is null; its Id is -1.
        /// </summary>
        internal static readonly IEntity _fakeEntity = new Entity<long> { Id = -1 };

        /// <summary>
        /// An IList is walked by index, any other IEnumerable by foreach, and anything else, null
        /// included, is a single item. Results are combined with &amp;= so func runs for every item
        /// and the result is false if any call returned false.
        /// </summary>
        public static bool DoForAllEntities(FunctionalRightProcessor ixnedor, object ent, object additionalPrm, Func<FunctionalRightProcessor, IEntity, object, bool> func)
        {
            bool DoForOne(object oneEnt)
            {
                // Entities with extenders are passed as their MasterEntity; when any extender
                // value is non-null, func runs inside an operation context that carries those
                // extenders under HasExtenders.
                if (oneEnt is IEntityWithExtenders entWExt)
                {
                    if (entWExt.Extenders.Count > 0)
                    {
                        if (entWExt.Extenders.Any(m => m.Value != null))
                        {
                            var extenders = entWExt.Extenders.Where(n => n.Value != null).ToDictionary(p => p.Key, p => p.Value);
                            var oprnCtx = IocContainer.Get<IOprnContext>();
                            using (oprnCtx.AddContext(EntityCheckContext.HasExtenders, false, extenders))
                            {
                                return func(ixnedor, entWExt.MasterEntity, additionalPrm);
                            }
                        }
                    }
                    return func(ixnedor, entWExt.MasterEntity, additionalPrm);
                }
                // A null item reaches func as null; an item that is not an IEntity fails this
                // cast.
                return func(ixnedor, (IEntity)oneEnt, additionalPrm);
            }
            

            if (func == null) throw new ArgumentNullException("func");

            var res = true;

            if (ent is IList lst)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    var r = DoForOne(lst[i]);
                    res &= r;
                }
            }
            else if (ent is IEnumerable en)
            {
                foreach (var item in en)
                {
                    var r = DoForOne(item);
                    res &= r;
                }
            }
            else
            {
                res = DoForOne(ent);
            }

            return res;
        }

        /// <summary>
        /// Runs only with entities and the XEye flag on; each entity implementing IEntityWithXEye
        /// is handed to the ticket repository together with the right, and the combined result is
        /// ignored.
        /// </summary>
        private void DoXEyeCheck(FunctionalRight right, object entities, bool doXEyeCheck)
        {
            if (entities != null && doXEyeCheck)
            {
                DoForAllEntities(this, entities, right, (ixnedor, ent, prm) =>
                {
                    if (ent is IEntityWithXEye entWithXeye)
                    {
                        ixnedor.XEyeTicketRepo.CheckIfXEyeNeeded(entWithXeye, ((FunctionalRight)prm));
                        return true;
                    }
                    return false;
                });
            }
        }

        /// <summary>
        /// Rejects null so that a collection always goes through the per-entity path instead of the
        /// no-entity path.
        /// </summary>
        public GrantedRes IsRightGranted<T>(Type right, IReadOnlyCollection<IEntity> entities, bool strictCheck = true)
            where T : FunctionalRightsContainer
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            return IsRightGranted<T>(right, ((object)entities), strictCheck);
        }

        public GrantedRes IsRightGranted(Type frContainerType, Type right, object entities = null, bool strictCheck = true)
        {
            // Invokes the cached delegate for the container type with this instance and the packed
            // arguments, then casts the boxed result.
            return (GrantedRes)_getIsRightGrantedDelegate(frContainerType)(this, new object[] { right, entities, strictCheck });
        }

        public void StartCheckTracking()
        {
            // Lets a caller clear the flag before a series of checks and read it afterwards
            // through IsStrictDeny.
            _strictDeny = false;
        }

        public bool IsStrictDeny()
        {
            return _strictDeny;
        }

        /// <summary>
        /// Each ID is appended followed by a comma, in session order; for example 12 and 3 give "12,3,".
        /// MD5 then yields 16 bytes, written as 32 lowercase hex characters.
        /// </summary>
        public string CurrentRightsSetHash
        {
            get
            {
                var rights = UserSession.GrantedRightIDs();

                var sb = PooledStringBuilder.Get(512);
                byte[] inputBytes;
                foreach (var right in rights)
                {
                    sb.Append(right);
                    sb.Append(',');
                }

                // GetBytes copies the UTF-16 chars as raw memory, two bytes per char, so "12,3,"
                // becomes 10 bytes.
                inputBytes = GetBytes(PooledStringBuilder.GetStringAndRelease(sb));

                using (var hasher = MD5.Create())
                {
                    var hashedBytes = hasher.ComputeHash(inputBytes);

                    if (hashedBytes.Length == 0)
                    {
                        return string.Empty;
                    }

                    sb = PooledStringBuilder.Get(512);
                    for (int i = 0; i < hashedBytes.Length; i++)
                    {
                        sb.Append(((hashedBytes[i])).ToStringInvariant("x2"));
                    }

                    return PooledStringBuilder.GetStringAndRelease(sb);
                }
            }
        }

        private static byte[] GetBytes(string str)
        {
            // Buffer.BlockCopy copies the char array's bytes as laid out in memory, with no text
            // encoding step.
            var bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }


        private IUserSession _userSession;

        /// <summary>
        /// Resolved from the container on first use and kept for this instance.
        /// </summary>
        protected IUserSession UserSession
        {
            get { return _userSession ?? (_userSession = IocContainer.Get<IUserSession>()); }
        }

        /// <summary>
        /// Changed only by FrGeneralEnabler; IsRightGranted passes always-denied and user-managed
        /// rights when it is false.
        /// </summary>
        public bool CheckEnabled { get; private set; }

        /// <summary>
        /// Maps an entity type, or object for any type, to the rights enabled for it together with
        /// the rights they imply; FrPartialEnabler rebuilds it.
        /// </summary>
        public Dictionary<Type, IEnumerable<ISimpleRight>> TempEnabledRights { get; private set; }

        //bir enabler alıp ölene kadar giderken aynı enabler üzerinde Dispose var mı diye uğraşmasın diye aşağıdaki iki class işini bitirince kendi dispose oluyor
        protected sealed class FrGeneralEnabler : IDisposable
        {
            private readonly FunctionalRightProcessor _owner;

            public FrGeneralEnabler(FunctionalRightProcessor owner)
            {
                _owner = owner;
                _cnt = 0;
            }

            /// <summary>
            /// Nesting depth. Two nested DisableAllChecks calls give 2; the first Dispose leaves 1
            /// and checks stay off, and the second reaches 0 and turns them back on.
            /// </summary>
            private int _cnt;

            /// <summary>
            /// Returns the same shared instance each time, so every using scope disposes this one
            /// object.
            /// </summary>
            public FrGeneralEnabler DisableAllChecks()
            {
                _cnt++;
                _owner.CheckEnabled = false;
                return this;
            }

            public void Dispose()
            {
                _cnt--;
                if (_cnt == 0)
                {
                    _owner.CheckEnabled = true;
                }
            }

        }

        /// <summary>
        /// Each EnableRights call stores its rights under a new counter value and rebuilds
        /// TempEnabledRights by grouping all stored entries by type. Dispose removes the entry
        /// under the current counter value, so scopes must be disposed in reverse order of
        /// creation: after enabling A (key 1) and B (key 2), the first Dispose removes B.
        /// </summary>
        protected sealed class FrPartialEnabler : IDisposable
        {
            private readonly FunctionalRightProcessor _owner;
            private int _cnt2;
            private readonly Dictionary<int, Tuple<Type, IEnumerable<ISimpleRight>>> _cnt2Rights = new Dictionary<int, Tuple<Type, IEnumerable<ISimpleRight>>>();

            public FrPartialEnabler(FunctionalRightProcessor owner)
            {
                _owner = owner;
                _cnt2 = 0;
            }

            public FrPartialEnabler EnableRights(Type rightsForType, params ISimpleRight[] rights)
            {
                // Adds each right and, transitively, the rights it declares through
                // ImplementedRights; the HashSet keeps each right once.
                void  GetAllRights(IEnumerable<ISimpleRight> rightsToGet, HashSet<ISimpleRight> result)
                {
                    foreach (var right in rightsToGet)
                    {
                        result.Add(right);
                        GetAllRights(right.ImplementedRights, result);
                    }
                }

                if (rights == null)
                    throw new ArgumentNullException("rights");

                _cnt2++;
                var innerRights = new HashSet<ISimpleRight>(); ;
                GetAllRights(rights, innerRights);
                _cnt2Rights.Add(_cnt2, Tuple.Create(rightsForType, (IEnumerable<ISimpleRight>)innerRights));

                var rr = _cnt2Rights.Select(v => v.Value).GroupBy(q => q.Item1);
                var dic = new Dictionary<Type, IEnumerable<ISimpleRight>>();
                foreach (var gr in rr)
                {
                    dic.Add(gr.Key, gr.SelectMany(q => q.Item2));
                }
                _owner.TempEnabledRights = dic;

                return this;
            }

            public void Dispose()
            {
                _cnt2Rights.Remove(_cnt2);
                _cnt2--;
                _owner.TempEnabledRights = _cnt2Rights.Values.GroupBy(q => q.Item1).ToDictionary(gr => gr.Key, gr => gr.SelectMany(q => q.Item2));
            }
        }

        /// <summary>
        /// An entry for the exact entity type takes precedence: when it exists, the object entry is
        /// not consulted. Rights match by their runtime type against the requested right Type.
        /// </summary>
        private bool IsInTempRights(Type entity, Type right)
        {
            if (TempEnabledRights.IsNullOrEmpty())
            {
                return false;
            }

            if (TempEnabledRights.ContainsKey(entity))
            {
                return TempEnabledRights[entity].Select(tmp => tmp.GetType()).Contains(right);
            }

            if (TempEnabledRights.ContainsKey(typeof(object)))
            {
                return TempEnabledRights[typeof(object)].Select(tmp => tmp.GetType()).Contains(right);
            }

            return false;
        }

        public IDisposable TemporaryDisableFunctionalRightCheck()
        {
            // One general enabler per processor, created on first use and shared by all scopes.
            _enablerGen = _enablerGen ?? new FrGeneralEnabler(this);
            return _enablerGen.DisableAllChecks();
        }

        public IDisposable TemporaryEnableRights(params ISimpleRight[] rights)
        {
            _enablerPart = _enablerPart ?? new FrPartialEnabler(this);
            // Registering under object makes these rights apply to any entity type that has no
            // entry of its own.
            return _enablerPart.EnableRights(typeof(object), rights);
        }

        public IDisposable TemporaryEnableRightsFor(Type entityType, params ISimpleRight[] rights)
        {
            _enablerPart = _enablerPart ?? new FrPartialEnabler(this);
            return _enablerPart.EnableRights(entityType, rights);
        }

        public IDisposable TemporaryEnableRightsFor<TEntity>(params ISimpleRight[] rights)
        {
            return TemporaryEnableRightsFor(typeof(TEntity), rights);
        }

       private  IOprnContext _otctx;
        /// <summary>
        /// Resolved from the container on first use and kept for this instance.
        /// </summary>
        protected IOprnContext OperationCtx
        {
            get { return _otctx ?? (_otctx = IocContainer.Get<IOprnContext>()); }
        }

        /// <summary>
        /// Shared enablers whose counters track nested scopes across all calls on this processor.
        /// </summary>
        private FrGeneralEnabler _enablerGen;
        private FrPartialEnabler _enablerPart;
    }
}
