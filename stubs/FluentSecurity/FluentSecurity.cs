// Stand-in for FluentSecurity: policies configured per controller/action (For<TController>(x => x.Action())),
// enforced by HandleSecurityAttribute; a failing policy goes to the configured violation handler.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using FluentSecurity.Configuration;
using FluentSecurity.Policy;

namespace FluentSecurity.Policy
{
    public class DenyAnonymousAccessPolicy : ISecurityPolicy
    {
        public PolicyResult Enforce(ISecurityContext context) =>
            context.CurrentUserIsAuthenticated() ? PolicyResult.CreateSuccessResult(this) : PolicyResult.CreateFailureResult(this, "Anonymous access denied");
    }

    public class DenyAuthenticatedAccessPolicy : ISecurityPolicy
    {
        public PolicyResult Enforce(ISecurityContext context) =>
            context.CurrentUserIsAuthenticated() ? PolicyResult.CreateFailureResult(this, "Authenticated access denied") : PolicyResult.CreateSuccessResult(this);
    }
}

namespace FluentSecurity.Configuration
{
    public interface IPolicyContainerConfiguration
    {
        IPolicyContainerConfiguration AddPolicy(ISecurityPolicy policy);
    }

    public class AdvancedConfiguration
    {
        private readonly SecurityRuntime _runtime;
        internal AdvancedConfiguration(SecurityRuntime runtime) { _runtime = runtime; }
        public void IgnoreMissingConfiguration() => _runtime.ShouldIgnoreMissingConfiguration = true;
        public void ModifySecurityContext(Action<ISecurityContext> modifier) => _runtime.SecurityContextModifyer = modifier;
    }
}

namespace FluentSecurity.Diagnostics
{
    public class SecurityDoctor
    {
        public static SecurityDoctor Current { get; } = new SecurityDoctor();
        /// <summary>
        /// Nothing in this stub reads this flag, so setting it changes nothing; in the library,
        /// Configure scans for security event listeners while it is true.
        /// </summary>
        public bool ScanForEventListenersOnConfigure { get; set; } = true;
    }
}

namespace FluentSecurity
{
    public class PolicyResult
    {
        public bool ViolationOccured { get; private set; }
        public string Message { get; private set; }
        public Type PolicyType { get; private set; }
        public static PolicyResult CreateSuccessResult(ISecurityPolicy policy) => new PolicyResult { PolicyType = policy?.GetType() };
        public static PolicyResult CreateFailureResult(ISecurityPolicy policy, string message) => new PolicyResult { ViolationOccured = true, Message = message, PolicyType = policy?.GetType() };
    }

    public interface ISecurityPolicy { PolicyResult Enforce(ISecurityContext context); }

    public interface ISecurityRuntime
    {
        Func<bool> IsAuthenticated { get; }
        Func<IEnumerable<object>> Roles { get; }
        Action<ISecurityContext> SecurityContextModifyer { get; }
    }

    public interface ISecurityContext
    {
        Guid Id { get; }
        dynamic Data { get; }
        ISecurityRuntime Runtime { get; }
        bool CurrentUserIsAuthenticated();
        IEnumerable<object> CurrentUserRoles();
    }

    public interface IPolicyContainer
    {
        string ControllerName { get; }
        string ActionName { get; }
        IEnumerable<ISecurityPolicy> GetPolicies();
        IEnumerable<PolicyResult> EnforcePolicies(ISecurityContext context);
    }

    public interface ISecurityConfiguration
    {
        ISecurityRuntime Runtime { get; }
        PolicyContainerCollection PolicyContainers { get; }
    }

    public interface IPolicyViolationHandler { ActionResult Handle(PolicyViolationException exception); }

    public class PolicyViolationException : Exception
    {
        public PolicyViolationException(PolicyResult result, ISecurityContext context) : base(result.Message)
        { PolicyResult = result; PolicyType = result.PolicyType; SecurityContext = context; }
        public PolicyResult PolicyResult { get; }
        public Type PolicyType { get; }
        public ISecurityContext SecurityContext { get; }
    }

    public class SecurityRuntime : ISecurityRuntime
    {
        public Func<bool> IsAuthenticated { get; internal set; }
        public Func<IEnumerable<object>> Roles { get; internal set; }
        public Action<ISecurityContext> SecurityContextModifyer { get; internal set; }
        public Func<Type, IEnumerable<object>> ServiceResolver { get; internal set; }
        public Type DefaultViolationHandlerType { get; internal set; }
        public bool ShouldIgnoreMissingConfiguration { get; internal set; }
        internal IEnumerable<object> Resolve(Type t) => ServiceResolver?.Invoke(t) ?? Enumerable.Empty<object>();
    }

    public class PolicyContainer : IPolicyContainer, IPolicyContainerConfiguration
    {
        private readonly List<ISecurityPolicy> _policies = new List<ISecurityPolicy>();
        public PolicyContainer(string controllerName, string actionName) { ControllerName = controllerName; ActionName = actionName; }
        public string ControllerName { get; }
        public string ActionName { get; }
        public IEnumerable<ISecurityPolicy> GetPolicies() => _policies;
        public IPolicyContainerConfiguration AddPolicy(ISecurityPolicy policy)
        {
            if (policy == null) throw new ArgumentNullException(nameof(policy));
            _policies.Add(policy);
            return this;
        }
        public IEnumerable<PolicyResult> EnforcePolicies(ISecurityContext context) => _policies.Select(p => p.Enforce(context)).ToList();
    }

    /// <summary>Containers keyed by "ControllerTypeFullName/Action"; several configured actions share one configuration.</summary>
    public class PolicyContainerCollection : Dictionary<string, IPolicyContainer>
    {
        public PolicyContainerCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        internal static string Key(string controller, string action) => controller + "/" + action;
        public IPolicyContainer GetContainerFor(string controllerName, string actionName) =>
            TryGetValue(Key(controllerName, actionName), out var c) ? c : null;
        internal PolicyContainer GetOrAdd(string controllerName, string actionName)
        {
            var key = Key(controllerName, actionName);
            if (!TryGetValue(key, out var c)) this[key] = c = new PolicyContainer(controllerName, actionName);
            return (PolicyContainer)c;
        }
    }

    /// <summary>Several containers configured at once (For&lt;TController&gt;() covers every action).</summary>
    internal class PolicyContainerGroup : IPolicyContainerConfiguration
    {
        private readonly IList<PolicyContainer> _containers;
        public PolicyContainerGroup(IList<PolicyContainer> containers) { _containers = containers; }
        public IPolicyContainerConfiguration AddPolicy(ISecurityPolicy policy) { foreach (var c in _containers) c.AddPolicy(policy); return this; }
    }

    public class ConfigurationExpression
    {
        internal readonly SecurityRuntime Runtime = new SecurityRuntime();
        internal readonly PolicyContainerCollection Containers = new PolicyContainerCollection();
        public ConfigurationExpression() { Advanced = new AdvancedConfiguration(Runtime); }
        public AdvancedConfiguration Advanced { get; }
        public void GetAuthenticationStatusFrom(Func<bool> isAuthenticated) => Runtime.IsAuthenticated = isAuthenticated;
        public void GetRolesFrom(Func<IEnumerable<object>> roles) => Runtime.Roles = roles;
        public void ResolveServicesUsing(Func<Type, IEnumerable<object>> resolver) => Runtime.ServiceResolver = resolver;
        public void DefaultPolicyViolationHandlerIs<TPolicyViolationHandler>() where TPolicyViolationHandler : class, IPolicyViolationHandler =>
            Runtime.DefaultViolationHandlerType = typeof(TPolicyViolationHandler);

        public IPolicyContainerConfiguration For<TController>(Expression<Func<TController, object>> actionExpression) where TController : IController =>
            Containers.GetOrAdd(typeof(TController).GetControllerName(), actionExpression.GetActionName());

        public IPolicyContainerConfiguration For<TController>(Expression<Action<TController>> actionExpression) where TController : IController =>
            Containers.GetOrAdd(typeof(TController).GetControllerName(), actionExpression.GetActionName());

        public IPolicyContainerConfiguration For(Type controllerType, LambdaExpression actionExpression) =>
            Containers.GetOrAdd(controllerType.GetControllerName(), actionExpression.GetActionName());

        public IPolicyContainerConfiguration For<TController>() where TController : IController
        {
            var name = typeof(TController).GetControllerName();
            var actions = new ReflectedControllerDescriptor(typeof(TController)).GetCanonicalActions().Select(a => a.ActionName).Distinct();
            return new PolicyContainerGroup(actions.Select(a => Containers.GetOrAdd(name, a)).ToList());
        }
    }

    public class SecurityConfiguration : ISecurityConfiguration
    {
        private static SecurityConfiguration _current;
        internal SecurityConfiguration(ConfigurationExpression expression) { Runtime = expression.Runtime; PolicyContainers = expression.Containers; }
        public ISecurityRuntime Runtime { get; }
        public PolicyContainerCollection PolicyContainers { get; }
        internal SecurityRuntime RuntimeInternal => (SecurityRuntime)Runtime;

        public static ISecurityConfiguration Current => _current ?? throw new InvalidOperationException("Security has not been configured!");
        internal static SecurityConfiguration CurrentInternal => (SecurityConfiguration)Current;
        internal static void SetConfiguration(SecurityConfiguration configuration) => _current = configuration;
    }

    public static class SecurityConfigurator
    {
        public static ISecurityConfiguration Configure(Action<ConfigurationExpression> configure)
        {
            if (configure == null) throw new ArgumentNullException(nameof(configure));
            var expression = new ConfigurationExpression();
            configure(expression);
            var configuration = new SecurityConfiguration(expression);
            SecurityConfiguration.SetConfiguration(configuration);
            return configuration;
        }
    }

    /// <summary>The security context of the current request (one per request; a new one outside a request).</summary>
    public class SecurityContext : ISecurityContext
    {
        private static readonly object ItemKey = new object();
        private SecurityContext(ISecurityRuntime runtime) { Runtime = runtime; }
        public Guid Id { get; } = Guid.NewGuid();
        public dynamic Data { get; } = new ExpandoObject();
        public ISecurityRuntime Runtime { get; }
        public bool CurrentUserIsAuthenticated() => Runtime.IsAuthenticated != null && Runtime.IsAuthenticated();
        public IEnumerable<object> CurrentUserRoles() => Runtime.Roles?.Invoke();

        public static ISecurityContext Current
        {
            get
            {
                var configuration = SecurityConfiguration.CurrentInternal;
                var items = HttpContext.Current?.Items;
                if (items != null && items[ItemKey] is ISecurityContext cached) return cached;
                var context = configuration.RuntimeInternal.Resolve(typeof(ISecurityContext)).OfType<ISecurityContext>().FirstOrDefault();
                if (context == null)
                {
                    context = new SecurityContext(configuration.Runtime);
                    configuration.Runtime.SecurityContextModifyer?.Invoke(context);
                }
                if (items != null) items[ItemKey] = context;
                return context;
            }
        }
    }

    public static class Extensions
    {
        public static string GetControllerName(this Type controllerType) => controllerType.FullName;

        public static string GetActionName(this LambdaExpression actionExpression)
        {
            var body = actionExpression.Body is UnaryExpression u ? u.Operand : actionExpression.Body;
            var method = (body as MethodCallExpression)?.Method ?? throw new ArgumentException("The expression must call an action method", nameof(actionExpression));
            var attr = (ActionNameAttribute)Attribute.GetCustomAttribute(method, typeof(ActionNameAttribute));
            return attr?.Name ?? method.Name;
        }

        public static IPolicyContainerConfiguration DenyAnonymousAccess(this IPolicyContainerConfiguration container) => container.AddPolicy(new DenyAnonymousAccessPolicy());
        public static IPolicyContainerConfiguration DenyAuthenticatedAccess(this IPolicyContainerConfiguration container) => container.AddPolicy(new DenyAuthenticatedAccessPolicy());
    }

    /// <summary>Enforces the policies of the requested action; the first violation is handled by the violation handler.</summary>
    public class HandleSecurityAttribute : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var configuration = SecurityConfiguration.CurrentInternal;
            var controllerName = filterContext.Controller.GetType().GetControllerName();
            var actionName = filterContext.ActionDescriptor.ActionName;
            var container = configuration.PolicyContainers.GetContainerFor(controllerName, actionName);
            if (container == null)
            {
                if (configuration.RuntimeInternal.ShouldIgnoreMissingConfiguration) return;
                throw new ConfigurationErrorsException($"Security has not been configured for controller {controllerName}, action {actionName}");
            }
            var context = SecurityContext.Current;
            var violation = container.EnforcePolicies(context).FirstOrDefault(r => r.ViolationOccured);
            if (violation == null) return;
            var exception = new PolicyViolationException(violation, context);
            var runtime = configuration.RuntimeInternal;
            var handler = runtime.Resolve(typeof(IPolicyViolationHandler)).OfType<IPolicyViolationHandler>()
                .FirstOrDefault(h => h.GetType().Name == violation.PolicyType?.Name + "ViolationHandler")
                ?? (runtime.DefaultViolationHandlerType != null
                    ? (IPolicyViolationHandler)(runtime.Resolve(runtime.DefaultViolationHandlerType).FirstOrDefault() ?? Activator.CreateInstance(runtime.DefaultViolationHandlerType))
                    : null);
            if (handler == null) throw exception;
            filterContext.Result = handler.Handle(exception);
        }
    }
}
