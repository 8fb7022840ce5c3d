using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MiroLin.Web
{
	/// <summary>MiroLin.Web's own registrations, found by Model.InitializeContainer: the view models' repositories.</summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store) => container.RegisterViewRepository();
	}
}
