/*
 * Wraps MVC view and partial view results so that, before rendering, a view model "card" can be
 * generated from configuration placed in ViewData. Each facade forwards its view properties to the
 * wrapped result and, in ExecuteResult, works inside a lazy session transaction. When ViewData
 * names a configurator type and no card has been rendered yet, the helper builds a ViewModelData,
 * stamps its hash code into ViewData and resolves a view path. ViewModelFactory.GenerateCardFor
 * then receives that path with a callback that renders the wrapped result. Otherwise the wrapped
 * result renders directly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using RazorGenerator.Mvc;

namespace MiroLin.Web.Controllers.Tools {
	/// <summary>
	/// The properties below hide the inherited ones with new and forward to the wrapped result.
	/// Code that reaches this object through a ViewResult-typed reference sees the facade's own
	/// inherited properties instead.
	/// </summary>
	public class IxnedorViewResultFasade : ViewResult {
		readonly ViewResult _mBaseViewResult;

		public IxnedorViewResultFasade(ViewResult baseViewResult) {
			_mBaseViewResult = baseViewResult;
		}

		public new IView View {
			get { return _mBaseViewResult.View; }
			set { _mBaseViewResult.View = value; }
		}

		public new string MasterName {
			get { return _mBaseViewResult.MasterName; }
			set { _mBaseViewResult.MasterName = value; }
		}

		/// <summary>
		/// Model and ViewBag have no setter here, so they can only be changed through ViewData.
		/// </summary>
		public new object Model {
			get { return _mBaseViewResult.Model; }
		}

		public new TempDataDictionary TempData {
			get { return _mBaseViewResult.TempData; }
			set { _mBaseViewResult.TempData = value; }
		}

		public new object ViewBag {
			get { return _mBaseViewResult.ViewBag; }
		}

		public new ViewDataDictionary ViewData {
			get { return _mBaseViewResult.ViewData; }
			set { _mBaseViewResult.ViewData = value; }
		}

		public new ViewEngineCollection ViewEngineCollection {
			get { return _mBaseViewResult.ViewEngineCollection; }
			set { _mBaseViewResult.ViewEngineCollection = value; }
		}

		public new string ViewName {
			get { return _mBaseViewResult.ViewName; }
			set { _mBaseViewResult.ViewName = value; }
		}

		/// <summary>
		/// When ViewName is empty it takes the route's "action" value and writes it back into the
		/// wrapped result. The base rendering later then uses the same name. A missing "action"
		/// value makes GetRequiredString throw.
		/// </summary>
		ViewEngineResult LocalFindView(ControllerContext context) {
			if (String.IsNullOrEmpty(ViewName)) {
				ViewName = context.RouteData.GetRequiredString("action");
			}
			ViewEngineResult viewEngineResult = ViewModelRenderingHelper.FindView(ViewEngineCollection.FindView(context, ViewName, MasterName), this.ViewName, "View [" + (ViewName == null ? "Empty" : ViewName) + "] with master [" + MasterName + "] Not Found");
			return viewEngineResult;
		}

		/// <summary>
		/// The session helper is cleared in the finally block inside the transaction callback. It
		/// is cleared whether card generation or rendering succeeds or throws.
		/// </summary>
		public override void ExecuteResult(ControllerContext context) {
			var session = IocContainer.Get<ISessionHelper>();

			session.DoInTransactionLazy(() => {
				try {
					ViewDataDictionary viewData = ViewData;
					if (ViewModelRenderingHelper.IsToInitializeVM(viewData)) {
						ViewModelVariationParameters variationParams = ViewModelRenderingHelper.InitializeViewModelParameters(viewData);
						ViewModelData viewModelData;
						if (ViewModelRenderingHelper.TryGetViewModelData(viewData, variationParams, out viewModelData)) {
							ViewModelRenderingHelper.AddViewModelId(viewData, viewModelData);
							TextWriter writer = context.HttpContext.Response.Output;
							// An explicitly set View wins; otherwise the lookup throws
							// InvalidOperationException if no engine finds the view.
							IView view = View ?? LocalFindView(context).View;
							// This context is used only to read FormContext.FormId when the view
							// is neither a RazorView nor a PrecompiledMvcView.
							ViewContext tViewContext = new ViewContext(context, view, viewData, TempData, writer);
							string viewPath;

							if (view is RazorView) {
								viewPath = (view as RazorView).ViewPath;
							}
							else {
								PrecompiledMvcView precompiledMvcView = view as PrecompiledMvcView;
								viewPath = precompiledMvcView == null
									? tViewContext.FormContext.FormId
									: precompiledMvcView.VirtualPath;
							}

							// AdditionalParams is a new dictionary created by TryGetViewModelData,
							// so this entry is the only one present at this point.
							viewModelData.AdditionalParams["ControllerContext"] = context;

							// The wrapped result is rendered only if GenerateCardFor invokes the
							// callback.
							ViewModelFactory.GenerateCardFor(viewPath, viewModelData, () => _mBaseViewResult.ExecuteResult(context));
						}
						else {
							_mBaseViewResult.ExecuteResult(context);
						}
					}
					else {
						_mBaseViewResult.ExecuteResult(context);
					}
				}
				finally {
					IocContainer.Get<ISessionHelper>().Clear();
				}
			});
		}
	}

	/// <summary>
	/// Same flow as the full-view facade, but without MasterName and without clearing the session
	/// helper afterwards.
	/// </summary>
	public class IxnedorPartialViewResultFasade : PartialViewResult {
		readonly PartialViewResult _mBaseViewResult;

		public IxnedorPartialViewResultFasade(PartialViewResult baseViewResult) {
			_mBaseViewResult = baseViewResult;
		}

		public new IView View {
			get { return _mBaseViewResult.View; }
			set { _mBaseViewResult.View = value; }
		}

		public new object Model {
			get { return _mBaseViewResult.Model; }
		}

		public new TempDataDictionary TempData {
			get { return _mBaseViewResult.TempData; }
			set { _mBaseViewResult.TempData = value; }
		}

		public new object ViewBag {
			get { return _mBaseViewResult.ViewBag; }
		}

		public new ViewDataDictionary ViewData {
			get { return _mBaseViewResult.ViewData; }
			set { _mBaseViewResult.ViewData = value; }
		}

		public new ViewEngineCollection ViewEngineCollection {
			get { return _mBaseViewResult.ViewEngineCollection; }
			set { _mBaseViewResult.ViewEngineCollection = value; }
		}

		public new string ViewName {
			get { return _mBaseViewResult.ViewName; }
			set { _mBaseViewResult.ViewName = value; }
		}

		/// <summary>
		/// Like LocalFindView, it falls back to the "action" route value and stores it as ViewName.
		/// </summary>
		ViewEngineResult LocalFindPartialView(ControllerContext context) {
			if (String.IsNullOrEmpty(ViewName)) {
				ViewName = context.RouteData.GetRequiredString("action");
			}
			return ViewModelRenderingHelper.FindView(ViewEngineCollection.FindPartialView(context, ViewName), ViewName, "Partial View Not Found");
		}

		public override void ExecuteResult(ControllerContext context) {
			var session = IocContainer.Get<ISessionHelper>();

			session.DoInTransactionLazy(() => {
				ViewDataDictionary viewData = ViewData;
				if (ViewModelRenderingHelper.IsToInitializeVM(viewData))
				{
					ViewModelVariationParameters variationParams = ViewModelRenderingHelper.InitializeViewModelParameters(viewData);
					ViewModelData viewModelData;
					if (ViewModelRenderingHelper.TryGetViewModelData(viewData, variationParams, out viewModelData)) {
						ViewModelRenderingHelper.AddViewModelId(viewData, viewModelData);
						TextWriter writer = context.HttpContext.Response.Output;
						IView view = View ?? LocalFindPartialView(context).View;
						ViewContext viewContext = new ViewContext(context, view, viewData, TempData, writer);
						// The path comes from RazorView.ViewPath, else
						// PrecompiledMvcView.VirtualPath, else the form id, matching the full-view
						// facade.
						string viewPath = view is RazorView
							? (view as RazorView).ViewPath
							: (view as PrecompiledMvcView) != null ? (view as PrecompiledMvcView).VirtualPath : viewContext.FormContext.FormId;

						ViewModelFactory.GenerateCardFor(viewPath, viewModelData, () => _mBaseViewResult.ExecuteResult(context));
					}
					else {
						_mBaseViewResult.ExecuteResult(context);
					}
				}
				else {
					_mBaseViewResult.ExecuteResult(context);
				}
			});
		}
	}

	/// <summary>
	/// Reads the keys "VMConfiguratorType", "IsCardViewAlreadyRendered", "VMVariationParameters"
	/// and "VMConfiguratorCreationParams" from ViewData and writes "ViewMmodelId".
	/// </summary>
	static class ViewModelRenderingHelper {
		/// <summary>
		/// Returns the result unchanged when a view was found. Otherwise it joins every searched
		/// location, each on a new line, and throws InvalidOperationException. The pooled builder
		/// is freed in finally despite the throw.
		/// </summary>
		internal static ViewEngineResult FindView(ViewEngineResult viewEngineResult, string viewName, String exeptionText) {
			if (viewEngineResult.View != null) {
				return viewEngineResult;
			}

			var builder = PooledStringBuilder.Get(512);
			try {
				foreach (string searchedLocation in viewEngineResult.SearchedLocations) {
					builder.AppendLine();
					builder.Append(searchedLocation);
				}

				throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, exeptionText, viewName, builder));
			}
			finally {
				PooledStringBuilder.Free(builder);
			}
		}

		static Type GetVmConfiguratorType(ViewDataDictionary viewData) {
			return viewData["VMConfiguratorType"] as Type;
		}

		/// <summary>
		/// True only when "VMConfiguratorType" holds a Type and the rendered flag is absent or
		/// false. For example, with a Type present and the flag true, it returns false. A non-bool
		/// flag value throws InvalidCastException on the cast.
		/// </summary>
		internal static bool IsToInitializeVM(ViewDataDictionary viewData) {
			if (GetVmConfiguratorType(viewData) == null) {
				return false;
			}

			object tIsCardViewAlreadyRendered = viewData["IsCardViewAlreadyRendered"];
			return tIsCardViewAlreadyRendered == null || !(bool)tIsCardViewAlreadyRendered;
		}

		/// <summary>
		/// The id is the ViewModelData hash code and overwrites any earlier value under the same
		/// key. The callers in this file ignore the return value.
		/// </summary>
		internal static int AddViewModelId(ViewDataDictionary viewData, ViewModelData viewModelData) {
			int tGetHashCode = viewModelData.GetHashCode();

			if (viewData.ContainsKey("ViewMmodelId")) {
				viewData["ViewMmodelId"] = tGetHashCode;
			}
			else {
				viewData.Add("ViewMmodelId", tGetHashCode);
			}

			return tGetHashCode;
		}

		/// <summary>
		/// Yields null when the entry is missing or is not a ViewModelVariationParameters.
		/// </summary>
		internal static ViewModelVariationParameters InitializeViewModelParameters(ViewDataDictionary viewData) {
			return viewData["VMVariationParameters"] as ViewModelVariationParameters;
		}

		/// <summary>
		/// Assumes the configurator type is non-null, which callers ensure through
		/// IsToInitializeVM. Cases are tested in order: configurator interface, then
		/// IEntity&lt;&gt;, then entity with extenders.
		/// </summary>
		internal static bool TryGetViewModelData(ViewDataDictionary viewData, ViewModelVariationParameters variationParams, out ViewModelData viewModelData) {
			var tVmConfiguratorType = GetVmConfiguratorType(viewData);

			var tVmvParams = variationParams;

			object tVmCreationParameters;
			// A missing entry leaves null, and any value that is not object[] becomes null through
			// the as cast below.
			viewData.TryGetValue("VMConfiguratorCreationParams", out tVmCreationParameters);

			// The interface is matched by name. When present, the configurator type itself becomes
			// ViewModelType.
			if (tVmConfiguratorType.GetInterface("IViewModelConfigurator") != default(Type)) {
				// индивидуальный кофигуратор для фрагмента
				viewModelData = new ViewModelData {
					ViewModelType = tVmConfiguratorType,
					VMvParams = tVmvParams,
					VmCreationParameters = tVmCreationParameters as object[],
					AdditionalParams = new System.Collections.Generic.Dictionary<string, object>()
				};
				return true;
			}

			// конфигуратор для сущности
			if (tVmConfiguratorType.IsInstanceOfGenericInterface(typeof(IEntity<>))) {
				// The entity type is the first generic argument of the Entity<>-shaped type found
				// for the configurator. It is then passed to GetViewModelType.
				Type entityType = tVmConfiguratorType.GetGenericSubclassLike(typeof(Entity<>)).GetGenericArguments()[0];
				viewModelData = new ViewModelData {
					ViewModelType = ViewModelFactory.GetViewModelType(tVmConfiguratorType, entityType),
					VMvParams = tVmvParams,
					VmCreationParameters = tVmCreationParameters as object[],
					AdditionalParams = new System.Collections.Generic.Dictionary<string, object>()
				};
				return true;
			}
			if (tVmConfiguratorType.IsEntityWithExtenders()) {
				// Here the second generic argument, the extender type, selects the view model
				// type.
				Type extenderType = tVmConfiguratorType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)).GetGenericArguments()[1];
				viewModelData = new ViewModelData {
					ViewModelType = ViewModelFactory.GetViewModelType(tVmConfiguratorType, extenderType),
					VMvParams = tVmvParams,
					VmCreationParameters = tVmCreationParameters as object[],
					AdditionalParams = new System.Collections.Generic.Dictionary<string, object>()
				};
				return true;
			}

			// With no matching case, callers fall back to rendering the wrapped result without a
			// card.
			viewModelData = null;
			return false;
		}
	}
}
