/*
 * Registers the web layer's services with Castle Windsor. Some go straight onto the container; the
 * rest are handed to Model as convention-based type registrators or as open-generic registrations.
 * Install checks the container first, then registers helpers, view models, menus and cell
 * templates, and calls RegisterExtentionController last. The activable and comments controllers
 * are open generics, and the strategies at the end of the file pick their type arguments when one
 * is resolved. ActivableControllerMatchStartegy looks up view models and configurators through
 * IocContainer, so it depends on the view-model and configurator registrations made in Install.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Handlers;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Facilities.AspNet.SystemWeb;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Logging;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using ALRIMEX.Web.Main.UI;

namespace ALRIMEX.Web.Main
{
	public class WindsorIocInstaller:IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Only the container is checked; store is never read.
			if (container == null)
			{
				throw new ArgumentNullException(nameof (container));
			}
			Model.AddAllTypesRegistrator(reg =>
			{
				// Configurators are exposed as IViewModelConfigurator and as each closed
				// IDeactivationMainViewModelConfigurator<> they implement, which
				// ActivableControllerMatchStartegy later resolves by view-model type. Open generic
				// configurators are skipped.
				reg.BasedOn<IViewModelConfigurator>().WithServices(typeof (IViewModelConfigurator)).WithServiceSelect((t, b) => t.GetInterfaces().Where(i => i.IsGenericTypeOf(typeof (IDeactivationMainViewModelConfigurator<>)))).If(f => !f.IsGenericType).LifestyleTransient();
			});
			// Each component is named after its implementation type, and transient means every
			// resolve builds a new instance.
			container.Register(Component.For<IConfigurationFilterItemHelper>().ImplementedBy<ConfigurationFilterItemHelper>().Named(nameof (ConfigurationFilterItemHelper)).LifestyleTransient());
			container.Register(Component.For<IAuditHelper>().ImplementedBy<UI.AuditHelper>().Named(nameof (UI.AuditHelper)).LifestyleTransient());
			container.Register(Component.For<IDashboardHelper>().ImplementedBy<DashboardHelper>().Named("DashboardHelper").LifestyleTransient());
			container.Register(Component.For<IDashboardJSONHelper>().ImplementedBy<DashboardJSONHelper>().Named("DashboardJSONHelper")
				.LifestyleTransient());
			// Per web request: every component resolved during one request shares one
			// ControllerLogger.
			container.Register(Component.For<IControllerLogger>().ImplementedBy<ControllerLogger>().Named("ControllerLogger")
				.LifestylePerWebRequest());
			// The open interface is mapped to the open implementation, so each closed request such
			// as IEntityWithAttachmentsControllerHelper<A,B,C,D> gets the matching closed helper.
			Model.AddGeneralizedTypeRegistration(Component.For(typeof (IEntityWithAttachmentsControllerHelper<,,,>)).ImplementedBy(typeof (EntityWithAttachmentsControllerHelper<,,,>)).Named(typeof (EntityWithAttachmentsControllerHelper<,,,>).Name).LifestyleTransient());
			Model.AddGeneralizedTypeRegistration(Component.For(typeof (IBaseEditControllerHelper<,,>)).ImplementedBy(typeof (BaseEditControllerHelper<,,>)).Named(typeof (BaseEditControllerHelper<,,>).Name).LifestyleTransient());
			Model.AddGeneralizedTypeRegistration(Component.For(typeof (IBaseDeleteControllerHelper<,,>)).ImplementedBy(typeof (BaseDeleteControllerHelper<,,>)).Named(typeof (BaseDeleteControllerHelper<,,>).Name).LifestyleTransient());
			Model.AddAllTypesRegistrator(reg =>
			{
				// Concrete subclasses are registered under all their interfaces and their own
				// type, so callers can resolve a specialised helper directly.
				reg.BasedOn(typeof (IBaseEditControllerHelper<,,>)).WithServiceAllInterfaces().WithServiceSelf().If(f => !f.IsGenericType).LifestyleTransient();
			});
			Model.AddAllTypesRegistrator(reg =>
			{
				reg.BasedOn(typeof (ISimpleGridFilterModelIniter<>)).WithServiceAllInterfaces().WithServiceSelf().If(f => !f.IsGenericType).LifestyleTransient();
			});
			Model.AddAllTypesRegistrator(reg =>
			{
				// Singleton: one instance is shared across all requests for the container's
				// lifetime. Abstract and open generic types are filtered out because they cannot
				// be built.
				reg.BasedOn(typeof (IReconciliationSharedStatementHelper<,>)).WithServiceAllInterfaces().WithServiceSelf().If(f => !f.IsGenericType && f.IsAbstract == false).LifestyleSingleton();
			});
			Model.AddGeneralizedTypeRegistration(Component.For(typeof (IBaseGridControllerHelper<,>)).ImplementedBy(typeof (BaseGridControllerHelper<,>)).Named(typeof (BaseGridControllerHelper<,>).Name).LifestyleTransient());
			Model.AddGeneralizedTypeRegistration(Component.For(typeof (IBaseFilterControllerHelper<,,,>)).ImplementedBy(typeof (BaseFilterControllerHelper<,,,>)).Named(typeof (BaseFilterControllerHelper<,,,>).Name).LifestyleTransient());
			Model.AddAllTypesRegistrator(reg =>
			{
				reg.BasedOn(typeof(BaseReadOnlyModel<,>)).If(f => f.IsGenericType == false && f.IsAbstract == false).WithServiceSelf().LifestyleTransient();
			});
			Model.AddAllTypesRegistrator(reg =>
			{
				// View models register as their own type plus their closed
				// IDeactivationMainViewModel<> and ICustomExtender<> interfaces. The activable
				// match strategy resolves IDeactivationMainViewModel<TBusiness> from these.
				reg.BasedOn(typeof(IViewModel<>)).If(f => f.IsGenericType == false && f.IsAbstract == false).WithServiceSelf().WithServiceSelect((t, b) => t.GetInterfaces().Where(i => i.IsGenericTypeOf(typeof (IDeactivationMainViewModel<>)) || i.IsGenericTypeOf(typeof (ICustomExtender<>)))).LifestyleTransient();
			});
			// The session store is per request, so filter models read and written within one
			// request share one store.
			container.Register(Component.For(typeof (IModelSessionStore<,>)).ImplementedBy(typeof (FilterModelSessionStore<,>)).Named(typeof (FilterModelSessionStore<,>).Name).LifestylePerWebRequest());
			container.Register(Component.For<IBaseMenuBuilder>().ImplementedBy<BaseMenuBuilder>().Named("BaseMenuBuilder")
				.LifestyleSingleton());
			container.Register(Component.For<IContextMenu>().ImplementedBy<ContextMenuRoot>().Named("ContextMenuRoot").LifestylePerWebRequest());

			// Service.Base registers each template under the ICustomCellTemplate<> form it
			// implements.
			Model.AddAllTypesRegistrator(reg=>reg.BasedOn(typeof(ICustomCellTemplate<>)).WithService.Base().LifestyleSingleton());
			// Column builders are exposed both as themselves and as their base service; abstract
			// builders are excluded.
			Model.AddAllTypesRegistrator(reg=>reg.BasedOn(typeof(IIndirectColumnBuilder<>)).If(f=>f.IsAbstract==false).WithServiceSelf().WithServiceBase().LifestyleSingleton());

			RegisterExtentionController();
		}

		static void RegisterExtentionController()
		{
			Model.AddAllTypesRegistrator(reg =>
			{
				// Activable and comments controllers are excluded by the If filter below because
				// they are registered separately as open generics at the end of this method.
				reg.BasedOn(typeof(IExtentionController))
					.WithServiceSelect((implementation,baseInterfaces)=>
					{
						var interfaces = new List<Type>();
						var service = implementation;
						// The walk climbs one base class per step. At each level it keeps only the
						// interfaces that level adds beyond its base. Example: Foo :
						// BaseExtentionController<...> implementing IFoo contributes IFoo, then
						// the loop moves to the base type. It stops once the current type is no
						// longer assignable to the open base controller.
						while (service.IsAssignableToGenericType(typeof (BaseExtentionController<,,,,>)))
						{
							var newBaseInterfaces=service.GetInterfaces().Except(service.BaseType.GetInterfaces());
							interfaces.AddRange(newBaseInterfaces);
							service = service.BaseType;
						}
						interfaces.AddRange(baseInterfaces);
						// Every extension controller is also exposed as IIxnedorBaseController and as
						// the open base controller type; Distinct drops repeats from the chain
						// walk and baseInterfaces.
						interfaces.Add(typeof (IIxnedorBaseController));
						interfaces.Add(typeof (BaseExtentionController<,,,,>));
						return interfaces.Distinct();
					})
					.If(f => f.IsAbstract == false && f.IsGenericInterfaceImplementation(typeof (IEntityActivableController<,>)) == false && f.IsGenericInterfaceImplementation(typeof (ICommentsController<>)) == false)
					.Configure(c=>c.PerUsageOperationLifestyle().Named(c.Implementation.Name));
			});

			// Three services map to the eight-argument ActivableController. The service strategy
			// limits which closed services it answers, and the match strategy supplies its type
			// arguments.
			Model.AddGeneralizedTypeRegistration(Component.For(typeof(IIxnedorBaseController),typeof(BaseExtentionController<,,,,>),typeof(IEntityActivableController<,>)).ImplementedBy(typeof(ActivableController<,,,,,,,>), new ActivableControllerMatchStartegy(), new ActivableControllerServiceStrategy()).Named(typeof(ActivableController<,,,,,,,>).Name).PerUsageOperationLifestyle());
			// The comments controller has no service strategy, so any closed request for these
			// three services can reach it; the match strategy supplies its six arguments.
			Model.AddGeneralizedTypeRegistration(Component.For(typeof(IIxnedorBaseController),typeof(BaseExtentionController<,,,,>), typeof(ICommentsController<>)).ImplementedBy(typeof(CommentsController<,,,,,>), new CommentsControllerMatchStartegy()).Named(typeof(CommentsController<,,,,,>).Name).PerUsageOperationLifestyle());
		}
	}

	/// <summary>
	/// Decides whether a closed service request may be served by ActivableController.
	/// </summary>
	public class ActivableControllerServiceStrategy : IGenericServiceStrategy
	{
		public bool Supports(Type service, ComponentModel component)
		{
			if (service == null) 
				throw new ArgumentNullException(nameof(service));

			// The service must be a constructed generic type. A non-generic service yields an
			// empty argument array, and the index throws.
			var businessModelType = service.GetGenericArguments()[0];

			// Only business models that are activable but not extenders qualify.
			return businessModelType.IsImplementInterface(typeof (IEntityActivable)) && businessModelType.IsImplementInterface(typeof (IEntityExtender))==false;
		}
	}
	class ActivableControllerMatchStartegy : IGenericImplementationMatchingStrategy
	{
		public Type[] GetGenericArguments(ComponentModel model, CreationContext context)
		{
			// If the first requested argument is a view model, it is replaced by its business
			// model type.
			var businessModelType = context.RequestedType.GetGenericArguments()[0];
			if (businessModelType.IsViewModel())
				businessModelType = businessModelType.GetBusinessModelType();

			// Instances are resolved only to read their runtime types. The configurator lookup
			// uses the view-model type found on the line before.
			var viewModelType = IocContainer.Get(typeof (IDeactivationMainViewModel<>).MakeGenericType(businessModelType)).GetType();
			var viewModelConfiguratorType = IocContainer.Get(typeof (IDeactivationMainViewModelConfigurator<>).MakeGenericType(viewModelType)).GetType();

			// Example: a request with arguments [T1..T5] becomes [B, T1..T5, VM, VMC], eight
			// arguments matching ActivableController<,,,,,,,>. When T1 is already a business
			// model, B equals T1 and appears twice.
			var genericArgs = context.RequestedType.GetGenericArguments().Append(viewModelType).Append(viewModelConfiguratorType).ToList();
			genericArgs.Insert(0, businessModelType);

			return genericArgs.ToArray();
		}
	}

	class CommentsControllerMatchStartegy : IGenericImplementationMatchingStrategy
	{
		public Type[] GetGenericArguments(ComponentModel model, CreationContext context)
		{
			var businessModelType = context.RequestedType.GetGenericArguments()[0];
			if (businessModelType.IsViewModel())
				businessModelType = businessModelType.GetBusinessModelType();

			var commentsModelType = CommentsHelper.GetCommentTypeByEntityType(businessModelType);
			// The comment type found for the business model is put first. Example: [T1..T5]
			// becomes [C, T1..T5], six arguments for CommentsController<,,,,,>.
			return context.RequestedType.GetGenericArguments().Prepend(commentsModelType).ToList().ToArray();
		}
	}
}
