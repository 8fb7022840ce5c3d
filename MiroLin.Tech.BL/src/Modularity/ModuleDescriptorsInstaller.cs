using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>Registers the descriptor of every inspected module; ModuleDescriptorHelper reads them.</summary>
    public class ModuleDescriptorsInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Adds to Model a registration under which each class implementing IModuleDescriptor
        /// becomes a singleton service. The container passed to Install isn't used here.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store) =>
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IModuleDescriptor>().WithServiceFromInterface().Configure(c => c.LifestyleSingleton()));
    }
}
