using Castle.MicroKernel;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using System;
using System.Collections.Generic;

namespace MiroLin.Web.Widgets
{
	/// <summary>
	/// Описание доступного виджета
	/// </summary>
	public class WidgetModel
	{
		/// <summary>
		/// Имя виджета
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Отображаемое название
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Описание
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Название группы для визуального разграничения
		/// </summary>
		public string WidgetGroupDisplayName { get; set; }

		/// <summary>
		/// Параметры виджета
		/// </summary>
		public IList<WidgetParameter> Parameters { get; private set; }

		/// <summary>
		/// Получение списка виджетов, доступных пользователю
		/// </summary>
		/// <param name="widgetTypeSelector">Отбор по типу виджета</param>
		public static List<WidgetModel> GetPossibleWidgets(Func<WidgetTypeEnum, bool> widgetTypeSelector)
		{
			// Fails fast before any container objects are resolved.
			if (widgetTypeSelector == null)
				throw new ArgumentNullException("widgetTypeSelector");

			var result = new List<WidgetModel>();
			var handlers = new List<KeyValuePair<IWidgetHandler, string>>();
			try
			{
				foreach (IHandler handler in IocContainerExt.GetWidgetsHandlers())
				{
					// Resolved to read the type name; if it is not kept in the list for later checks,
					// it is released in finally right away.
					var widgetHandler = IocContainer.Get<IWidgetHandler>(handler.ComponentModel.ComponentName.Name);
					bool kept = false;
					try
					{
						string typeName = widgetHandler.GetType().Name;
						string upperTypeName = typeName.ToUpperInvariant();
						// Only types named with a "Handler" suffix count; e.g. "SalesKpiHandler"
						// registers as widget "SalesKpi".
						if (upperTypeName.EndsWith("HANDLER", StringComparison.InvariantCulture))
						{
							string widgetName = typeName.Substring(0, upperTypeName.LastIndexOf("HANDLER", StringComparison.InvariantCulture));
							handlers.Add(new KeyValuePair<IWidgetHandler, string>(widgetHandler, widgetName));
							kept = true;
						}
					}
					finally
					{
						if (!kept)
							IocContainer.Release(widgetHandler);
					}
				}

				foreach (IHandler handler in IocContainerExt.GetVirtualWidgetsProviders())
				{
					var provider = IocContainer.Get<IVirtualWidgetProvider>(handler.ComponentModel.ComponentName.Name);
					try
					{
						// Virtual widgets come already paired with their names.
						handlers.AddRange(provider.GetVirtualWidgets());
					}
					catch (NoFunctionalRightException)
					{
						// нет прав на виртуальные виджеты провайдера
					}
					finally
					{
						IocContainer.Release(provider);
					}
				}

				foreach (var pair in handlers)
				{
					// WidgetType is checked first; NeededRightsGranted throws
					// NotImplementedException on the KPI base handler if not overridden.
					if (widgetTypeSelector(pair.Key.WidgetType) && pair.Key.NeededRightsGranted)
					{
						result.Add(new WidgetModel
						{
							Parameters = pair.Key.GetWidgetParameters(),
							Name = pair.Value,
							DisplayName = pair.Key.DisplayName ?? pair.Value,
							Description = pair.Key.Description,
							WidgetGroupDisplayName = pair.Key.WidgetGroupDisplayName
						});
					}
				}
			}
			finally
			{
				// Every collected handler is released even if a filter or parameter call throws.
				foreach (var pair in handlers)
				{
					IocContainer.Release(pair.Key);
				}
			}

			return result;
		}
	}
}
