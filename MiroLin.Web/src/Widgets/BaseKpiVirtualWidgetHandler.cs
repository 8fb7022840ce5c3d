using System;
using System.Linq.Expressions;

namespace MiroLin.Web.Widgets
{
	/// <summary>
	/// Прототип обработчика кьюби-виджетов, 
	/// кьюби-виджет зависит от некоторого параметра KPIBy, 
	/// представляющего собой некоторое значение из выборки потомков кьюби
	/// </summary>
	public class BaseKpiVirtualWidgetHandler<T, TI> : BaseKpiChildWidgetHandler
	{
		/// <summary>
		/// Строковое значение параметра KPIBy
		/// </summary>
		protected string KPIByStr { get; }

		/// <summary>
		/// Конвертер строкового KPIBy в типизированный
		/// </summary>
		protected Func<string, TI> Converter { get; }

		/// <summary>
		/// Конструктор, который вызывает также конструктор базового контроллера
		/// </summary>
		public BaseKpiVirtualWidgetHandler(string widgetName = null, string baseWidgetHandlerName = null, string handlerSuffix = null, Func<string, TI> converter = null)
			: base()
		{
			// KPIBy is parsed only when all three naming parts are given; otherwise KPIByStr stays
			// null and the widget is Hidden.
			if (widgetName != null && baseWidgetHandlerName != null && handlerSuffix != null)
			{
				// Comparison is case-insensitive on both ends, but the slice below uses the
				// original casing of widgetName.
				if (widgetName.ToUpperInvariant().StartsWith(baseWidgetHandlerName.ToUpperInvariant(), StringComparison.InvariantCulture) && widgetName.ToUpperInvariant().EndsWith(handlerSuffix.ToUpperInvariant(), StringComparison.InvariantCulture))
				{
					// Example: widgetName "SalesByRegion42Handler", base "SalesByRegion", suffix
					// "Handler" gives KPIByStr "42".
					this.KPIByStr = widgetName.Substring(baseWidgetHandlerName.Length, widgetName.Length - baseWidgetHandlerName.Length - handlerSuffix.Length);
				}
				// Converter is stored even if the name did not match, but is only used once
				// KPIByStr is set.
				this.Converter = converter;
			}
		}

		/// <summary>
		/// Типизированное значение параметра KPIBy
		/// </summary>
		public virtual TI KPIBy
		{
			get
			{
				if (KPIByStr != null)
				{
					if (Converter != null)
					{
						return Converter(KPIByStr);
					}
					else
					{
						// Without a converter, ChangeType uses the current culture and throws for
						// types that are not IConvertible, such as Guid.
						return (TI)Convert.ChangeType(KPIByStr, typeof(TI));
					}
				}
				// A missing KPIBy yields default(TI), which GetUrl then rejects as a null filter
				// value for reference types.
				return default(TI);
			}
		}

		/// <summary>
		/// [IwidInterface] Тип виджета
		/// </summary>
		public override WidgetTypeEnum WidgetType
		{
			get
			{
				if (this.KPIByStr != null)
					return WidgetTypeEnum.QuarterSize | WidgetTypeEnum.Virtual;
				return WidgetTypeEnum.Hidden;
			}
		}

		/// <summary>
		/// Получение ссылки на список
		/// </summary>
		/// <param name="filterPropertyPathExpression">Имя свойства, по которому идет фильтрация</param>
		protected string GetUrl(Expression<Func<T, TI>> filterPropertyPathExpression)
		{
			// KPIBy is boxed here; a null result triggers the ArgumentNullException in the static
			// GetUrl.
			return GetUrl(filterPropertyPathExpression, KPIBy);
		}
	}
}
