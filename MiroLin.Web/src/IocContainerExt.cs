using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModels;
using MiroLin.Web.Widgets;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Castle.Facilities.AspNet.SystemWeb;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace MiroLin.Web
{
	/// <summary>Расширяет возможности Windsor IoC</summary>
	public static class IocContainerExt
	{
		/// <summary>
		/// Возвращает хендлеры для контроллера с определенным именем (т.к. в коде; заканчивается совпадением)
		/// </summary>
		[Common]
		public static List<IHandler> GetControllerHandlers(string controllerKey)
		{
			// Cached per key for the life of the process, so handlers registered after the first
			// call for a key are never seen. Matching is by suffix, so a key like "Home" also
			// matches any component name that ends in "Home".
			return _controllerHandlersCache.GetOrAdd(controllerKey, key => GetControllerHandlers().Where(sel => sel.ComponentModel.Name.EndsWith(key, StringComparison.InvariantCulture)).ToList());
		}

		/// <summary>
		/// Возвращает хендлеры MVC контроллеров
		/// </summary>
		[Common]
		public static List<IHandler> GetControllerHandlers()
		{
			// Filled lazily on first use and never refreshed. Two threads racing here may both
			// build the list; the last one written wins, and both lists hold the same handlers.
			return _controllers ?? (_controllers = IocContainer.GetAssignableHandlers(typeof (IIxnedorBaseController)).ToList());
		}

		/// <summary>
		/// Возвращает список хендлеров виджетов
		/// </summary>
		[Common]
		public static List<IHandler> GetWidgetsHandlers()
		{
			// Only class implementations are kept, so handlers registered under an interface
			// component are skipped.
			return _widgets ?? (_widgets = IocContainer.GetAssignableHandlers(typeof (IWidgetHandler)).Where(h => h.ComponentModel.Implementation.IsClass).ToList());
		}

		/// <summary>
		/// Возвращает список хендлеров виртуальных виджетов
		/// </summary>
		[Common]
		public static List<IHandler> GetVirtualWidgetsProviders()
		{
			return _vwidgets ?? (_vwidgets = IocContainer.GetAssignableHandlers(typeof (IVirtualWidgetProvider)).Where(h => h.ComponentModel.Implementation.IsClass).ToList());
		}

		/// <summary>
		/// Пытается получить default ViewModel для указанного типа
		/// </summary>
		public static bool TryGetViewModelForType(Type extType, out IViewModel extVM)
		{
			extVM = null;
			// Every resolved instance except the one returned is released in finally. The
			// caller gets the chosen default instance unreleased.
			foreach (object vmInst in IocContainer.GetAll(typeof (IViewModel<>).MakeGenericType(extType)))
				try {

					var vm = vmInst as IViewModel;
					if (vm != null && vm.Default) {

						extVM = vm;
						break;
					}

				}
				finally {

					// Runs on break as well, but the chosen default instance is kept.
					if (!ReferenceEquals(vmInst, extVM))
						IocContainer.Release(vmInst);
				}

			return extVM != null;
		}

		/// <summary>
		/// Позволяет получить типы расширений для определенной сущности, если таковые имеются.
		/// </summary>
		public static bool TryGetEntityExtendersForVMType(
			Type			typeToExtend,
			out Type[]		extTypes)
		{
			var extenderIntf = typeof (ICustomExtender<>).MakeGenericType(typeToExtend);

			// Only the runtime types are kept. Instances that resolve as ICustomExtender but not
			// IEntityExtender are dropped.
			extTypes =
				IocContainer
				.GetAll(extenderIntf)
				.OfType<IEntityExtender>()
				.Select(t => t.GetType())
				.ToArray();

			if (extTypes.Length > 0)
				return true;

            // On failure the out value is null, never an empty array.
            extTypes = null;
			return false;
		}

		internal static void RegisterViewRepository(this IWindsorContainer container)
		{
			var baseGenericType = typeof (ViewRepository<,>);
			var key = baseGenericType.Name;

            // An open generic registration covers any pair of types that has no named, closed
            // registration of its own.
            // The class comes first among the services, so that the rights proxy derives from it: Castle
            // DynamicProxy under Mono can't build an interface proxy of IViewRepository<,> (its generic
            // CreateNewTemplateWithExtenders). IRepository<,> is listed too: when closing an open generic
            // component, Windsor drops a lone interface service after the class, and the proxy then
            // wouldn't intercept the interface's non-virtual methods.
            Model.AddGeneralizedTypeRegistration(Model.PerUsageOperationLifestyle<object>(Component
				.For(baseGenericType, typeof(IViewRepository<,>), typeof(IRepository<,>))
				.ImplementedBy(baseGenericType)
				.Named(key))
                .FunctionalRightsAOPInterceptor());

			var iEntityType = typeof (IEntity<>);

			var typesToReg =	//extenders and direct VM implementations
				Model.GetAssemblyTypesToInspectDef(t => t.IsGenericInterfaceImplementation(iEntityType) && (!t.IsAbstract || t.IsViewModel()))
				.Where(x => !x.IsGenericType)
				.ToList();

			if (typesToReg.Count == 0)
				return;

			var baseIntf = typeof (IViewRepository<,>);
            var iViewModelType = typeof (IViewModel<>);
            var entityExtenderType = typeof(EntityExtender<,>);

			foreach (var type in typesToReg) {

				var entityType = type.GetImplementedGenericInterface(iEntityType).GetGenericArguments()[0];

				var intf = baseIntf.MakeGenericType(type, entityType);

                // A type is registered when it is a view model itself, or when some other type in
                // the list is a view model over an EntityExtender whose first argument is this
                // type.
                if (type.IsViewModel() || typesToReg.Any(t => t.IsExtenderVM(type, iViewModelType, entityExtenderType)))
                {
                    var impl = baseGenericType.MakeGenericType(type, entityType);

                    container.Register(Model.PerUsageOperationLifestyle<object>(Component
                        .For(impl, intf)
                        .ImplementedBy(impl)
                        .Named(key + type.Name))
                        .FunctionalRightsAOPInterceptor()
                        .OnlyNewServices()
                    );
                }
			}
		}

		private static bool IsExtenderVM(this Type t, Type type, Type iViewModelType, Type entityExtenderType)
		{
			if (t != type) {

				var implIntf = t.GetImplementedGenericInterface(iViewModelType);
				// Returns false when t implements no IViewModel, or when its argument is not like
				// EntityExtender.
				return type == implIntf?.GetGenericArguments()[0].GetGenericSubclassLike(entityExtenderType)?.GetGenericArguments()[0];
			}

			return false;
		}

		private static readonly ConcurrentDictionary<string, List<IHandler>> _controllerHandlersCache = new ConcurrentDictionary<string, List<IHandler>>();

        private static List<IHandler> _controllers;
		private static List<IHandler> _widgets;
		private static List<IHandler> _vwidgets;
	}
}
