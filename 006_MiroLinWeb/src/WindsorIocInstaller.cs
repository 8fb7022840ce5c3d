using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web
{
	/// <summary>MiroLin.Web's own registrations, found by Model.InitializeContainer: the view models' repositories and the
	/// request's HtmlHelper that a card's properties layout renders with, the attachments helper of the cards with files.</summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.RegisterViewRepository();
			container.Register(Component.For<IHtmlHelperContainer>().ImplementedBy<HtmlHelperContainer>().PerUsageOperationLifestyle());
			Model.AddGeneralizedTypeRegistration(Component.For(typeof(IViewEntityWithAttachmentsHelper<>)).ImplementedBy(typeof(ViewEntityWithAttachmentsHelper<>)).Named(typeof(ViewEntityWithAttachmentsHelper<>).Name).LifestyleTransient());
		}
	}
}
