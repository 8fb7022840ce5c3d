/*
 * Lets definers attach rights policies to methods. For picks methods of T from lambda bodies, and
 * the Require extensions wrap right types of one container in a policy that is registered on each
 * picked method. When enforced, the policy asks the rights processor about each right. It does so
 * for all entities at once, or per entity when a condition is given, and combines the answers with
 * All or Any. Calls chain, since each extension returns the same configurer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// NoCheck exempts an entity from a conditional right; Check requires the right for it.
    /// </summary>
    public enum CheckRightsMode
    {
        NoCheck,
        Check
    }

    /// <summary>Methods of a type; a policy added here is enforced on each of them (FunctionalRightProcessor.CanExecut).</summary>
    public class FunctionalRightMethods : IFunctionalRightConfigurer
    {
        private readonly Type _type;
        private readonly MethodInfo[] _methods;

        public FunctionalRightMethods(Type type, IEnumerable<MethodInfo> methods)
        {
            _type = type;
            // Copied to an array so the method source is enumerated once.
            _methods = methods.ToArray();
        }

        public void AddPolicy(IFunctionalRightPolicy policy)
        {
            // Every method is registered with the same policy instance.
            foreach (var m in _methods)
                FunctionalRightProcessor.AddMethodPolicy(new FunctionalRightProcessor.MethodDescr(_type, m), policy);
        }
    }

    /// <summary>
    /// For casts each lambda body to MethodCallExpression, so a lambda whose body is not a method
    /// call throws InvalidCastException. The plain Require variants use a null condition and strict
    /// check set to true.
    /// </summary>
    public static class FunctionalRightDefiner
    {
        /// <summary>The methods the expressions call (the calls are never run).</summary>
        public static IFunctionalRightConfigurer For<T>(params Expression<Action<T>>[] methods) =>
            new FunctionalRightMethods(typeof(T), methods.Select(m => ((MethodCallExpression)m.Body).Method));

        /// <summary>Every right is required.</summary>
        public static IFunctionalRightConfigurer RequireFunctionalRight<T>(this IFunctionalRightConfigurer cfg, params Type[] rights) where T : FunctionalRightsContainer =>
            Add(cfg, new RightsPolicy(typeof(T), rights.Select(r => (r, (Func<IEntity, CheckRightsMode>)null, true)).ToArray(), false));

        /// <summary>One of the rights is enough.</summary>
        public static IFunctionalRightConfigurer RequireAnyFunctionalRight<T>(this IFunctionalRightConfigurer cfg, params Type[] rights) where T : FunctionalRightsContainer =>
            Add(cfg, new RightsPolicy(typeof(T), rights.Select(r => (r, (Func<IEntity, CheckRightsMode>)null, true)).ToArray(), true));

        /// <summary>Each right is required for the entities its condition returns Check for.</summary>
        public static IFunctionalRightConfigurer RequireAllConditionalRightRight<T>(this IFunctionalRightConfigurer cfg,
            params (Type Right, Func<IEntity, CheckRightsMode> Mode, bool StrictCheck)[] rights) where T : FunctionalRightsContainer =>
            Add(cfg, new RightsPolicy(typeof(T), rights, false));

        private static IFunctionalRightConfigurer Add(IFunctionalRightConfigurer cfg, IFunctionalRightPolicy policy)
        {
            cfg.AddPolicy(policy);
            return cfg;
        }

        private sealed class RightsPolicy : IFunctionalRightPolicy
        {
            private readonly Type _container;
            private readonly (Type Right, Func<IEntity, CheckRightsMode> Mode, bool StrictCheck)[] _rights;
            /// <summary>
            /// True means one granted right suffices and false means all are needed. An empty
            /// rights list passes with All and fails with Any.
            /// </summary>
            private readonly bool _any;

            public RightsPolicy(Type container, (Type, Func<IEntity, CheckRightsMode>, bool)[] rights, bool any)
            {
                _container = container;
                _rights = rights;
                _any = any;
            }

            public FunctionalRightPolicyResult Enforce(object entities, IFunctionalRightProcessor processor = null)
            {
                // Without a processor passed in, the one registered in the IoC container is used.
                processor = processor ?? IocContainer.Get<IFunctionalRightProcessor>();
                // An entity with its extenders (a card's save) is checked as its master entity, the extenders going along (DoForAllEntities).
                var ents = entities as IEnumerable<object> ?? new[] { entities };
                // Without a condition, the whole entities object goes to one IsRightGranted call.
                // With one, each entity is judged by its condition (an extender through its master
                // entity), and only entities returning Check need the right. For two entities
                // where the condition returns Check only for the first, the right is asked for the
                // first alone.
                bool Granted((Type Right, Func<IEntity, CheckRightsMode> Mode, bool StrictCheck) r) => r.Mode == null
                    ? processor.IsRightGranted(_container, r.Right, entities, r.StrictCheck).Granted
                    : ents.All(e => r.Mode((e as IEntityWithExtenders)?.MasterEntity ?? e as IEntity) == CheckRightsMode.NoCheck
                        || processor.IsRightGranted(_container, r.Right, e, r.StrictCheck).Granted);
                // With right A granted and B denied, Any gives NoViolation while All gives a
                // Violation carrying FR_FailedMessage.
                var ok = _any ? _rights.Any(Granted) : _rights.All(Granted);
                return ok ? FunctionalRightPolicyResultHlp.NoViolation : FunctionalRightPolicyResultHlp.Violation(SR.FR_FailedMessage);
            }
        }
    }
}

namespace MiroLin.Tech.BL.Security
{
    /// <summary>Operation contexts that change how the deny-only conditions of security policies are checked.</summary>
    public enum PolicyCondCheckMode
    {
        DoNotCheck,
        IgnoreEmbededSectRules
    }
}
