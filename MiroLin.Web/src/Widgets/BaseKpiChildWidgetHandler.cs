using MiroLin.BL;

using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.GridConfiguration;
using MiroLin.Tools;

using System;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
namespace MiroLin.Web.Widgets
{
	/// <summary>
	/// Прототип обработчика кьюби-виджетов, 
	/// кьюби-виджет зависит от некоторого параметра KPIBy, 
	/// представляющего собой некоторое значение из выборки потомков кьюби
	/// </summary>
	public class BaseKpiChildWidgetHandler : IxnedorBaseController, IWidgetHandler
	{
		/// <summary>
		/// Конструктор, который вызывает также конструктор базового контроллера
		/// </summary>
		public BaseKpiChildWidgetHandler()
		{
		}

		/// <summary>
		/// Описание фильтра для ссылки на список
		/// </summary>
		protected class FilterInfo
		{
			/// <summary>
			/// PropertyPath описывает свойство/поле сущности (и, возможно,
			/// базовое поле/свойство, т.е. для случаев *.Base.Field или *.Property.Field)
			/// </summary>
			public PropertyPathInfo PPI
			{
				get;
				set;
			}
			/// <summary>
			/// Оператор, по которому можно произвести фильтрацию данных в таблице (=,>,&lt;,&lt;=,=>)
			/// </summary>
			public FilterOperator Operator { get; set; }
			/// <summary>
			/// Значение, по которому можно произвести фильтрацию данных в таблице
			/// </summary>
			public string Value { get; set; }
			/// <summary>
			/// Не (NOT)
			/// </summary>
			public bool IsNot { get; set; }
			/// <summary>
			/// Есть ли аггрегирующие функции
			/// </summary>
			public bool HasAggregates { get; set; }
			/// <summary>
			/// Аггрегирующие функции
			/// </summary>
			public AggregateFunction Aggregates { get; set; }
		}

		/// <summary>
		/// Идентификатор параметра "фильтрующий оператор"
		/// </summary>
		public const string PARAM_NAME_FILTER_OPERATOR = "filterOperator";
		/// <summary>
		/// Идентификатор параметра "фильтрующее свойство"
		/// </summary>
		public const string PARAM_NAME_FILTER_PROPERTY = "filterPropertyPath";
		/// <summary>
		/// Идентификатор параметра "фильтрующее значение"
		/// </summary>
		public const string PARAM_NAME_FILTER_VALUE = "filterValue";

		/// <summary>
		/// [IwidInterface] Получение html-кода виджета
		/// </summary>
		/// <param name="parameters">Параметры виджета</param>
		/// <param name="urlHelper">Класс для формирования ссылок </param>
		/// <returns></returns>
		public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			// Any exception while building the model, including a null model from the base
			// GetKpiModel, yields an empty partial view instead of failing the whole dashboard.
			try
			{
				var kpiModel = GetKpiModel(parameters, urlHelper);
				return PartialView("_KpiChildWidget", kpiModel);
			}
			catch
			{
				return new EmptyPartialViewResult();
			}
		}

		/// <summary>
		/// Получение модели кьюби-виджета
		/// </summary>
		/// <param name="parameters">Параметры виджета</param>
		/// <param name="urlHelper">Класс для формирования ссылок</param>
		/// <returns></returns>
		protected virtual KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			// Subclasses override this; the base returns null, which the partial view is expected
			// to handle or the catch above absorbs.
			return null;
		}

		/// <summary>
		/// [IwidInterface] Получение параметров виджета
		/// </summary>
		/// <returns></returns>
		public IList<WidgetParameter> GetWidgetParameters()
		{
			// Not virtual, so KPI widgets never expose parameters through the base handler.
			return new List<WidgetParameter>();
		}

		/// <summary>
		/// [IwidInterface] Получение названия виджета
		/// </summary>
		public virtual string DisplayName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// [IwidInterface] Описание
		/// </summary>
		public virtual string Description
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// [IwidInterface] Название группы для визулального разграничения
		/// </summary>
		public virtual string WidgetGroupDisplayName
		{
			get
			{
				// Empty rather than null, unlike DisplayName and Description, so grouping always
				// has a string key.
				return "";
			}
		}

		/// <summary>
		/// Предоставлены ли функциональные права
		/// </summary>
		public virtual bool NeededRightsGranted { get { throw new NotImplementedException(); } }

		/// <summary>
		/// [IwidInterface] Тип виджета
		/// </summary>
		public virtual WidgetTypeEnum WidgetType
		{
			get
			{
				// Hidden keeps the base handler out of widget pickers unless a subclass overrides
				// the type.
				return WidgetTypeEnum.Hidden;
			}
		}

		/// <summary>
		/// Получение ссылки на список
		/// </summary>
		/// <typeparam name="T">Тип, выводимый в списке</typeparam>
		/// <typeparam name="TI">Ссылка на тип сущности (Guid).</typeparam>
		/// <param name="filterPropertyPathExpression">Имя свойства, по которому идет фильтрация</param>
		/// <param name="filterValue">Фильтруемое значение</param>
		protected static string GetUrl<T, TI>(Expression<Func<T, TI>> filterPropertyPathExpression, object filterValue)
		{
			// Checked before building the path so the parameter name in the exception matches the
			// query key.
			if (filterValue == null)
				throw new ArgumentNullException(PARAM_NAME_FILTER_VALUE);

			// The list link targets the root entity of the expression, e.g. x => x.Base.Field
			// points at the list of the type x.
			PropertyPathInfo ppi = new PropertyPathInfo(filterPropertyPathExpression);
			return GetUrl(ControllerTools.GetListTaskLink(ppi.RootEntityType.FullName, "/"), filterValue.ToString(), ppi.PropertyPathWithRoot);
		}

		/// <summary>
		/// Получение ссылки на список
		/// </summary>
		/// <param name="baseUrl">Базовая ссылка</param>
		/// <param name="filterValue">Фильтруемое значение</param>
		/// <param name="filterPropertyPath">Свойство для фильтрации</param>
		/// <param name="filterEncoded">Кодированные значения фильтрации base64</param>
		protected static string GetUrl(string baseUrl, string filterValue, string filterPropertyPath, bool filterEncoded = true)
		{
			// Value and path are Base64 of their UTF-8 bytes when encoded, so characters like '&'
			// or '=' survive; "ab" becomes "YWI=". The filterEncoded flag is appended only in that
			// case so the list page knows to decode.
			string filter = "?filterValue=" + (filterEncoded ? HttpUtility.UrlEncode(Convert.ToBase64String( Encoding.UTF8.GetBytes(filterValue))) : filterValue)
					+ "&filterPropertyPath=" + (filterEncoded ? HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(filterPropertyPath))) : filterPropertyPath)
					+ (filterEncoded ? "&filterEncoded=true" : String.Empty);

			// Trailing slash is trimmed so "list/" and "list" give the same "list?filterValue=..."
			// form.
			return HttpUtility.UrlPathEncode(baseUrl.TrimEndChar('/') + filter);
		}

		/// <summary>
		/// Получение ссылки на список
		/// </summary>
		/// <param name="baseUrl">Базовая ссылка</param>
		/// <param name="filters">Фильтры</param>
		protected static string GetUrl(string baseUrl, params FilterInfo[] filters)
		{
			// Params arrays are null only when null is passed explicitly; an empty array yields
			// baseUrl followed by a bare "?".
			if (filters == null)
				throw new ArgumentNullException("filters");

			List<string> urlparts = new List<string>(filters.Length);
			for (int i = 0; i < filters.Length; i++)
			{
				FilterInfo filterInfo = filters[i];

				// The index i numbers each filter in the query string so several filters can
				// coexist without key clashes.
				urlparts.Add(
					GridFilterHelper.GenerateFilterForUrl(
						i,
						(string)filterInfo.PPI,
						filterInfo.Operator,
						filterInfo.Value,
						filterInfo.IsNot,
						true,
						filterInfo.HasAggregates,
						filterInfo.Aggregates));
			}

			// Unlike the single-filter overload, this result is not path-encoded here.
			string url = baseUrl.TrimEndChar('/') + "?" + String.Join("&", urlparts);

			return url;
		}
	}
}
