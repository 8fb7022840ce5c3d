using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Web
{
    /// <summary>Registrations of predefined (code-defined) views and filters: each is found by the grid key (entity path suffix) it is built with.</summary>
    public static class RegistrationExtensions
    {
        public static ComponentRegistration<TService> RegisterPredefinedView<TService>(ComponentRegistration<TService> registration, IWindsorContainer container, string entityPathSuffix)
            where TService : class
            => Register(registration, entityPathSuffix).Forward<IBasePredefinedView>();

        public static ComponentRegistration<TService> RegisterPredefinedFilter<TService>(ComponentRegistration<TService> registration, IWindsorContainer container, string entityPathSuffix)
            where TService : class
            => Register(registration, entityPathSuffix).Forward<IBasePredefinedFilter>();

        // One component per implementation and key: the same class may serve several grids.
        private static ComponentRegistration<TService> Register<TService>(ComponentRegistration<TService> registration, string entityPathSuffix)
            where TService : class
            => registration.DependsOn(Dependency.OnValue("entityPathSuffix", entityPathSuffix))
                .Named(registration.Implementation.FullName + "_" + entityPathSuffix).LifestyleSingleton();
    }
}
