using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web
{
	/// <summary>MiroLin.Web's own registrations, found by Model.InitializeContainer: the view models' repositories and the
	/// request's HtmlHelper that a card's properties layout renders with, the attachments helper of the cards with files, the
	/// entities' links (ControllerToolsHelper: the notifications', the search's); after
	/// the modules' installers, the controllers (named "[area/]controller#entity" as the modules' installers name theirs, so
	/// none is registered twice), the security configurators and the modules' web repositories, which the site and the
	/// schema worker's menu (the dashboards) read.</summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.RegisterViewRepository();
			container.Register(Component.For<IHtmlHelperContainer>().ImplementedBy<HtmlHelperContainer>().PerUsageOperationLifestyle());
			container.Register(Component.For<IEntityLinksHelper>().ImplementedBy<Controllers.Tools.ControllerToolsHelper>().LifestyleSingleton());
			Model.AddGeneralizedTypeRegistration(Component.For(typeof(IViewEntityWithAttachmentsHelper<>)).ImplementedBy(typeof(ViewEntityWithAttachmentsHelper<>)).Named(typeof(ViewEntityWithAttachmentsHelper<>).Name).LifestyleTransient());
			Model.AddAllTypesRegistrator(reg => reg.BasedOn<IIxnedorBaseController>()
				.If(t => !t.IsGenericTypeDefinition && typeof(Controller).IsAssignableFrom(t) && !typeof(IExtentionController).IsAssignableFrom(t))
				.WithServices(typeof(IIxnedorBaseController), typeof(IFluentSecurityConfigurator)).WithServiceSelf()
				.Configure(c => c.Named(c.Implementation.GetModuleControllerComponentName(ModuleDataAttribute.GetCurrentModuleAreaName(c.Implementation))).LifestyleTransient()));
			Model.AddAllTypesRegistrator(reg => reg.BasedOn<IFluentSecurityConfigurator>().If(t => !t.IsGenericTypeDefinition && !typeof(Controller).IsAssignableFrom(t))
				.WithServiceFromInterface().LifestyleTransient());
			Model.AddAllTypesRegistrator(reg => reg.BasedOn<IWebRepository>().If(t => !t.IsGenericTypeDefinition).WithServiceFromInterface().LifestyleSingleton());
		}
	}
}
