/*
 * Windsor installer whose Install body is empty, so running it adds no registrations to the
 * container.
 */
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using MiroLin.Tools;

namespace ALRIMEX.Batigest.Web
{
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
		{
		}
	}
}
