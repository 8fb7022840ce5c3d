/*
 * Registers this module's IRegOperationCodes implementation in the Windsor container as one shared
 * instance under a module-prefixed name.
 */
using System;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using ALRIMEX.Batigest.BL.Modularity;
using MiroLin.Tech.BL.RecEngine;

namespace ALRIMEX.Batigest.BL
{
    //NOTE Для Batigest.BL
    public class WindsorIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Fails with ArgumentNullException before any registration is attempted.
            if (container == null)
                throw new ArgumentNullException("container");

            // The component name is "BG_" plus the interface's type name, giving
            // "BG_IRegOperationCodes". LifestyleSingleton makes every resolution share one
            // RegOperationCodes.
            container.Register(
                Component.For<IRegOperationCodes>()
                        .ImplementedBy<RegOperationCodes>().Named("BG_" + typeof(IRegOperationCodes).Name)
                        .LifestyleSingleton()
            );
        }
    }
}
