using System.Reflection;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MiroLin.Web.Controllers.BaseController;

namespace BRADEREX.AccAuthorization.Web {
    /// <summary>
    ///     Registers the helpers in the IoC tool installed (Windsor).
    /// </summary>
    /// <seealso cref="IWindsorInstaller" />
    public class ControllersHelpersWindsorIocInstaller : IWindsorInstaller {
        /// <summary>
        ///     Performs the installation in the <see cref="IWindsorContainer" />.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="store">The configuration store.</param>
        /// <exception cref="System.ArgumentNullException">container</exception>
        public void Install(global::Castle.Windsor.IWindsorContainer container, global::Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) {
            if ( container == null ) {
                throw new System.ArgumentNullException(nameof(container));
            }

            // Scanning is limited to this module's own assembly, so helpers from other modules are
            // not picked up here.
            var thisAssembly = GetType().Assembly;


            // Generic helpers are skipped because they are registered as open generics with an
            // assembly filter in the other installer. Each concrete helper is exposed through its
            // own interfaces and named by its class name, so two helper classes with the same
            // simple name would collide.
            container.Register(
                Classes.FromAssembly(thisAssembly).BasedOn<IControllerHelper>().WithService.FromInterface()
                       .Unless(type => type.IsGenericType)
                       .Configure(comp => comp.Named(comp.Implementation.Name).LifestyleTransient()));
        }
    }
}
