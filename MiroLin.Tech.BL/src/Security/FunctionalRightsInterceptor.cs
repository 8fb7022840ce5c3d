using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Castle.MicroKernel.Registration;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>Checks the functional rights declared for a method of the intercepted component before it runs; an entity the call
    /// changes under a four-eyes policy is detected by the check (doXEyeCheck) and gets its ticket once saved (RepositoryExtended).</summary>
    public class FunctionalRightsInterceptor : IInterceptor
    {
        public void Intercept(IInvocation invocation)
        {
            IocContainer.Get<IFunctionalRightProcessor>().CheckExecutionPossibility(invocation.TargetType, invocation.Method,
                // the entities the call takes (DoForAllEntities checks each as an entity): a method's ids are no entities
                invocation.Arguments.FirstOrDefault(a => a is IEntity || a is IEntityWithExtenders || a is IEnumerable<IEntity> || a is IEnumerable<IEntityWithExtenders>), true);
            invocation.Proceed();
        }
    }

    public static class FunctionalRightsInterceptorExtensions
    {
        /// <summary>Calls to the component go through the functional rights check.</summary>
        public static ComponentRegistration<T> FunctionalRightsAOPInterceptor<T>(this ComponentRegistration<T> registration) where T : class =>
            registration.Interceptors<FunctionalRightsInterceptor>();
    }
}
