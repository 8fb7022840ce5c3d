/*
 * Turns FilterParameters (columns, filters, sorting, grouping, paging) into an NHibernate HQL
 * query and runs it. The fluent setters only collect parameters. BuildQuery then resets all state.
 * ParseParametersForJoins turns each parameter into an Hql item while an HqlJoinGroup gathers the
 * join chains. PrepareHqlStatement renders the text, and SetHqlParameters binds values under names
 * made of a prefix plus an index. Rendering must come before binding, because sub-conditions and
 * combined conditions record their start indexes while they are rendered. Columns and filters that
 * plain joins cannot express become correlated sub-queries with their own join groups and Sub_
 * prefixed aliases. List and Count run inside a security scope for the master type.
 */
using MiroLin.BL.ImportModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Castle.Core.Logging;
using FastEnumUtility;
using NHibernate;
using NHibernate.Mapping;
using MiroLin.BL.DB;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.Security;
using MiroLin.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.BL.Filtering
{
	/// <summary>
	/// 	Класс-помощник для конструирования HQL-запросов к БД.
	/// </summary>
	public class FilterHqlDataLoader : IFilterHqlDataLoader
	{
		/// <summary>
		/// Used only by List, which logs the inner exception messages and the bound parameter list
		/// of a failed query before rethrowing.
		/// </summary>
		private static readonly ILogger _log = LogTools.GetLogger("App");

		#region Private constants

		/// <summary>
		/// Префикс алиасов сущностей.
		/// </summary>
		protected const string ALIAS_PREFIX = "the_";

		/// <summary>
		/// Разделитель алиасов сущностей.
		/// </summary>
		protected const string ALIAS_DELIMITER = ".";

		private const string INDENT_BASE = "";

		private const string INDENT_SELECT = "  ";
		private const string INDENT_SELECT_ITEM = "         ";

		private const string INDENT_FROM = "    ";
		private const string INDENT_FROM_ITEM = "         ";

		private const string INDENT_WHERE = "   ";
		private const string INDENT_WHERE_ITEM = "         ";
		/// <summary>
		/// INDENT_WHERE_AND_ITEM is more than layout. It is the separator written between where
		/// conditions, both here and in the join and sub-query equality builders, so the keyword
		/// must stay inside it.
		/// </summary>
		private const string INDENT_WHERE_AND_ITEM = "     and ";
		private const string INDENT_WHERE_OR_ITEM = "      or ";

		private const string INDENT_ORDER_BY = "";
		private const string INDENT_ORDER_BY_ITEM = "         ";

		/// <summary>
		/// Joins through a binding member are written as right outer joins. Path nodes use left
		/// outer or inner joins, as chosen in HqlJoinStatement.FromHqlStatement.
		/// </summary>
		const string JOIN_EXTENDER_OPERATOR = "right outer join";
		const string LEFT_JOIN_OPERATOR = "left outer join";
		const string INNER_JOIN_OPERATOR = "inner join";

		#endregion

		#region Constructor and private members

		/// <summary>
		/// Only turns the finished HQL text into an IQuery; parameters and paging are applied to
		/// that query afterwards.
		/// </summary>
		private readonly ISessionHelper _sessionHelper;

		private FilterParameters _parameters;

		/// <summary>
		/// Created empty on first read, so the fluent setters work without WithParameters.
		/// WithParameters replaces the whole object and discards anything added before it.
		/// </summary>
		protected virtual FilterParameters Parameters
		{
			get => _parameters ??= (new FilterParameters());
			set => _parameters = value;
		}

		private string _masterEntityAlias;

		/// <summary>
		/// Alias of the main join on the master type, read from _joins. A query must be built
		/// first, because _joins is created by ParseParametersForJoins. Throws BLException when no
		/// such join exists, and caches the value after the first successful read.
		/// </summary>
		public virtual string MasterEntityAlias
		{
			get
			{
				return _masterEntityAlias ??= _joins.JoinStatements
					                              .FirstOrDefault(j => j.IsMainJoin && j.RootEntity == Parameters.MasterEntity.FullName)
					                              ?.RootEntityAlias ?? throw new BLException("MasterEntityAlias doesn't exist!");
			}
		}

		/// <summary>
		/// These lists hold the parsed Hql items of the current build. ParseParametersForJoins
		/// clears and refills all of them, so one loader can build several queries in turn.
		/// </summary>
		private readonly IList<IHqlSelectItem> _select = new List<IHqlSelectItem>();
		/// <summary>
		/// Conditions of column sub-queries. Their parameter names are numbered after all _where
		/// items, as both SetHqlParameters and AddSubSelectCondition assume.
		/// </summary>
		private readonly List<HqlConditionItem> _subSelectCondition = new List<HqlConditionItem>();
		private readonly IList<IHqlConditionItem> _where = new List<IHqlConditionItem>();
		/// <summary>
		/// Sub-conditions and combined conditions are also placed in _where, which fixes where
		/// their text appears. These separate lists fix the order in which their parameter index
		/// ranges are counted.
		/// </summary>
		private readonly IList<HqlSubConditionItem> _subConditions = new List<HqlSubConditionItem>();
		private readonly IList<HqlCombinedConditionItem> _combinedConditions = new List<HqlCombinedConditionItem>();
		private readonly IList<HqlGroupItem> _group = new List<HqlGroupItem>();
		private readonly IList<HqlSortItem> _sort = new List<HqlSortItem>();
		/// <summary>
		/// Join chains of the outer query, replaced on each build; every Hql item of the outer
		/// query takes its alias from here.
		/// </summary>
		private HqlJoinGroup _joins;
		/// <summary>
		/// Paging applies only when both values are positive; the -1 defaults return the whole
		/// result.
		/// </summary>
		private int _pageNumber = -1;
		private int _pageSize = -1;
		/// <summary>
		/// Passed to general-search conditions when they are created, which use it to convert date
		/// and number columns to text before comparing.
		/// </summary>
		private BaseRegionalSettings _regionalSettings;

		/// <summary>
		/// 	Создание объекта-помощника для конструирования HQL-запросов к БД.
		/// </summary>
		public FilterHqlDataLoader(ISessionHelper session)
		{
			_sessionHelper = session;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// 	В случае, если поиск сущностей производим при помощи перегрузок с FilterParameter-ом, устанавливаем параметры поиска 
		/// 	при запросе сущностей из БД данным методом.
		/// </summary>
		/// <param name="parameters"> Параметры для поиска сущностей </param>
		/// <returns> FilterHqlDataLoader </returns>
		public FilterHqlDataLoader WithParameters(FilterParameters parameters)
		{
			// The given object is used as is, so filters, columns and sorting added earlier
			// through the other setters are dropped.
			Parameters = parameters;

			return this;
		}

		/// <summary>
		/// 	Установка типа сущности, по которому производим отбор записей в результирующем наборе.
		/// 	Поскольку при создании объекта FilterLoader мы не можем определить отбираемые сущности, то передаём этот
		/// 	параметр отдельно.
		/// </summary>
		/// <param name="type">Тип сущности, по которому производим отбор записей.</param>
		/// <returns>FilterLoader</returns>
		public FilterHqlDataLoader WithMaster(Type type)
		{
			// Sets the type on the current parameter set, creating an empty one if none was given.
			// BuildQuery throws BLException when the type was never set.
			Parameters.MasterEntity = type;

			return this;
		}

		/// <summary>
		/// 	Добавление фильтра по атрибутам сущности, среди которых производится поиск или подсчет количества.
		/// </summary>
		/// <param name="value">Параметр фильтра.</param>
		/// <returns>FilterLoader</returns>
		public FilterHqlDataLoader FilterBy(FilterParameter value)
		{
			// A null filter is ignored, so callers can pass optional filters directly.
			if (value != null)
			{
				Parameters.Filters.Add(value);
			}

			return this;
		}

		/// <summary>
		/// Перегрузка, добавляющая в фильтрацию список параметров
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public FilterHqlDataLoader FilterBy(IEnumerable<FilterParameter> values)
		{
			if (values is null)
			{
				return this;
			}

			// Adds each element as given; unlike the single-value overload, elements are not
			// checked for null.
			foreach (var value in values)
			{
				Parameters.Filters.Add(value);
			}

			return this;
		}

		/// <summary>
		/// 	Установка параметров сортировки.
		/// </summary>
		/// <param name="value">Атрибут сущности, по которому производится сортировка.</param>
		/// <returns>FilterLoader</returns>
		public FilterHqlDataLoader SortBy(SortParameter value)
		{
			if (value != null)
			{
				Parameters.Sorting.Add(value);
			}

			return this;
		}

		/// <summary>
		/// Перегрузка, добавляющая в сортировку список параметров
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public FilterHqlDataLoader SortBy(IEnumerable<SortParameter> values)
		{
			if (values is null)
			{
				return this;
			}

			// As with filters, the elements of the list are added without a null check.
			foreach (var value in values)
			{
				Parameters.Sorting.Add(value);
			}

			return this;
		}

		/// <summary>
		/// 	Установка параметров загрузки "страницей".
		/// </summary>
		/// <param name="pageNumber">Начальная страница</param>
		/// <returns></returns>
		public FilterHqlDataLoader Page(int pageNumber)
		{
			// Page numbers start at 1. BuildQuery skips (pageNumber - 1) * pageSize rows, and a
			// value below 1 turns paging off.
			_pageNumber = pageNumber;
			return this;
		}

		/// <summary>
		/// 	Установка параметров загрузки "страницей".
		/// </summary>
		/// <param name="pageSize">Размер страницы</param>
		/// <returns></returns>
		public FilterHqlDataLoader PageSize(int pageSize)
		{
			// Used together with Page; a size of zero or less turns paging off.
			_pageSize = pageSize;
			return this;
		}

		public FilterHqlDataLoader LocalizationID(int lcid)
		{
			return this;
		}

		public FilterHqlDataLoader RegionalSettings(BaseRegionalSettings regionalSettings)
		{
			// Kept for general-search conditions, which receive it during parsing, so it must be
			// set before List, Count or GetQuery runs.
			_regionalSettings = regionalSettings;
			return this;
		}

		/// <summary>
		/// 	Установка параметров фильтра.
		/// </summary>
		/// <param name="value">Параметры фильтра.</param>
		/// <returns>FilterLoader</returns>
		public FilterHqlDataLoader Column(ColumnParameter value)
		{
			if (value != null)
			{
				Parameters.Columns.Add(value);
			}

			return this;
		}

		/// <summary>
		/// Перегрузка, добавляющая в выборку список параметров
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public FilterHqlDataLoader Column(IEnumerable<ColumnParameter> values)
		{
			if (values is null)
			{
				return this;
			}

			foreach (var value in values)
			{
				Parameters.Columns.Add(value);
			}

			return this;
		}

		/// <summary>
		/// Marks every DateTime in the result as local time, both single values and values inside
		/// the object[] rows returned for multi-column selects. The list and the arrays are changed
		/// in place, and the same list is returned; null input returns null.
		/// </summary>
		private static IList SetDateTimeKind(IList list)
		{
			if (list is null)
			{
				return null;
			}

			for (var i = 0; i < list.Count; i++)
			{
				if (list[i] != null)
				{
					if (list[i] is DateTime || list[i] is DateTime?)
					{
						// SpecifyKind keeps the ticks and changes only Kind, so the stored time is
						// not shifted.
						list[i] = DateTime.SpecifyKind((DateTime)list[i], DateTimeKind.Local);
					}
					else
					{
						// Rows of a select with several columns arrive as object arrays, so their
						// elements are checked one by one.
						var array = list[i] as object[];
						if (array is not null)
						{
							for (var j = 0; j < array.Length; j++)
							{
								if (array[j] != null && (array[j] is DateTime || array[j] is DateTime?))
								{
									array[j] = DateTime.SpecifyKind((DateTime)array[j], DateTimeKind.Local);
								}
							}
						}
					}
				}
			}

			return list;
		}

		/// <summary>
		/// 	Получение (выборка) дочерних сущностей для ведущей сущности.
		/// </summary>
		/// <returns>Выборка объектов типа IList.</returns>
		public IList List()
		{
			// The security scope returned for the master type covers both building and running the
			// query. It is disposed when the using block ends.
			using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(Parameters.MasterEntity))
			{
				// hqlParams receives a readable list of the bound names and values, used only for
				// the error log below.
				IQuery result = BuildQuery(QueryType.Selection, out IList<string> hqlParams);
				try
				{
					return SetDateTimeKind(result.List());
				}
				catch (Exception err)
				{
					// Only the messages of inner exceptions are collected, followed by the bound
					// parameters. The pooled builder is handed back by GetStringAndRelease.
					var errorText = PooledLargeStringBuilder.Get(40000);
					for (Exception ie = err.InnerException; ie != null; ie = ie.InnerException)
					{
						errorText.AppendLine(ie.Message);
					}

					errorText.AppendLine("HQLQUERY Named params:");
					foreach (string prm in hqlParams)
					{
						errorText.AppendLine(prm);
					}

					var infoString = PooledLargeStringBuilder.GetStringAndRelease(errorText);
					_log.Error(infoString);
					// A bare throw rethrows the original exception with its stack, so callers see
					// the NHibernate error itself.
					throw;
				}
			}
		}

		/// <summary>
		/// 	Получение количества записей в выборке по условиям фильтрации
		/// </summary>
		/// <returns></returns>
		public long Count()
		{
			using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(Parameters.MasterEntity))
			{
				// A Count query renders one count expression and no group by or order by, so the
				// result is a single value.
				var query = BuildQuery(QueryType.Count, out _);

				// HQL count yields a 64-bit value, hence the cast to long.
				var result = (long)query.UniqueResult();

				return result;
			}
		}

		/// <summary>
		/// Типизированное получение дочерних сущностей для ведущей сущности.
		/// </summary>
		/// <typeparam name="T">Тип элементов возвращаемого списка</typeparam>
		/// <returns>Типизированный список объектов указанного типа</returns>
		public IList<T> GetTypedEntities<T>()
		{
			// EntitiesSelection selects only the master alias, so NHibernate returns mapped master
			// entities instead of column arrays.
			var query = BuildQuery(QueryType.EntitiesSelection, out _);

			return query.List<T>();
		}

		public IQuery GetQuery()
		{
			// Returns the built query without running it. Parameters and paging are already
			// applied, and the caller executes it.
			return BuildQuery(QueryType.Selection, out _);
		}

		#endregion

		#region HqlQueryAssembler

		/// <summary>
		/// Selection renders the column list with group by and order by. Count renders one count
		/// expression. EntitiesSelection selects the master alias. Only Selection gets group by and
		/// order by.
		/// </summary>
		protected enum QueryType
		{
			Selection,
			Count,
			EntitiesSelection
		}

		/// <summary>
		/// The order of steps matters. Parsing fills the item lists and joins. Rendering assigns
		/// the start indexes of sub-conditions and combined conditions. Binding then reads those
		/// indexes, so parameters are named exactly as they appear in the text.
		/// </summary>
		protected IQuery BuildQuery(QueryType queryType, out IList<string> hqlParams)
		{
			ParseParametersForJoins();
			string hql = PrepareHqlStatement(queryType);
			IQuery query = _sessionHelper.CreateQuery(hql);
			SetHqlParameters(query, queryType, out hqlParams);

			// For example, page 3 with size 20 skips 40 rows and returns at most 20.
			if (_pageSize > 0 && _pageNumber > 0)
			{
				query.SetFirstResult(_pageSize * (_pageNumber - 1))
					.SetMaxResults(_pageSize);
			}

			return query;
		}

		/// <summary>
		/// Binds every named parameter of the rendered text. A name is ParamName plus an index. A
		/// _where item uses its position, and sub-query conditions continue after the last _where
		/// position. Sub-conditions and combined conditions use the start indexes recorded while
		/// their text was rendered.
		/// </summary>
		protected virtual void SetHqlParameters(IQuery query, QueryType queryType, out IList<string> hqlParams)
		{
			if (query is null)
			{
				throw new ArgumentNullException(nameof(query));
			}

			hqlParams = new List<string>();
			int i = 0;
			for (; i < _where.Count; i++)
			{
				IHqlConditionItem item = _where[i];
				// Conditions without arguments (is null, value-property comparisons, combined
				// groups) and items marked out of date have nothing to bind.
				if (item.WithoutArguments || item.IsOutOfDate)
				{
					continue;
				}

				HqlConditionItem hqlCondItem = item as HqlConditionItem;
				// A condition compared against a selected column gets that column's expression in
				// the text instead of a parameter.
				if (!(hqlCondItem is null) && !String.IsNullOrEmpty(hqlCondItem.ColumnAliasForValue))
				{
					continue;
				}

				// Sub-conditions are bound in their own loop below, with their own index range.
				if (item is HqlSubConditionItem)
				{
					continue;
				}

				// For example, the fourth _where item on Invoice.Number is bound as
				// the_Invoice_Number3, the same name HqlQueryPart wrote for it.
				var name = item.ParamName + i.ToStringInvariant();
				SetParameterInQuery(query, name, item, hqlParams);
			}

			// i keeps counting from _where.Count, so sub-query condition j gets index _where.Count
			// + j. This matches the whereCount each sub-select receives when rendered, added to
			// the index AddSubSelectCondition gave it.
			int j = 0;
			while (j < _subSelectCondition.Count)
			{
				var condItem = _subSelectCondition[j];
				var name = condItem.ParamName + i.ToStringInvariant();
				// A name is bound only when the text contains it. Service columns removed from the
				// select list also drop their sub-queries and the parameters inside them.
				if (!condItem.WithoutArguments && !condItem.IsOutOfDate && query.QueryString.IndexOf(":" + name, StringComparison.Ordinal) >= 0)
				{
					SetParameterInQuery(query, name, condItem, hqlParams);
				}

				++j;
				++i;
			}

			for (int k = 0; k < _subConditions.Count; k++)
			{
				var subConditions = _subConditions[k].Where;
				for (int m = 0; m < subConditions.Count; m++)
				{
					var condItem = subConditions[m];

					// A combined group inside a sub-condition carries its own start index,
					// recorded by GetResultQuery.
					if (condItem is HqlCombinedConditionItem combinedCond)
					{
						SetParamsInCombinedCondition(query, combinedCond, hqlParams);
						continue;
					}

					// Plain conditions of a sub-condition are numbered from the start index that
					// GetResultQuery stored, one index per position.
					var name = condItem.ParamName + (_subConditions[k].InitialParamIndex + m).ToStringInvariant();
					if (!condItem.WithoutArguments && !condItem.IsOutOfDate && query.QueryString.IndexOf(":" + name, StringComparison.Ordinal) >= 0)
					{
						SetParameterInQuery(query, name, condItem, hqlParams);
					}
				}

				// An aggregate sub-condition compares the aggregate with its own parameter. That
				// parameter is named with the LastParamIndex that GetResultQuery reached after its
				// inner conditions.
				if (_subConditions[k].HasAggregate && !_subConditions[k].Condition.WithoutArguments)
				{
					SetParameterInQuery(query, _subConditions[k].Condition.ParamName + _subConditions[k].LastParamIndex.ToStringInvariant(), _subConditions[k].Condition, hqlParams);
				}
			}

			// Top-level combined groups are skipped in the _where loop because they report no
			// arguments; their members are bound here.
			foreach (var combinedCond in _combinedConditions)
			{
				SetParamsInCombinedCondition(query, combinedCond, hqlParams);
			}
		}

		/// <summary>
		/// Binds the main condition, then each relative condition, with consecutive indexes
		/// starting at InitParamIndex. This is the order GetResultHql used, since both walk the
		/// same dictionary. For example, start 7 with two relatives binds indexes 7, 8 and 9.
		/// </summary>
		private static void SetParamsInCombinedCondition(IQuery query, HqlCombinedConditionItem condition, IList<string> hqlParams)
		{
			int namingIndex = condition.InitParamIndex;
			var mainCondParamName = condition.MainCondition.ParamName + namingIndex++;
			SetParameterInQuery(query, mainCondParamName, condition.MainCondition, hqlParams);

			var relativeConds = condition.RelativeConditions.Values.SelectMany(l => l).ToList();
			foreach (var cond in relativeConds)
			{
				var condParamName = cond.ParamName + namingIndex++;
				SetParameterInQuery(query, condParamName, cond, hqlParams);
			}
		}

		private static void SetParameterInQuery(IQuery query, string paramName, IHqlConditionItem condition, IList<string> hqlParams)
		{
			// Multi-value conditions such as In are bound as a list, matching the (:name) form
			// that ParamNameForHqlQuery writes for them.
			if (condition.MultiArguments)
			{
				// An In over no values binds one null, which has no type of its own: it is bound as the property's, since
				// PostgreSQL refuses to compare a text null with a number column.
				if (condition is HqlConditionItem item && condition.ParamList.Cast<object>().All(v => v == null))
					query.SetParameterList(paramName, condition.ParamList, NHibernateUtil.GuessType(item.ParamType));
				else
					query.SetParameterList(paramName, condition.ParamList);
				// hqlParams only records what was bound, for the error log in List.
				hqlParams.Add("ParamName:" + paramName + ": " + String.Join(", ", condition.ParamList.Cast<object>()));
			}
			else
			{
				if (condition.HasLikeOperator)
				{
					// Like conditions are bound as text, since the query concatenates their value
					// with the '%' wildcards.
					query.SetString(paramName, condition.ParamValue.ToString());
				}
				else
				{
					query.SetParameter(paramName, condition.ParamValue);
				}

				hqlParams.Add("ParamName:" + paramName + ": " + condition.ParamValue);
			}
		}

		/// <summary>
		/// Оборачивает передаваемое значение в одинарные кавычки, если для этого имеются основания исходя
		/// из передадного типа
		/// </summary>
		/// <param name="value">Значение</param>
		/// <param name="type">Тип значения</param>
		/// <returns></returns>
		protected static string WrapInQuotesIfNeeded(object value, Type type)
		{
			if (value is null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (type is null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			// Dates, Guids and time spans are quoted so they can be written into HQL as literals;
			// a one-hour TimeSpan becomes '01:00:00'. Every other value is written through
			// ToString.
			bool isNeeded = (
				type == typeof(DateTime) || type == typeof(DateTime?)
				|| type == typeof(Guid) || type == typeof(Guid?)
				|| type == typeof(TimeSpan) || type == typeof(TimeSpan?)
			);

			return isNeeded ? "'" + value + "'" : value.ToString();
		}

		/// <summary>
		/// Renders a calculated column's expression with its first field argument mapped to
		/// selAlias. It registers the result for where, group by and order by items that name the
		/// same expression. For items without an expression it returns false and leaves the alias
		/// unchanged.
		/// </summary>
		private bool TryGetHqlExpression(Dictionary<string, string> columnExpressionArguments,
			IDictionary<string, string> subQueriesForFilter, HqlBaseItem baseItem, string selAlias, out string hqlExpression)
		{
			var selectItem = baseItem as ICalculatedColumn;
			if (selectItem is null || selectItem.ColumnExpression is null)
			{
				hqlExpression = null;
				return false;
			}

			// First throws when the expression has no field argument, so every calculated column
			// needs at least one.
			var arg = selectItem.ColumnExpression.Arguments.First(arg => arg.IsField);
			var argPropPathInfo = (PropertyPathInfo)arg.Value;

			// Other arguments recorded under this argument's entity path are moved to selAlias's
			// entity alias before rendering, so all of them point at the same join.
			HqlBaseItem.SetFieldExpressionArgumentsAlias(argPropPathInfo, selAlias, columnExpressionArguments);
			// An alias already recorded for this argument, for example by
			// InitializeServiceColumns, is kept.
			if (!columnExpressionArguments.ContainsKey(argPropPathInfo.PropertyPathWithRoot))
			{
				columnExpressionArguments.Add(argPropPathInfo.PropertyPathWithRoot, selAlias);
			}

			hqlExpression = selectItem.ColumnExpression.ToHqlString(columnExpressionArguments);
			SetColumnExpressionForFilter(selectItem, hqlExpression, subQueriesForFilter);

			return true;
		}

		/// <summary>
		/// Renders the whole HQL text for the chosen query type from the item lists built by
		/// ParseParametersForJoins. As a side effect, rendering sub-conditions and combined
		/// conditions records the start indexes that SetHqlParameters needs.
		/// </summary>
		protected virtual string PrepareHqlStatement(QueryType queryType)
		{
			var sb = PooledStringBuilder.Get(512);

			sb.AppendLine("  select ");

			if (queryType == QueryType.Count)
			{
				// The default is count(*). The loop below may replace it with count(distinct
				// column), which counts distinct values of that column instead of rows.
				sb.Append(INDENT_SELECT_ITEM);
				var countExpr = PooledStringBuilder.Get(512);
				countExpr.Append("count(*)\n");

				for (int i = 0; i <= _select.Count - 1; i++)
				{
					// This check sits inside the loop. So a single group with no filters gives
					// count(distinct group column) only when at least one column is selected.
					if (_group.Count == 1 && _where.Count == 0)
					{
						countExpr.Clear();
						countExpr.Append("count(distinct ").Append(_group[0].PropertyAlias).Append(")\n");
						break;
					}
					// Otherwise the first Id column without a return alias is counted distinct;
					// for example, Invoice_0.Id gives count(distinct Invoice_0.Id).
					if (String.IsNullOrWhiteSpace(_select[i].ReturnAlias) && _select[i].PropertyPath == "Id")
					{
						countExpr.Clear();
						countExpr.Append("count(distinct ");
						countExpr.Append(_select[i].IsLocalized ? _select[i].PropertyPath.Replace('.', '_') : _select[i].PropertyAlias);
						countExpr.Append(")\n");
						break;
					}
				}

				sb.Append(countExpr);

				PooledStringBuilder.Free(countExpr);
			}
			else if (queryType == QueryType.EntitiesSelection)
			{
				sb.Append(INDENT_SELECT_ITEM);
				// The master alias is that of the first main join; First throws if there is none.
				string masterEntityAlias = _joins.JoinStatements.First(j => j.IsMainJoin).RootEntityAlias;
				sb.AppendLine(masterEntityAlias);
			}

			// A copy, so InitializeServiceColumns can remove service columns for this statement
			// without changing _select.
			var selectList = _select.ToList();

			var columnArgsForCalc = new Dictionary<string, string>();
			var columnsForFilter = new Dictionary<string, string>();
			var subQueriesForFilter = new Dictionary<string, string>();
			// Fills three maps used below. One holds the aliases of expression arguments. One
			// holds the select expressions of columns that conditions compare against. One holds
			// the expressions that where, group by and order by items must repeat instead of an
			// alias.
			InitializeServiceColumns(queryType, selectList, columnArgsForCalc, columnsForFilter, subQueriesForFilter);

			// Флаг, указывает идет ли агрегация по полям (для SQL-представлений)
			// если да, то после сортировки ставиться group by по неагрегированным столбцам
			bool hasAgregateColumn = false;
			// Plain, non-aggregate columns in select order. When an aggregate column exists, they
			// become the group by list.
			var orderedColumns = new List<string>();

			if (queryType == QueryType.Selection)
			{
				bool first = true;
				for (int i = 0; i <= selectList.Count - 1; i++)
				{
					var item = selectList[i];
					// A return alias adds ' AS  alias' after the item.
					var returnAlias = !String.IsNullOrEmpty(item.ReturnAlias) ? " AS  " + item.ReturnAlias : string.Empty;
					var itemLine = string.Empty;

					// Localized columns are referred to by their path with dots replaced by
					// underscores, for example Name.Text becomes Name_Text, instead of by their
					// join alias.
					if (item.IsLocalized)
					{
						itemLine += item.PropertyPath.Replace('.', '_');
					}
					else
					{
						itemLine += item.PropertyAlias;
					}

					switch (item)
					{
					case HqlFixedSelectItem hqlF:
						// A fixed column is selected as a quoted constant.
						itemLine = "'" + hqlF.Value + "'";
						break;
					case HqlSubSelectItem hqlSub:
						// The sub-select receives the argument map and the column expressions, so
						// its inner conditions can use them. It is numbered from _where.Count,
						// like its parameters in SetHqlParameters.
						hqlSub.ColumnExpressionArguments = columnArgsForCalc;
						itemLine = hqlSub.GetSubqueryHql(_where.Count, columnsForFilter);
						SetColumnExpressionForFilter(hqlSub, itemLine, subQueriesForFilter);
						break;
					default:
					{
						// Detail and aggregate columns are wrapped in their aggregate, for example
						// sum(x); a function not listed in the template map falls back to count.
						// These columns are never added to orderedColumns, so they stay out of an
						// automatic group by.
						if (item.IsFromDetail || item.IsAggregate)
						{
							if (TryGetHqlExpression(columnArgsForCalc, subQueriesForFilter, (HqlBaseItem)item, itemLine, out string expression))
							{
								itemLine = expression;
							}

							var hasColumnExpression = item.ColumnExpression != null;
							if (item.IsAggregate || !hasColumnExpression)
							{
								itemLine = string.Format(Cult.Inv(), item.GetAggregateHQLTemplate(), itemLine);
								hasAgregateColumn = true;
							}

							break;
						}

						orderedColumns.Add(itemLine);

						// An Id column gets distinct in two cases: when a detail filter is present
						// and the column is neither UDF nor extender, or when it is the first
						// column and a UDF sort or filter is present. Master rows repeated by
						// those joins then come out once.
						if (item.PropertyPath == "Id"
						    && (_where.Any(w => w.IsFromDetail) && !item.IsFromUDF && !IsExtender(item.EntityType)
						        || i == 0 && (_sort.Any(s => s.IsFromUDF) || _where.Any(w => w.IsFromUDF))))
						{
							itemLine = "distinct " + itemLine;
							break;
						}

						if (TryGetHqlExpression(columnArgsForCalc, subQueriesForFilter, (HqlBaseItem)item, itemLine, out string calcExpression))
						{
							itemLine = calcExpression;
						}

						break;
					}
					}

					// Items that render to nothing are left out, and the comma logic below counts
					// only items actually written.
					if (string.IsNullOrWhiteSpace(itemLine))
					{
						continue;
					}

					sb.Append(INDENT_SELECT_ITEM);
					if (first)
					{
						first = false;
					}
					else
					{
						sb.Append(',');
					}

					sb.Append(itemLine).Append(returnAlias);
					sb.AppendLine();
				}
			}

			sb.Append(INDENT_FROM).AppendLine("from ");
			// All join chains go into one from clause, separated by commas in
			// HqlJoinStatement.FromHqlStatement. The equalities that tie them together are added
			// to the where clause further down.
			sb.Append(INDENT_FROM_ITEM).AppendLine(_joins.FromHqlStatement());

			int whereCount = 0;
			Dictionary<int, List<String>> ors = null;
			if (_where.Count > 0)
			{
				sb.AppendLine("   where ");

				foreach (IHqlConditionItem currentWhere in _where)
				{
					// Each condition is rendered through GetHqlWhere, which may substitute
					// expressions from the maps filled above.
					var whereStr = GetHqlWhere(currentWhere, columnsForFilter, subQueriesForFilter);

					// Conditions of an OR group are held back and written after the plain ones,
					// one parenthesised group per OrGroupNumber. All general-search conditions
					// share group -1, so a search over three columns yields (a or b or c).
					if (currentWhere.IsInOrGroup)
					{
						ors = ors ?? new Dictionary<int, List<string>>();
						ors.GetOrAdd(currentWhere.OrGroupNumber, _ => new List<string>()).Add(whereStr);
						continue;
					}

					// The first written condition takes the plain indent, and each later one is
					// prefixed with 'and'.
					sb.Append(whereCount == 0 ? INDENT_WHERE_ITEM : INDENT_WHERE_AND_ITEM);
					sb.Append(whereStr);

					++whereCount;
				}

				if (ors != null)
				{
					sb.Append(whereCount == 0 ? INDENT_WHERE_ITEM : INDENT_WHERE_AND_ITEM);

					// Groups are written in ascending number and joined to each other with 'and'.
					// The first group uses the separator written just before the loop.
					foreach (int order in ors.Keys.OrderBy(k => k))
					{
						if (order > ors.Keys.Min())
						{
							sb.Append(INDENT_WHERE_AND_ITEM);
						}
						sb.AppendLine("(");
						sb.Append(String.Join("\n      or ", ors[order]));
						sb.AppendLine("\n)");
					}
				}
			}

			// When rows are sorted by a UDF value but not filtered by one, the equalities of UDF
			// joins bound through a field are left out of the where clause.
			bool udfSortExists = _sort.Any(s => s.IsFromUDF);
			bool udfWhereExists = _where.Any(w => w.IsFromUDF);
			var ignoreUdfJoinsForJoins = udfSortExists && !udfWhereExists;
			var whereStatement = _joins.WhereHqlStatements(ignoreUdfJoinsForJoins);

			if (!String.IsNullOrWhiteSpace(whereStatement))
			{
				// If the where keyword was already written, the join equalities are appended with
				// 'and'; otherwise this line writes the keyword itself.
				sb.AppendFormat(Cult.Inv(), "{0} {1} \n", _where.Count > 0 ? whereCount > 0 || ors != null ? INDENT_WHERE_AND_ITEM : string.Empty : "   where \n", whereStatement);
			}
			else if (_where.Count > 0 && whereCount == 0 && ors == null)
			{
				// if there is no join-based where statement and only one parameter in where clause
				// then remove 'where' clause from statement
				sb.Replace("where ", string.Empty);
			}

			// Explicit grouping applies only to Selection, and a calculated group column is
			// replaced by its expression text.
			if (queryType == QueryType.Selection && _group.Count > 0)
			{
				sb.AppendLine();
				sb.AppendLine("group by ");
				for (int i = 0; i <= _group.Count - 1; i++)
				{
					var item = _group[i];
					var itemLine = item.PropertyAlias;
					if (!String.IsNullOrWhiteSpace(item.FieldExpressionName) && subQueriesForFilter.ContainsKey(itemLine))
					{
						itemLine = subQueriesForFilter[itemLine];
					}

					sb.Append("         ").Append(itemLine);
					if (i < _group.Count - 1)
					{
						sb.Append(',');
					}

					sb.AppendLine();
				}
			}

			// Для корректности агрегации по столбцам наличие хотя бы одного столбца с агрегированными данными (SQL-представления)
			// требует added group by uniqe Id - иначе СУБД отдавала не верные данные (MSSQL server)
			// добавляем везде group by по всем неагрегированным столбцам  
			else if (hasAgregateColumn)
			{
				//Собираем столбцы сортировки
				for (int i = 0; i <= _sort.Count - 1; i++)
				{
					// Sort columns join the automatic group by unless they are already present or
					// use the order_col_ prefix, so ordering by them stays valid next to the
					// aggregates.
					if (!String.IsNullOrEmpty(_sort[i].PropertyAlias) && !_sort[i].PropertyAlias.StartsWith("order_col_", StringComparison.InvariantCulture)
						&& !orderedColumns.Contains(_sort[i].PropertyAlias))

					{
						orderedColumns.Add(_sort[i].PropertyAlias);
					}
				}

				sb.AppendLine();
				sb.AppendLine("group by ");
				for (int i = 0; i <= orderedColumns.Count - 1; i++)
				{
					sb.Append("         ").Append(orderedColumns[i]);

					if (i < orderedColumns.Count - 1)
					{
						sb.AppendLine(",");
					}

					sb.AppendLine();
				}


			}

			// Count and EntitiesSelection return here, before any order by is written.
			if (queryType != QueryType.Selection)
			{
				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			else if (_sort.Count == 0)
			{
				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			sb.AppendLine();
			sb.AppendLine("order by ");
			for (int i = 0; i <= _sort.Count - 1; i++)
			{
				var item = _sort[i];
				var itemLine = item.PropertyAlias;
				// As with group by, a sort on a calculated column uses the expression text
				// registered for its alias.
				if (!String.IsNullOrWhiteSpace(item.FieldExpressionName) && subQueriesForFilter.ContainsKey(itemLine))
				{
					itemLine = subQueriesForFilter[itemLine];
				}

				// SortDirection already carries its leading space, for example ' desc'.
				sb.Append(INDENT_ORDER_BY_ITEM).Append(itemLine).Append(item.SortDirection);
				if (i < _sort.Count - 1)
				{
					sb.Append(',');
				}

				sb.AppendLine();
			}

			return PooledStringBuilder.GetStringAndRelease(sb);
		}

		/// <summary>
		/// Produces the where text of one condition. Sub-conditions and combined groups render
		/// themselves from their start index. A condition compared with a column gets that column's
		/// select expression appended. Any other condition is rendered against its alias or a
		/// substitute expression.
		/// </summary>
		private string GetHqlWhere(IHqlConditionItem currentWhere, Dictionary<string, string> columnsForFilter, IDictionary<string, string> subQueriesForFilter)
		{
			if (currentWhere is HqlSubConditionItem subCondition)
			{
				return subCondition.GetResultQuery(GetInitParamIndexForSubCondition(subCondition));
			}

			if (currentWhere is HqlCombinedConditionItem combinedCondition)
			{
				return combinedCondition.GetResultHql(GetInitParamIndexForCombinedCondition(combinedCondition));
			}

			var conditionItem = currentWhere as HqlConditionItem;
			// Here HqlQueryPart writes the left side and operator with no parameter name, and the
			// column's select expression from columnsForFilter follows. If no expression is
			// registered, the condition renders as an empty string.
			if (!string.IsNullOrWhiteSpace(conditionItem?.ColumnAliasForValue))
			{
				var conditionColumnQuery = GetConditionColumnQuery(currentWhere, columnsForFilter);
				return (string.IsNullOrWhiteSpace(conditionColumnQuery) ? String.Empty : currentWhere.HqlQueryPart(0) + Environment.NewLine + conditionColumnQuery);
			}

			// The lookup key is the structure field name or alias when the condition names a
			// calculated expression. Otherwise it is the structure field name or the parameter
			// name, the key InitializeServiceColumns uses for filtered service columns.
			var propAlias = currentWhere.StructureFieldName ?? currentWhere.PropertyAlias;
			var arg = propAlias;
			var subQueryExist = !String.IsNullOrWhiteSpace(conditionItem.FieldExpressionName) && subQueriesForFilter.ContainsKey(arg);
			if (!subQueryExist)
			{
				arg = currentWhere.StructureFieldName ?? currentWhere.ParamName;
				subQueryExist = subQueriesForFilter.ContainsKey(arg);
			}

			if (subQueryExist)
			{
				propAlias = subQueriesForFilter[arg];
			}

			// The chosen text is passed as the subquery argument. For UDF conditions, HqlQueryPart
			// then fills the operator and value templates in that text instead of appending them.
			return conditionItem.HqlQueryPart(0, propAlias);
		}

		/// <summary>
		/// Сохранение в словарь code-generated выражение столбца
		/// </summary>
		/// <param name="selectItem">Select-столбец</param>
		/// <param name="columnExpression">Hql-выражение столбца</param>
		/// <param name="subQueriesForFilter"></param>
		private void SetColumnExpressionForFilter(ICalculatedColumn selectItem, string columnExpression, IDictionary<string, string> subQueriesForFilter)
		{

			// Only calculated columns have an expression to share.
			if (selectItem?.ColumnExpression is null)
			{
				return;
			}

			var expName = selectItem.ColumnExpression.Name;

			// Every where, group and sort item that names this expression is mapped from its alias
			// to the expression text. An alias already present keeps its first expression.
			foreach (var filter in _where)
			{
				if (!(filter is HqlConditionItem))
				{
					continue;
				}
				if (!String.IsNullOrWhiteSpace(((HqlConditionItem)filter).FieldExpressionName) &&
					String.CompareOrdinal(((HqlConditionItem)filter).FieldExpressionName, expName) == 0 &&
					!subQueriesForFilter.ContainsKey(filter.PropertyAlias))
				{
					subQueriesForFilter.Add(((HqlConditionItem)filter).PropertyAlias, columnExpression);
				}
			}

			foreach (var groupItem in _group)
			{
				if (!String.IsNullOrWhiteSpace(groupItem.FieldExpressionName) &&
					String.CompareOrdinal(groupItem.FieldExpressionName, expName) == 0 &&
					!subQueriesForFilter.ContainsKey(groupItem.PropertyAlias))
				{
					subQueriesForFilter.Add(groupItem.PropertyAlias, columnExpression);
				}
			}

			foreach (var sortItem in _sort)
			{
				if ((!String.IsNullOrWhiteSpace(sortItem.FieldExpressionName)) &&
					(String.CompareOrdinal(sortItem.FieldExpressionName, expName) == 0) &&
					(!subQueriesForFilter.ContainsKey(sortItem.PropertyAlias)))
				{
					subQueriesForFilter.Add(sortItem.PropertyAlias, columnExpression);
				}
			}
		}

		/// <summary>
		/// Инициализация служебных столбцов
		/// </summary>
		/// <param name="queryType">Тип запроса</param>
		/// <param name="selectList">Список select-столбцох</param>
		/// <param name="columnExpressionArguments">Аргументы вычисляемых выражений</param>
		/// <param name="columnsForFilter">Столбцы для фильтрации</param>
		/// <param name="subQueriesForFilter">SubQuery для фильтрации</param>
		private void InitializeServiceColumns(QueryType queryType, IList<IHqlSelectItem> selectList, IDictionary<string, string> columnExpressionArguments,
			IDictionary<string, string> columnsForFilter, IDictionary<string, string> subQueriesForFilter)
		{
			//Аргументы вычисляемых выражений
			var expressionColumns = selectList.Where(s => s.ColumnExpression != null).SelectMany(s => s.ColumnExpression.Arguments.Where(a => a.IsField && ((PropertyPathInfo)a.Value) != s.PropertyPathInfo).Select(a => (PropertyPathInfo)a.Value)).ToArray();

			//Служебные столбцы можно убрать из выборки
			foreach (var item in selectList.OrderBy(s => !expressionColumns.Contains(s.PropertyPathInfo)).ToList())
			{
				// remove marks columns that exist only to feed an expression or a filter and must
				// not appear in the select list.
				bool remove = false;
				// Same alias rule as in the select list: localized columns use their path with
				// underscores.
				var propAlias = item.IsLocalized ? item.PropertyPath.Replace('.', '_') : item.PropertyAlias;
				var columnExpression = item.ColumnExpression;

				var expressionColumn = item as ICalculatedColumn;
				// A column used as an argument of another column's expression records its alias
				// under its path, so that expression renders with it. For a sub-select, the whole
				// sub-query is recorded instead of an alias.
				if (expressionColumn is not null && expressionColumns.Contains(item.PropertyPathInfo))
				{
					if (item is HqlSubSelectItem subItem)
					{
						propAlias = subItem.GetSubqueryHql(_where.Count);
					}

					columnExpressionArguments.Add(item.PropertyPathInfo.PropertyPathWithRoot, propAlias);

					// A pure argument column without an expression of its own is dropped once its
					// alias is recorded.
					if (expressionColumn.IsExpressionArgument && columnExpression == null)
					{
						remove = true;
					}
				}

				// forCount holds only for Count queries whose filters use this column's
				// expression. Those filters still need the expression text, even though Count
				// renders no column list.
				bool forCount = queryType == QueryType.Count && columnExpression != null && _where.Any(f => String.CompareOrdinal(((f as HqlConditionItem)?.FieldExpressionName), columnExpression.Name) == 0);
				var itemAlias = item.PropertyAlias.Replace('.', '_');
				// isFilterParam holds when some where condition's parameter name equals this
				// column's alias with dots replaced by underscores.
				bool isFilterParam = _where.Any(f => String.CompareOrdinal(((f as HqlConditionItem)?.ParamName), itemAlias) == 0);
				bool forFilter = (item as IServiceColumn)?.IsForFilter == true;

				// Columns needed by filters register their expressions. Columns kept only for
				// filtering or counting are removed, while a column that a filter names by
				// parameter stays selected.
				if (forFilter || forCount || isFilterParam)
				{
					if (!isFilterParam)
					{
						remove = true;
					}

					var subColumn = item as HqlSubSelectItem;
					if (subColumn is not null)
					{
						// For sub-select columns, both forms of the sub-query are stored. The
						// where form is keyed for substitution in conditions. The select form is
						// stored under the column's alias, for conditions that compare against the
						// column.
						if (item.IsFromDetail || forCount || isFilterParam && !forCount)
						{
							subColumn.ColumnExpressionArguments = columnExpressionArguments;
							var selectSubquery = subColumn.GetSubqueryHql(_where.Count);
							var whereSubquery = subColumn.GetWhereSubqueryHql(_where.Count);
							// The key is the structure field name or underscore alias for a column
							// named by a filter, otherwise the sub-select's alias or path.
							var key = (isFilterParam ? item.StructureFieldName ?? itemAlias : subColumn.PropertyAlias) ?? subColumn.PropertyPath;
							subQueriesForFilter.Add(key, whereSubquery);
							columnsForFilter.Add(item.ReturnAlias ?? item.StructureFieldName ?? item.PropertyAlias, selectSubquery);
						}
					}
					else
					{
						// Detail, aggregate and count-filter columns are registered wrapped in
						// their aggregate and expression; other columns are registered with their
						// plain alias.
						if ((item.IsFromDetail || item.IsAggregate) || forCount)
						{
							if (item.IsAggregate)
							{
								propAlias = string.Format(Cult.Inv(), item.GetAggregateHQLTemplate(), propAlias);
							}

							if (columnExpression is not null)
							{
								var propertyPathInfo = (PropertyPathInfo)columnExpression.Arguments.First(a => a.IsField).Value;
								columnExpressionArguments.Add(propertyPathInfo.PropertyPathWithRoot, propAlias);
								HqlBaseItem.SetFieldExpressionArgumentsAlias(propertyPathInfo, propAlias, columnExpressionArguments);
								propAlias = columnExpression.ToHqlString(columnExpressionArguments);
								// The rendered expression is keyed by the underscore alias when a
								// filter names the column, so GetHqlWhere finds it by parameter
								// name.
								subQueriesForFilter.Add(isFilterParam ? itemAlias : item.PropertyAlias, propAlias);
							}

							columnsForFilter.Add(item.ReturnAlias ?? item.PropertyPath, propAlias);
						}
						else
						{
							columnsForFilter.Add(item.ReturnAlias ?? item.PropertyPath, propAlias);
						}
					}
				}

				if (remove)
				{
					// Removal affects only the local copy passed in by PrepareHqlStatement.
					selectList.Remove(item);
				}
			}
		}

		/// <summary>
		/// 	Получение субзапроса по условию фильтрации для вычисляемого столбца или столбца с UDF-атрибутом
		/// </summary>
		/// <param name="hqlItem">IHqlConditionItem</param>
		/// <param name="subQueriesForFilter"></param>
		/// <returns>Результирующий запрос</returns>
		private static string GetConditionColumnQuery(IHqlConditionItem hqlItem, IDictionary<string, string> subQueriesForFilter)
		{
			// Looks up the select expression of the column a condition compares with. An empty
			// result makes GetHqlWhere drop the condition text.
			string returnAlias = (hqlItem as HqlConditionItem)?.ColumnAliasForValue;
			if (String.IsNullOrWhiteSpace(returnAlias) || !subQueriesForFilter.ContainsKey(returnAlias))
			{
				return string.Empty;
			}

			return subQueriesForFilter[returnAlias];
		}

		/// <summary>
		/// Start index of a sub-condition's parameters. It adds the number of plain _where items,
		/// every condition of every top-level combined group, and the conditions of earlier
		/// sub-conditions, counting a nested group by all its members. With 5 plain items, one
		/// group of 3 and an earlier sub-condition of 2, this one starts at 10.
		/// </summary>
		private int GetInitParamIndexForSubCondition(HqlSubConditionItem conditionItem)
		{
			int initParamIndex = _where.Count - _combinedConditions.Count - _subConditions.Count;
			int complexGroupParamsCount = 0;
			foreach (var combinedCond in _combinedConditions)
			{
				complexGroupParamsCount += combinedCond.GetAllConditionsCount();
			}

			int subConditionParamsCount = 0;

			var itemIndex = _subConditions.IndexOf(conditionItem);

			for (int i = 0; i < itemIndex; i++)
			{
				foreach (var item in _subConditions[i].Where)
				{
					if (item is HqlCombinedConditionItem combinedCond)
					{
						subConditionParamsCount += combinedCond.GetAllConditionsCount();
						continue;
					}

					subConditionParamsCount++;
				}

			}

			var res = initParamIndex + complexGroupParamsCount + subConditionParamsCount;

			return res;
		}

		/// <summary>
		/// Start index of a top-level combined group: the number of plain _where items plus the
		/// members of earlier groups. With 5 plain items and an earlier group of 3, the next group
		/// starts at 8.
		/// </summary>
		private int GetInitParamIndexForCombinedCondition(HqlCombinedConditionItem condition)
		{
			int initParamIndex = _where.Count - _combinedConditions.Count - _subConditions.Count;
			var item = _combinedConditions.IndexOf(condition);
			int complexGroupParamsCount = 0;
			for (int i = 0; i < item; i++)
			{
				complexGroupParamsCount += _combinedConditions[i].GetAllConditionsCount();
			}

			return initParamIndex + complexGroupParamsCount;
		}

		/// <summary>
		/// Expands a general-search filter into one OR-grouped condition per searchable column, so
		/// a row matches when any column matches the text.
		/// </summary>
		private void ParseGeneralSearchFilter(FilterParameter generalFilter)
		{
			var value = generalFilter.PropertyValue;
			var selectedColumnName = string.Empty;
			// The value may carry a column restriction in the form text&COLUMN_NAME=column; for
			// example, abc&COLUMN_NAME=Number searches abc in the Number column only.
			if (generalFilter.PropertyValue.Contains("&COLUMN_NAME="))
			{
				// Empty parts are kept, so an empty search text or column name still gives two
				// parts.
				var splittedValue = value.Split(new[]{"&COLUMN_NAME="}, StringSplitOptions.None);
				value = splittedValue[0];
				selectedColumnName = splittedValue[1];
			}

			List<ColumnParameter> colParameters;
			if (string.IsNullOrWhiteSpace(selectedColumnName))
			{
				// Without a restriction, Id-like columns are searched only when their entity or
				// target entity has a natural id, or when they are aggregated outside UDF and
				// indirect types. Other columns must be visible and not on indirect references.
				// They also must not be Ver, not decimal-count fields, and not calculated.
				colParameters = Parameters.Columns.Where(
					c =>
					{
						if (c.PropertyPath.EndsWith("Id", StringComparison.InvariantCulture))
						{
							if (c.EnityType.IsImplementInterface(typeof(IEntityWithNaturalId)) ||
								(c.PropertyEntityType?.IsImplementInterface(typeof(IEntityWithNaturalId)) ?? false))
							{
								return true;
							}

							return c.Aggregate != 0 && !MappingConvention.IsUDF(c.EnityType) && !MappingConvention.IsIndirectReference(c.EnityType, true);
						}

						return !c.IsHidden && !MappingConvention.IsIndirectReference(c.EnityType) && c.PropertyPath != "Ver"
						&& !c.PropertyPath.EndsWith("DecimalsNumber", StringComparison.InvariantCulture)
						&& (c.PropertyExpressionsForCalculation == null || c.PropertyExpressionsForCalculation.Count == 0);
					}).ToList();
			}
			else
			{
				// With a restriction, matching plain columns are kept. A calculated column is
				// replaced by the columns its calculation reads.
				colParameters = Parameters.Columns.Where(c => c.GetColumnFieldName() == selectedColumnName).ToList();
				var parameters = colParameters.Where(x => x.PropertyExpressionsForCalculation.IsNullOrEmpty()).ToList();
				foreach (var ppi in colParameters.Where(x => !x.PropertyExpressionsForCalculation.IsNullOrEmpty())
					.SelectMany(x => x.PropertyPathInfo.PropertiesForCalculation).Distinct())
				{
					var ppiColName = ppi.PropertyPath_AsFieldName;
					// Input columns already chosen, compared by field name, are not added twice.
					if (parameters.Any(x => x.GetColumnFieldName() == ppiColName))
					{
						continue;
					}

					// First throws when a calculation input is not among the requested columns.
					var param = Parameters.Columns.First(c => c.GetColumnFieldName() == ppiColName);
					parameters.Add(param);
				}

				colParameters = parameters;
			}

			// Used only to test whether the text converts to a bool value.
			var strToValueConvertor = new FilterParameterConverter(typeof(bool));
			foreach (var colParameter in colParameters)
			{
				var oper = generalFilter.Operator;
				var propValue = value;
				// Enum columns search by the enum values the text parses into, using In. A column
				// whose parse fails is skipped.
				if (colParameter.PropertyType.IsEnumExt())
				{
					if (!GeneralSearchCustomValueHelper.TryParseEnumValue(colParameter.PropertyType, oper, ref propValue))
					{
						continue;
					}

					oper = FilterOperator.In;
				}
				else if (colParameter.EnityType.IsGenericInterfaceImplementation(typeof(IDirectionConverter<>)) && colParameter.PropertyType == typeof(bool))
				{
					// Boolean columns of direction-converter entities accept the converter's
					// direction symbols. If the converter rejects the text and it is not a bool
					// either, the column is skipped; otherwise it is compared with Equal.
					bool needToBreak = false;
					var instanceOfConverter = colParameter.EnityType.GetImplementedGenericInterface(typeof(IDirectionConverter<>));
					var genericArguments = instanceOfConverter.GetGenericArguments();
					var converter = Activator.CreateInstance(genericArguments[0]) as IDirectionConverter;
					if (converter is not null && !converter.TryConvertSymbolToDirection(colParameter.PropertyPath, ref propValue))
					{
						if (strToValueConvertor.ConvertValue(propValue, null) == null)
						{
							needToBreak = true;
						}
					}
					if (needToBreak)
					{
						continue;
					}

					oper = FilterOperator.Equal;
				}

				// OrGroupNumber -1 puts all generated conditions into one OR group.
				var generalFilterParameter = new FilterParameter(colParameter.PropertyPathInfo)
					                             {
						                             EnityType = colParameter.EnityType, PropertyPath = colParameter.PropertyPath, Operator = oper, PropertyValue = propValue,
						                             PropertyType = colParameter.PropertyType, IsInOrGroup = true, OrGroupNumber = -1, AdditionalValue = colParameter.AdditionalValue,
						                             OrderAlias = colParameter.OrderAlias, UdfRefEntityType = colParameter.UdfRefEntityType
					                             };

				// isForGeneralSearch selects HqlConditionItemForGeneralSearch and prevents the
				// Contains-to-In rewrite.
				ParseFilterParameter(generalFilterParameter, true);
			}
		}

		/// <summary>
		/// Turns filters on indirect-reference entities into exists or aggregate sub-queries,
		/// grouped by entity type.
		/// </summary>
		private void ParseIndirectEntitiesFilters(IReadOnlyCollection<FilterParameter> filters)
		{
			var filtersGroupsByRefType = filters.GroupBy(f => f.EnityType);
			foreach (var filtersGroup in filtersGroupsByRefType)
			{
				var filtersModels = filtersGroup.ToList();

				// Filters with an aggregate become conditions inside a sub-query, while each of
				// the others starts a sub-query of its own.
				var whereOnlyFilters = filtersModels.Where(f => f.Aggregates == AggregateFunction.None).ToList();
				var filtersForAggregation = filtersModels.Where(f => f.Aggregates != AggregateFunction.None).ToList();

				if (whereOnlyFilters.Count > 0)
				{
					foreach (var subCond in whereOnlyFilters)
					{
						// Each plain filter gets the aggregate filters aimed at its path or at no
						// path. So an aggregate filter without a path is repeated in every
						// sub-query of that type.
						var inSubCondFilters = filtersForAggregation
							.Where(ic => ic.SubConditionPropPath.IsNullOrEmpty() || ic.SubConditionPropPath == subCond.PropertyPathInfo.PropertyPathWithRoot).ToList();
						InitSubConditionItem(subCond, inSubCondFilters);
					}

					continue;
				}
				if (filtersForAggregation.Count > 0)
				{
					// Without plain filters, the first aggregate filter leads the sub-query, and
					// the others join it under the same path rule.
					var subCond = filtersForAggregation[0];

					var inSubCondFilters = filtersForAggregation.Skip(1)
						.Where(ic => ic.SubConditionPropPath.IsNullOrEmpty() || ic.SubConditionPropPath == subCond.PropertyPathInfo.PropertyPathWithRoot).ToList();

					InitSubConditionItem(subCond, inSubCondFilters);
				}
			}
		}

		/// <summary>
		/// Builds one sub-condition. It is registered in _where, which fixes its position in the
		/// text, and in _subConditions, which fixes its parameter numbering.
		/// </summary>
		private void InitSubConditionItem(FilterParameter mainParameter, IList<FilterParameter> innerParameters)
		{
			// A filter Id is null on the detail type is used as the sub-condition itself. With
			// IsNot unset it renders as not exists (...), meaning no such detail row exists.
			var isNeedToOverrideAllCondition = mainParameter.PropertyPath == "Id" && mainParameter.Operator == FilterOperator.Null;
			// Otherwise a plain filter is wrapped in a generated Id is not null parameter, whose
			// IsNot makes GetResultQuery write exists (...), and the filter goes inside the
			// sub-query. An aggregate filter is used directly and compares the aggregate.
			var parameter = isNeedToOverrideAllCondition || mainParameter.HasAggregates
				                ? mainParameter
				                : new FilterParameter(new PropertyPathInfo(mainParameter.EnityType))
					                {
						                Operator = FilterOperator.Null,
						                IsNot = true,
						                PropertyType = EntityMetaDataManager.EntityMetaData(mainParameter.EnityType).PKType,
						                IsInOrGroup = mainParameter.IsInOrGroup,
						                OrGroupNumber = mainParameter.OrGroupNumber
					                };

			// The sub-condition gets its own join group linked to the outer one, so value-property
			// comparisons can reach outer aliases.
			var subCondItem = new HqlSubConditionItem(parameter, Parameters.MasterEntity, _joins);

			if (!mainParameter.HasAggregates && !isNeedToOverrideAllCondition)
			{
				subCondItem.AddCondition(mainParameter);
			}

			foreach (var p in innerParameters)
			{
				subCondItem.AddCondition(p);
			}

			_where.Add(subCondItem);
			_subConditions.Add(subCondItem);
		}

		private void ParseCombinedFilter(FilterParameter filter)
		{
			// Members are parsed with isForCombinedFilter set, so they are not added to _where one
			// by one and keep ParamIndex 0. Their names come only from the group's start index.
			var combinedCond = new HqlCombinedConditionItem(filter, Parameters.MasterEntity, ParseFilterParameter(filter, false, true));
			foreach (var joinOperator in filter.RelativeParameter.Keys)
			{
				foreach (var condParam in filter.RelativeParameter[joinOperator])
				{
					combinedCond.AddRelativeCondition(ParseFilterParameter(condParam, false, true), joinOperator);
				}
			}

			_where.Add(combinedCond);
			_combinedConditions.Add(combinedCond);
		}

		private HqlConditionItem ParseFilterParameter(FilterParameter filter, bool isForGeneralSearch = false, bool isForCombinedFilter = false)
		{
			// Nullable dates are treated as plain dates, so the DateTime? handling in
			// HqlConditionItem does not apply to parsed filters.
			if (filter.PropertyType == typeof(DateTime?))
			{
				filter.PropertyType = typeof(DateTime);
			}

			// An Exists filter from a detail, on a property that points back to the master and is
			// named by AdditionalValue, becomes a toggled Null test. For example, exists on
			// Line.Invoice becomes not (Invoice is null).
			if ((filter.EnityType != Parameters.MasterEntity) && !String.IsNullOrWhiteSpace(filter.AdditionalValue)
				&& !MappingConvention.IsCollection(filter.PropertyType) && filter.PropertyType == Parameters.MasterEntity
				&& filter.PropertyPath == filter.AdditionalValue && filter.Operator == FilterOperator.Exists)
			{
				filter.IsNot = !filter.IsNot;
				filter.Operator = FilterOperator.Null;
			}

			// Contains on an integer, or on a text id with a list of values, selects those values: the checked rows of a list. A text id with one value
			// keeps its Contains (a condition "Id contains ZQ").
			if (!isForGeneralSearch && filter.Operator == FilterOperator.Contains && !filter.IsNot
				&& (MappingConventionChecks.IsIntegral(Nullable.GetUnderlyingType(filter.PropertyType) ?? filter.PropertyType) || filter.PropertyPath == "Id" && filter.GetParamList().Count > 1))
				filter.Operator = FilterOperator.In;

			HqlConditionItem useJoinFilter;
			// There are three kinds of condition item: general search, comparison with another
			// property, and plain comparison with a bound value.
			if (isForGeneralSearch)
			{
				useJoinFilter = _joins.GetHqlItemWithoutCondition(filter, (param, alias, isFromEx) =>
						new HqlConditionItemForGeneralSearch(param, Parameters.MasterEntity, _regionalSettings, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter,
					filter.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement);
			}
			else if (filter.IsValueAnotherProp)
			{
				// A value-property condition reads the compared property path from PropertyValue;
				// GetHqlItemBase adds the join for that path.
				useJoinFilter = _joins.GetHqlItemWithoutCondition(filter, (param, alias, isFromEx) => new HqlConditionItemForValueProperty(param,
					Parameters.MasterEntity, filter.OrderAlias ?? alias, isFromEx, false).SetColumnAliasForValue(param.ColumnAliasForValue), IsExtender, IsUDF,
					GetClassIdFilter, filter.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement);
			}
			else
			{
				useJoinFilter = _joins.GetHqlItemWithCondition(filter, (param, alias, isFromEx) => new HqlConditionItem(param, Parameters.MasterEntity,
					filter.OrderAlias ?? alias, isFromEx, false).SetColumnAliasForValue(param.ColumnAliasForValue), IsExtender, IsUDF, GetClassIdFilter, out var __,
					filter.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement);
			}

			if (!isForCombinedFilter)
			{
				// The position in _where becomes the condition's ParamIndex, which names its
				// parameter in both the text and the binding.
				_where.Add(useJoinFilter.SetParamIndex(_where.Count));
			}

			return useJoinFilter;
		}

		/// <summary>
		/// Rebuilds all items and joins from Parameters. Columns come first, then filters (plain,
		/// combined, then indirect-entity sub-conditions), then sorting and grouping. The order of
		/// _where insertions fixes each condition's parameter index.
		/// </summary>
		private void ParseParametersForJoins()
		{
			// Инициализация переменных.
			_select.Clear();
			_subSelectCondition.Clear();
			// A new join group on each build, so joins from a previous build never carry over.
			_joins = new HqlJoinGroup(Parameters.MasterEntity);
			_where.Clear();
			_subConditions.Clear();
			_combinedConditions.Clear();
			_group.Clear();
			_sort.Clear();

			if (Parameters.MasterEntity is null)
			{
				throw new BLException("Master entity type not defined");
			}

			//Выборка
			foreach (var item in Parameters.Columns)
			{
				// Fixed columns need no join.
				if (item.IsFixed)
				{
					_select.Add(new HqlFixedSelectItem(item, Parameters.MasterEntity));
					continue;
				}
				// Unmapped columns are skipped without error.
				if (!item.IsMapped)
				{
					// Ошибка, Column не маппинг
					continue;
				}

				// True when the column is aggregated or has no expression of its own. Columns with
				// a non-aggregated expression always take the last branch.
				var noSpecificCalculation = item.IsAggregate || (!item.IsAggregate && item.ColumnExpression == null);
				// UDF-атрибут с субзапросом
				if (IsUDF(item.EnityType) && !String.IsNullOrWhiteSpace(item.AdditionalValue) && noSpecificCalculation)
				{
					// A UDF column with a code is read through a correlated sub-query. That
					// sub-query's conditions are numbered together with the other sub-query
					// conditions.
					var subSelectItem = new HqlSubSelectItem(item, Parameters.MasterEntity);
					_select.Add(subSelectItem);
					AddSubSelectCondition(subSelectItem.Where);
				}
				// Если extender, то вытаскиваем данные через subquery по фильтру на ClassId (если нет других фильтров по типу)
				else if ((item.EnityType != Parameters.MasterEntity) &&
				    MappingConvention.IsIndirectReference(item.EnityType, true) &&
				    !Parameters.Filters.Any(c => c.EnityType == item.EnityType && c.AdditionalValue == item.AdditionalValue) && noSpecificCalculation)
				{
					// A column of an indirect-reference entity with no filter on the same entity
					// and AdditionalValue is also read through a sub-query, which adds its own
					// constraints in InitWhereCondition.
					var subSelectItem = new HqlSubSelectItem(item, Parameters.MasterEntity);
					_select.Add(subSelectItem);
					AddSubSelectCondition(subSelectItem.Where);
				}
				// Если есть detail-столбцы, то все столбцы заменяем на subquery,
				else if ((item.IsFromDetailParameter(Parameters.MasterEntity) && Parameters.Columns.Count(c => c.IsFromDetailParameter(Parameters.MasterEntity)) > 1) && noSpecificCalculation
					// Но если у столбца задана агрегирующая функция - то переводим его в detail и делаем с ним тоже самое
					|| (item.AdditionalValue is not null || item.Aggregate != 0) &&
				    (Parameters.Filters.Any(f => f.AdditionalValue == item.AdditionalValue && f.EnityType == item.EnityType && String.CompareOrdinal(f.PropertyPath, item.PropertyPath) == 0)
				     || ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(item.AdditionalValue) || item.IsFromDetailParameter(Parameters.MasterEntity)) &&
				    noSpecificCalculation)
				{
					// This branch covers detail columns when more than one is requested, columns
					// with a code or aggregate that match a filter, and import-reject columns.
					// Their sub-query keeps AdditionalValue for cutting import text.
					var subSelectItem = new HqlSubSelectItem(item, Parameters.MasterEntity, item.AdditionalValue);
					_select.Add(subSelectItem);


					if (subSelectItem.Where is null)
					{
						continue;
					}

					// Conditions compared against a column alias are completed inside the
					// sub-query with the column's expression, so only the others need parameter
					// numbers here.
					var notFixedConditions = subSelectItem.Where.Where(c => String.IsNullOrWhiteSpace(c.ColumnAliasForValue)).ToList();
					// Добавляем фильтры в кондишн глобального запроса (выделены в отдельный запрос по attribute platform)
					if (notFixedConditions.Count > 0)
					{
						AddSubSelectCondition(notFixedConditions.ToList());
					}
				}
				else
				{
					//при наличии фильтров на агрегатные функции, т.е. в Filter.AggregateFilters (пример: sum(cost) > 100),
					//производим запрос в виде subquery с агрегацией
					if (item.AggregateFilters?.Any() == true)
					{
						var subSelectItem = new HqlSubSelectItem(item, Parameters.MasterEntity);
						_select.Add(subSelectItem);

						if (subSelectItem.Where != null)
						{
							AddSubSelectCondition(subSelectItem.Where);
						}

						continue;
					}

					// В противном случае просто вытаскиваем  данные
					_select.Add(_joins.GetHqlItemWithCondition(item, (param, alias, isFromEx) => new HqlSelectItem(param, Parameters.MasterEntity, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, out var filter, item.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement));

					// The extra UDF code or extender ClassId condition for this column's join is
					// added to _where, with its position as its index.
					if (filter is not null)
					{
						_where.Add(filter.SetParamIndex(_where.Count));
					}
				}
			}

			// Если мастер не UDF, то фильтруем справичники и журналы (UDF добавляем впоследствии, чтобы не нагружать объекты которые будут отброшены по фильтрам)
			IReadOnlyCollection<FilterParameter> fromAbstractRef;
			IReadOnlyCollection<FilterParameter> fromRealRef;
			// If the master is not an indirect reference, filters on indirect-reference types
			// become sub-conditions. If it is one, all filters are parsed directly.
			if (!MappingConvention.IsIndirectReference(Parameters.MasterEntity, true))
			{
				// Where
				fromAbstractRef = Parameters.Filters.Where(f => !MappingConvention.IsIndirectReference(f.EnityType, true)).ToList();
				fromRealRef = Parameters.Filters.Where(f => MappingConvention.IsIndirectReference(f.EnityType, true)).ToList();
			}
			else
			{
				fromRealRef = new List<FilterParameter>();
				fromAbstractRef = Parameters.Filters;
			}

			// Plain filters are parsed before combined ones, which fixes their positions and
			// indexes in _where.
			foreach (FilterParameter filter in fromAbstractRef.Where(f => f.RelativeParameter is null).ToList())
			{
				if (filter.EnityType == typeof(GeneralSearchFilter))
				{
					ParseGeneralSearchFilter(filter);
					continue;
				}

				ParseFilterParameter(filter);
			}

			foreach (FilterParameter filter in fromAbstractRef.Where(f => f.RelativeParameter is not null).ToList())
			{
				ParseCombinedFilter(filter);
			}

			ParseIndirectEntitiesFilters(fromRealRef);

			// Сортировка
			foreach (var item in Parameters.Sorting)
			{
				// A sort without OrderAlias sorts on a joined property, and its extra constraint
				// is added except for UDF types. A sort with OrderAlias uses that alias as
				// written.
				if (String.IsNullOrEmpty(item.OrderAlias))
				{
					_sort.Add(_joins.GetHqlItemWithCondition(item, (param, alias, isFromEx) => new HqlSortItem(param, Parameters.MasterEntity, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, out var filter, item.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement));

					if (filter is not null && !IsUDF(item.EnityType)) //для UDF эти параметры фильтация (без параметров) является избыточным
					{
						_where.Add(filter.SetParamIndex(_where.Count));
					}
				}
				else
				{
					_sort.Add(new HqlSortItem(item, Parameters.MasterEntity, item.OrderAlias));
				}
			}

			if (Parameters.Groups.Count == 0 && NeedAddSortById(_sort.AsReadOnlyCollection()))
			{
				var sort = new SortParameter(new PropertyPathInfo(Parameters.MasterEntity)) { Direction = OrderDirection.Desc };

				var sortItem = _joins.GetHqlItemWithCondition(sort, (param, alias, isFromEx) => new HqlSortItem(param, Parameters.MasterEntity, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, out var __, sort.AdditionalValue, "", FilterParameterExtensions.DefIgnoreJoinStatement);
				_sort.Add(sortItem);
			}

			// Группировка
			foreach (var item in Parameters.Groups)
			{
				// Group items join like sorts and add their extra constraint to _where.
				_group.Add(_joins.GetHqlItemWithCondition(item, (param, alias, isFromEx) => new HqlGroupItem(param, Parameters.MasterEntity, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, out var cond, item.AdditionalValue));

				if (cond is not null)
				{
					_where.Add(cond.SetParamIndex(_where.Count));
				}
			}
		}

		private static bool NeedAddSortById(IReadOnlyCollection<HqlSortItem> sorting)
		{
			return false;
		}

		/// <summary>
		/// Continues the numbering of sub-query conditions, so the first condition of one sub-query
		/// follows the last condition of the previous one.
		/// </summary>
		private void AddSubSelectCondition(IList<HqlConditionItem> conditions)
		{
			int initParamIndex = _subSelectCondition.Count;
			for (int i = 0; i < conditions.Count; i++)
			{
				_subSelectCondition.Add(conditions[i].SetParamIndex(initParamIndex + i));
			}
		}

		#endregion

		#region FilterParameters

		/// <summary>
		/// 	Получение объекта ограничения по коду Udf-атрибута
		/// </summary>
		/// <param name="udfType"></param>
		/// <param name="additionalValue"></param>
		/// <returns>Параметр фильтра AdditionalValue</returns>
		protected static FilterParameter GetUdfCodeFilter(Type udfType, string additionalValue)
		{
			// A filter "code equals AdditionalValue" on the UDF type, which limits UDF rows to one
			// attribute.
			var udfPName = new PropertyPathInfo(udfType, UDFNameHelper.UDFDefUDFTpCode); // UDF названия колонок

			return new FilterParameter(new PropertyPathInfo(udfPName.RootEntityType, udfPName.PropertyPathFromRoot))
				       { Operator = FilterOperator.Equal, PropertyValue = additionalValue, PropertyType = udfPName.PropertyType };
		}

		protected static FilterParameter GetUdfDictionaryCodeFilter(Type udfType, string additionalValue)
		{
			// Same as GetUdfCodeFilter, but on the dictionary code path, for columns that read a
			// UDF dictionary value.
			var udfPName = new PropertyPathInfo(udfType, UDFNameHelper.UDFValueDictUDFTpCode); // UDF названия колонок

			return new FilterParameter(udfPName) { PropertyPath = udfPName.PropertyPathFromRoot, Operator = FilterOperator.Equal, PropertyValue = additionalValue, PropertyType = udfPName.PropertyType };
		}

		/// <summary>
		/// 	Получение объекта ограничения по Id реальной сущности для Extender'ов 
		/// </summary>
		/// <param name="refType">Тип реальной сущности Extender'a</param>
		/// <param name="entityType">Тип корневой сущности, переданной в FilterLoader</param>
		/// <returns>Параметр фильтра refType.ClassId</returns>
		protected static FilterParameter GetEntityClassIdFilter(Type refType, Type entityType)
		{
			// Limits an extender's reference type to rows of the master class, by comparing
			// ClassId with the master's registered id as text.
			return new FilterParameter(new PropertyPathInfo(refType, "ClassId")) { Operator = FilterOperator.Equal, PropertyValue = ClassesByIdRegistry.GetIdByTypeAsStr(entityType) };
		}

		/// <summary>
		/// Both checks are made against the master type, and the master itself is never treated as
		/// a UDF type.
		/// </summary>
		protected bool IsExtender(Type type) => BaseEntityCheck.IsExtender(Parameters.MasterEntity, type);
		protected bool IsUDF(Type type) => (Parameters.MasterEntity != type) && MappingConvention.IsUDF(type);
		protected FilterParameter GetClassIdFilter(Type refType) => GetEntityClassIdFilter(refType, Parameters.MasterEntity);

		#endregion

		#region Hql Items

		/// <summary>
		/// Common part of every select, condition, sort and group item. It copies the parameter's
		/// path data. PropertyAlias gives the HQL text the item renders: either the alias handed
		/// over by the join group, or a default built from the entity name.
		/// </summary>
		protected class HqlBaseItem : IHqlBaseItem
		{
			private readonly string _propertyAlias;
			/// <summary>
			/// Set only for UDF items with a code, as an underscore plus the code. It is appended
			/// to the default alias and to parameter names, so two codes of one UDF type do not
			/// clash.
			/// </summary>
			internal readonly string _udfTypeCode;

			public Type MasterEntityType { get; }

			public HqlBaseItem(ParameterBase parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false)
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				PropertyPathInfo = parameter.PropertyPathInfo;
				EntityType = parameter.EnityType;
				PropertyEntityType = parameter.PropertyEntityType;
				PropertyPath = parameter.PropertyPath;
				PropertyType = parameter.PropertyType;
				_propertyAlias = propAlias;
				IsFromUDF = MappingConvention.IsUDF(parameter.EnityType);
				// Whether an item counts as detail depends on the master type and on whether it
				// came through an extender join.
				IsFromDetail = parameter.IsFromDetailParameter(isFromExtender, masterEntityType);
				if (IsFromUDF && !string.IsNullOrEmpty(parameter.AdditionalValue))
				{
					_udfTypeCode = "_" + parameter.AdditionalValue;
				}

				// Import-reject items carry a structure field name, which is used instead of the
				// alias as the lookup key for substitute expressions.
				if (ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(parameter.AdditionalValue))
				{
					StructureFieldName = ImportRejectHQLFilterHelper.GetUnicStructureFieldName(parameter.AdditionalValue);
				}
			}

			public string PropertyPath { get; }

			public PropertyPathInfo PropertyPathInfo { get; }

			public Type PropertyType { get; }

			public Type PropertyEntityType { get; }

			public Type EntityType { get; }

			public string EntityAlias => ALIAS_PREFIX + ShortName;

			public string FullName => EntityType.FullName;

			public string ShortName => EntityType.Name;

			public string PropertyAlias
			{
				get
				{
					if (!string.IsNullOrWhiteSpace(_propertyAlias))
						return _propertyAlias;
					
					 // Default alias, for example the_Invoice.Number, or the_X.Value_COLOR for a
					 // UDF type X with code COLOR.
					 return $"{EntityAlias}{ALIAS_DELIMITER}{PropertyPath + _udfTypeCode}";
				}
			}

			public string StructureFieldName { get; }

			public bool IsFromUDF { get; }

			public bool IsFromDetail { get; }

			/// <summary>
			/// 	Создание псевдонима для типа сущности
			/// </summary>
			/// <param name="type">Объект типа типа IEntity</param>
			/// <returns>Строка с псевдонимом для типа</returns>
			public static string MakeAlais(Type type)
			{
				if (type is null)
				{
					throw new ArgumentNullException(nameof(type));
				}

				return ALIAS_PREFIX + type.Name;
			}

			/// <summary>
			/// Moves the entity part of recorded argument aliases to that of argValue. For path
			/// Order.Customer.Name and argValue Cust_1.Name, an entry keyed Order.Customer.Code
			/// with value Cust_0.Code becomes Cust_1.Code. Nothing changes when the map is null or
			/// either path has no dot.
			/// </summary>
			public static void SetFieldExpressionArgumentsAlias(PropertyPathInfo ppi, string argValue, IDictionary<string, string> columnExpressionArguments)
			{
				if (columnExpressionArguments is null)
				{
					return;
				}

				if (ppi is null)
				{
					throw new ArgumentNullException(nameof(ppi));
				}

				var path = ppi.PropertyRealEntityPathFromRoot;
				var ci = path.LastIndexOf('.');
				if (ci < 0)
				{
					return;
				}

				if (argValue is null)
				{
					throw new ArgumentNullException(nameof(argValue));
				}

				var argIndex = argValue.LastIndexOf('.');
				if (argIndex < 0)
				{
					return;
				}

				var oldValue = path.Substring(0, ci + 1);
				var newValue = argValue.Substring(0, argIndex);
				foreach (var elem in columnExpressionArguments.ToList())
				{
					var value = elem.Value;
					var key = elem.Key;
					var argIdx = value.LastIndexOf('.');
					// Only entries under the same entity path whose value has an entity part are
					// rewritten.
					if (key.Contains(oldValue) && argIdx > 0)
					{
						columnExpressionArguments[key] = newValue + value.Substring(argIdx);
					}
				}
			}

			/// <summary>
			/// Maps an aggregate to its HQL template. The percentage kinds are based on sum, and
			/// any other value falls back to count.
			/// </summary>
			public static string GetAggregateTemplate(AggregateFunction aggregateFunc)
			{
				switch (aggregateFunc)
				{
					case AggregateFunction.Average:
						return "avg({0})";
					case AggregateFunction.Count:
						return "count({0})";
					case AggregateFunction.CountDistinct:
						return "count(distinct {0})";
					case AggregateFunction.Max:
						return "max({0})";
					case AggregateFunction.Min:
						return "min({0})";
					case AggregateFunction.Sum:
					case AggregateFunction.Percentage:
					case AggregateFunction.RowPercentage:
					case AggregateFunction.ColumnPercentage:
						return "sum({0})";
					default:
						return "count({0})";
				}
			}
		}

		/// <summary>
		/// List of join statements that rejects null and a second main join on the same root
		/// entity.
		/// </summary>
		protected class JoinsCollection : ICollection<HqlJoinStatement>
		{
			private readonly IList<HqlJoinStatement> _joins = new List<HqlJoinStatement>();

			public int Count => _joins.Count;

			bool ICollection<HqlJoinStatement>.IsReadOnly { get; }

			public void Add(HqlJoinStatement item)
			{
				if (item is null)
				{
					throw new ArgumentNullException(nameof(item));
				}

				// A duplicate main join throws InvalidOperationException.
				if (item.IsMainJoin && _joins.Any(t => t.IsMainJoin && String.Equals(t.RootEntity, item.RootEntity, StringComparison.InvariantCulture)))
				{
					throw new InvalidOperationException();
				}

				_joins.Add(item);
			}

			public void Clear() { _joins.Clear(); }

			public bool Contains(HqlJoinStatement item) => _joins.Contains(item);
			public void CopyTo(HqlJoinStatement[] array, int arrayIndex) { _joins.CopyTo(array, arrayIndex); }

			public IEnumerator<HqlJoinStatement> GetEnumerator() => _joins.GetEnumerator();

			public bool Remove(HqlJoinStatement item) => _joins.Remove(item);

			IEnumerator IEnumerable.GetEnumerator() => _joins.GetEnumerator();
		}

		/// <summary>
		/// Класс описывает некоторые свойства для каждого отдельного join tuple.
		/// </summary>
		protected class HqlJoinGroup
		{
			/// <summary>
			/// Join group of the outer query. For the outer query itself, it refers to this same
			/// group.
			/// </summary>
			private readonly HqlJoinGroup _masterJoinGroup;

			public IEnumerable<HqlJoinStatement> JoinStatements => Joins.Select(joinPair => joinPair);
			public Type EntityType { get; }
			public Type MasterEntityType { get; }
			private JoinsCollection Joins { get; } = new JoinsCollection();
			/// <summary>
			/// Extra constraints this group has already produced, so each UDF code or ClassId
			/// constraint is added only once.
			/// </summary>
			private List<FilterParameter> Conditions { get; } = new List<FilterParameter>();

			public HqlJoinGroup(Type entityType, Type masterEntityType = null, HqlJoinGroup masterJoinGroup = null)
			{
				EntityType = entityType;
				MasterEntityType = masterEntityType ?? entityType;
				_masterJoinGroup = masterJoinGroup ?? this;
			}

			/// <summary>
			/// Renders all joins into one from clause. The shared existingJoins list keeps a
			/// repeated root or path alias from being written twice, and empty parts are dropped.
			/// </summary>
			public string FromHqlStatement()
			{
				var existingJoins = new List<string>();
				var res = Joins.Select((joinPair, i) => joinPair.FromHqlStatement(existingJoins, i == 0, false, EntityType))
				               .Where(j => !j.IsNullOrEmpty());

				return String.Join(" \n \n", res);
			}

			/// <summary>
			/// Equalities that tie each join root to the first one, since the from clause lists
			/// them side by side. A root with the same alias as the first is skipped. With
			/// ignoreUdfFilter set, UDF joins bound through a field are skipped too.
			/// </summary>
			public string WhereHqlStatements(bool ignoreUdfFilter)
			{
				var firstJoin = Joins.First();
				if (Joins.Count == 0 || (Joins.Count == 1 && !firstJoin.JoinsExist))
				{
					return string.Empty;
				}

				StringBuilder sb = PooledStringBuilder.Get(512);
				bool first = true;
				var firstEntityAlias = firstJoin.EntityAliasWithBinding;
				foreach (var curJoin in Joins.Where(x => x.UseInWhereStatement))
				{
					var nextEntityAlias = curJoin.EntityAliasWithBinding;
					if (nextEntityAlias == firstEntityAlias)
					{
						continue;
					}

					if (ignoreUdfFilter && curJoin.IsEntityUDF && !string.IsNullOrEmpty(curJoin.BindingEntityField))
					{
						continue;
					}

					if (!first)
					{
						sb.Append(INDENT_WHERE_AND_ITEM);
					}

					first = false;

					// For example, first alias Invoice_0 and join InvoiceExt_0_Master give
					// Invoice_0.Id = InvoiceExt_0_Master.Id.
					var leftStatement = firstEntityAlias + ".Id";
					var rightStatement = nextEntityAlias + ".Id";

					// A join bound through a text field compares that field with the other side's
					// id cast to string. For a UDF the field is on the left; otherwise it is on
					// the right.
					if (!string.IsNullOrEmpty(curJoin.BindingEntityField))
					{
						if (curJoin.IsEntityUDF)
						{
							leftStatement = curJoin.BindingEntityField;
							rightStatement = "cast(" + rightStatement + " as string)";
						}
						else
						{
							leftStatement = "cast(" + leftStatement + " as string)";
							rightStatement = curJoin.BindingEntityField;
						}
					}

					sb.Append(' ')
						.Append(leftStatement)
						.Append(" = ")
						.Append(rightStatement);
				}

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			/// <summary>
			/// Central factory for items. It adds the joins a parameter's path needs and creates
			/// the item through hqlItemCreator with the resulting alias. It sets the expression
			/// name and, for value-property conditions, the joined alias of the compared property.
			/// It can also return the UDF or extender constraint for that join.
			/// </summary>
			public THqlItem GetHqlItemBase<TParameter, THqlItem>(TParameter parameter, Func<TParameter, string, bool, THqlItem> hqlItemCreator, Func<Type, bool> isExtender, Func<Type, bool> isUDF, Func<Type, FilterParameter> getClassIdFilter, bool getCondition, out HqlConditionItem condition, string tableId = null, string aliasPrefix = "", Func<Type, bool> ignoreJoinStatement = null, bool isFirstJoinMain = false)
				where TParameter : ParameterBase where THqlItem : HqlBaseItem
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				if (hqlItemCreator is null)
				{
					throw new ArgumentNullException(nameof(hqlItemCreator));
				}

				if (isExtender is null)
				{
					throw new ArgumentNullException(nameof(isExtender));
				}

				if (isUDF is null)
				{
					throw new ArgumentNullException(nameof(isUDF));
				}

				if (getClassIdFilter is null)
				{
					throw new ArgumentNullException(nameof(getClassIdFilter));
				}

				// When ignoreJoinStatement excludes the type, no joins are added and the alias
				// stays empty, so the item falls back to its default alias.
				bool useJoins = ignoreJoinStatement is null || !ignoreJoinStatement(parameter.EnityType);

				// Item2 is the full property alias, for example Invoice_0_Customer.Name.
				var alias = AddJoinsBasedOnParameter(parameter, isExtender, isUDF, useJoins, tableId, aliasPrefix, isFirstJoinMain)
					.Item2;

				var returnItem = hqlItemCreator(parameter, alias, isExtender(parameter.EnityType));

				var param = parameter as FilterParameter;
				if (param is not null)
				{
					var conditionWithField = returnItem as HqlConditionItem;
					if (conditionWithField is not null)
					{
						conditionWithField.FieldExpressionName = param.FieldExpressionName;
					}
					var valProp = returnItem as HqlConditionItemForValueProperty;
					if (valProp is not null)
					{
						//inner attributes (compare with inner items e.g: Person.Id = Employee.Person.Id)
						string realEntityAlias;
						var pathOfCompareParam = new PropertyPathInfo(param.PropertyValue);
						// For an indirect-reference filter, a compared property on a normal type
						// is joined in the outer group, so the sub-query compares against the
						// outer row. Otherwise the property is joined here.
						if (MappingConvention.IsIndirectReference(parameter.EnityType))
						{
							var isCompareParamIndirectRef = MappingConvention.IsIndirectReference(pathOfCompareParam.RootEntityType);
							var valuePropertyFilterParameter = new FilterParameter(pathOfCompareParam);
							realEntityAlias = !isCompareParamIndirectRef ?
								_masterJoinGroup.AddJoinsBasedOnParameter(valuePropertyFilterParameter, isExtender, isUDF, true, tableId: tableId, aliasPrefix, isFirstJoinMain).Item1 :
								AddJoinsBasedOnParameter(valuePropertyFilterParameter, isExtender, isUDF, tableId: tableId, aliasPrefix: aliasPrefix, isFirstJoinMain: isFirstJoinMain).Item1;
						}
						else
						{
							realEntityAlias = AddJoinsBasedOnParameter(new FilterParameter(pathOfCompareParam), isExtender, isUDF, tableId: tableId, aliasPrefix: aliasPrefix, isFirstJoinMain: isFirstJoinMain).Item1;
						}

						valProp.ValPropEntityAlias = realEntityAlias;
					}
				}

				// GetContions returns null when no constraint applies or when the same one was
				// already produced.
				condition = getCondition ? GetContions(parameter, isExtender, isUDF, getClassIdFilter, tableId, parameter.PropertyPath, ignoreJoinStatement) : null;

				return returnItem;
			}

			/// <summary>
			/// Adds or reuses join chains for the parameter's path and returns the join alias and
			/// the full property alias. For Invoice with path Customer.Name and no joins yet, it
			/// creates main join Invoice_0 with node Customer. It returns Invoice_0_Customer and
			/// Invoice_0_Customer.Name.
			/// </summary>
			private (string propAlias, string realEntityAlias) AddJoinsBasedOnParameter<TParameter>(TParameter parameter, Func<Type, bool> isExtender, Func<Type, bool> isUDF, bool useJoins = true, string tableId = null, string aliasPrefix = "", bool isFirstJoinMain = false)
				where TParameter : ParameterBase
			{
				// The target entity type is filled in from the path when missing, because the
				// component check below relies on it.
				if (parameter.PropertyEntityType is null)
				{
					parameter.PropertyEntityType = new PropertyPathInfo(parameter.EnityType, parameter.PropertyPath).PropertyEntityType;
				}

				bool isParamComponent = MappingConvention.IsComponent(parameter.PropertyEntityType);
				var realEntityAlias = string.Empty;
				var propAlias = string.Empty;
				// Both parts stay empty, so the caller uses the item's default alias.
				if (!useJoins)
				{
					return (realEntityAlias, propAlias);
				}

				var pathParts = parameter.PropertyPath.Split('.');
				// A UDF path under Id keeps its first two parts as one node; for example,
				// Id.UDFOwnr.Name becomes Id.UDFOwnr and Name.
				if (MappingConvention.IsUDF(parameter.EnityType) && pathParts.Length > 1 &&
					pathParts[0].Equals("Id", StringComparison.InvariantCultureIgnoreCase))
				{
					var pathList = pathParts.ToList();
					pathList[0] = $"{pathList[0]}.{pathList[1]}";
					pathList.RemoveAt(1);
					pathParts = pathList.ToArray();
				}

				// A discriminator property is addressed through HQL's class property.
				if (MappingConvention.IsPropertyDiscrimitator(parameter.EnityType, pathParts.Last()))
				{
					var pathList = pathParts.ToList();
					pathList.RemoveAt(pathParts.Length - 1);
					pathList.Add("class");
					pathParts = pathList.ToArray();
				}

				// Node metadata is read first, because it may insert subclass marker parts into
				// pathParts.
				var nodesMd = GetJoinNodesMd(ref pathParts, parameter);
				var root = parameter.EnityType.FullName;
				var curJoin = Joins.Where(joinPair => joinPair.RootEntity == root).ToList();

				// For component properties, the alias keeps the component path with dots. Entity
				// parts before the first component are joined by underscores, and the components
				// follow. For Customer.Address.City, with Address a component, the result is
				// Invoice_0_Customer.Address.
				string GetPropAliasForExtender(string rootEntAlias)
				{
					// Если это компонент - то в PropAlias пишем путь без него (он используется потом как LeftOperand в параметрах)
					var notComponentParts = pathParts.Take(pathParts.Length - 1).ToList();

					int pathDepthOffset = notComponentParts.Count;

					while (pathDepthOffset > 0)
					{
						var ppi = new PropertyPathInfo(parameter.EnityType, string.Join(".", notComponentParts.Take(pathDepthOffset)));
						if (!MappingConvention.IsComponent(ppi.PropertyType))
						{
							break;
						}
						pathDepthOffset--;
					}
					var jointParts = notComponentParts.Take(pathDepthOffset).ToList();
					var propPath = notComponentParts.Skip(pathDepthOffset);

					var propAliasBuilder = PooledStringBuilder.Get(512).Append(rootEntAlias);
					if (!jointParts.IsNullOrEmpty())
					{
						propAliasBuilder.Append('_')
							.Append(String.Join("_", jointParts));
					}
					propAliasBuilder.Append('.')
						.Append(string.Join(".", propPath));
					return PooledStringBuilder.GetStringAndRelease(propAliasBuilder);
				}

				// The first parameter on a root entity creates that root's main join, named with
				// the prefix, the entity name and _0.
				if (!curJoin.Any())
				{
					CreateJoinStatement(parameter, isExtender, isUDF, pathParts, nodesMd, root, CreateBaseEntityAlias(parameter.EnityType, aliasPrefix), out propAlias, true, tableId);
					if (isParamComponent)
					{
						propAlias = GetPropAliasForExtender(Joins.First(j => j.RootEntity == root).RootEntityAlias);
					}
				}
				else
				{
					bool isSingleJoinAtEntity = false;
					List<string> blankPathList = pathParts.ToList();

					// An existing join is reused only when its table id is the same.
					foreach (HqlJoinStatement joinPair in curJoin)
					{
						if (joinPair.TableId != tableId)
						{
							continue;
						}

						var userJoinPair = joinPair;
						var paramRootEntAlias = joinPair.RootEntityAlias;
						// A UDF value path reuses the joined value entity when it exists and
						// continues the path from there.
						if (MappingConvention.IsUDF(parameter.EnityType) && blankPathList[0] == "Value")
						{
							string udfEntityAlias = joinPair.RootEntityAlias + '_' + pathParts[0]; // ('_' + ValueStr)
							var udfJoin = Joins.FirstOrDefault(t => String.Equals(t.RootEntityAlias, udfEntityAlias, StringComparison.InvariantCulture));
							if (!(udfJoin is null))
							{
								userJoinPair = udfJoin;
								paramRootEntAlias = udfEntityAlias;
								blankPathList.RemoveAt(0);
							}
						}

						// Intermediate nodes are merged into the join, and on a mismatch the next
						// join is tried. The alias is the root alias plus the nodes, such as
						// Invoice_0_Customer.
						if (blankPathList.Count > 1)
						{
							var mergeResult = userJoinPair.MergePropertyPath(blankPathList.Take(blankPathList.Count - 1).ToList(), nodesMd);
							if (!mergeResult)
							{
								continue;
							}

							propAlias = isParamComponent ? GetPropAliasForExtender(paramRootEntAlias) : paramRootEntAlias + '_' + string.Join("_", blankPathList.Take(blankPathList.Count - 1));
							isSingleJoinAtEntity = true;
							break;
						}
						// A single-part path needs no extra node, so the root alias is used.
						propAlias = paramRootEntAlias;
						isSingleJoinAtEntity = true;
						break;
					}

					// No existing join fits, so a new join is added under the alias of the first
					// join on this root. It is a main join only when isFirstJoinMain is set.
					if (!isSingleJoinAtEntity)
					{
						// Ищем на старом же объекте т.к. такой-же атрибут мог быть уже с алиасом подключен
						var existingJoin = curJoin.Find(j => j.RootEntity == root);
						var lastEntityAlias = existingJoin?.RootEntityAlias ?? aliasPrefix + parameter.EnityType.Name + '_' + curJoin.Count.ToStringInvariant();
						CreateJoinStatement(parameter, isExtender, isUDF, pathParts, nodesMd, root, lastEntityAlias, out propAlias, isFirstJoinMain, tableId);

						if (isParamComponent)
						{
							propAlias = GetPropAliasForExtender(lastEntityAlias);
						}
					}
				}

				// Non-component aliases use underscores throughout, matching the alias names that
				// FromHqlStatement writes.
				if (!isParamComponent)
				{
					propAlias = propAlias.Replace(".", "_");
				}

				// When a table id names a back relation, the last part is that relation's property
				// instead of the path's last part.
				var lastNodeName = !isExtender(parameter.EnityType) && !String.IsNullOrEmpty(tableId) && EntityMetaDataManager.EntityMetaData(parameter.EnityType).Relations.TryGetValue(tableId, out EntityMapMetaDataRel metaDataRel) && metaDataRel.BackRel is not null
					? metaDataRel.BackRel.PropertyName
					: pathParts.LastOrDefault();
				realEntityAlias = propAlias + '.' + lastNodeName;

				return (propAlias, realEntityAlias);
			}

			public THqlItem GetHqlItemWithoutCondition<TParameter, THqlItem>(TParameter parameter, Func<TParameter, string, bool, THqlItem> hqlItemCreator, Func<Type, bool> isExtender, Func<Type, bool> isUDF, Func<Type, FilterParameter> getClassIdFilter, string tableId = null, string aliasPrefix = "", Func<Type, bool> ignoreJoinStatement = null, bool isFirstJoinMain = false)
				where TParameter : ParameterBase where THqlItem : HqlBaseItem
			{
				// Same as GetHqlItemBase, without the constraint.
				return GetHqlItemBase(parameter, hqlItemCreator, isExtender, isUDF, getClassIdFilter, false, out var __, tableId, aliasPrefix, ignoreJoinStatement, isFirstJoinMain);
			}

			public THqlItem GetHqlItemWithCondition<TParameter, THqlItem>(TParameter parameter, Func<TParameter, string, bool, THqlItem> hqlItemCreator, Func<Type, bool> isExtender, Func<Type, bool> isUDF, Func<Type, FilterParameter> getClassIdFilter, out HqlConditionItem condition, string tableId = null, string aliasPrefix = "", Func<Type, bool> ignoreJoinStatement = null, bool isFirstJoinMain = false)
				where TParameter : ParameterBase where THqlItem : HqlBaseItem
			{
				return GetHqlItemBase(parameter, hqlItemCreator, isExtender, isUDF, getClassIdFilter, true, out condition, tableId, aliasPrefix, ignoreJoinStatement, isFirstJoinMain);
			}

			/// <summary>
			/// Produces the one extra condition a join needs. For UDF dictionary value paths it is
			/// the dictionary code, for other UDF paths with a code the UDF code, and for
			/// indirect-reference extenders ClassId. Each is remembered in Conditions, and a repeat
			/// returns null.
			/// </summary>
			private HqlConditionItem GetContions<TParameter>(TParameter parameter, Func<Type, bool> isExtender, Func<Type, bool> isUDF, Func<Type, FilterParameter> getClassIdFilter, string tableId, string propPath, Func<Type, bool> ignoreJoinStatement)
				where TParameter : ParameterBase
			{
				if (MappingConvention.IsUDF(parameter.EnityType) && !String.IsNullOrWhiteSpace(parameter.AdditionalValue))
				{
					if (propPath == UDFNameHelper.UDFValueDictId || propPath == UDFNameHelper.UDFValueDictValue)
					{
						var additionalConstrainForUDFDictValue = GetUdfDictionaryCodeFilter(parameter.EnityType, parameter.AdditionalValue);
						if (Conditions.Any(f => f.EnityType == additionalConstrainForUDFDictValue.EnityType && f.PropertyPath == additionalConstrainForUDFDictValue.PropertyPath && f.PropertyValue == additionalConstrainForUDFDictValue.PropertyValue))
						{
							return null; //избегаем дубликат
						}

						Conditions.Add(additionalConstrainForUDFDictValue);
						// Constraint conditions are created with canBeNull set, so negating them
						// also lets nulls through.
						return GetHqlItemWithoutCondition(additionalConstrainForUDFDictValue, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx, true), isExtender, isUDF, getClassIdFilter, tableId, ignoreJoinStatement: ignoreJoinStatement);
					}
				}

				// Добавление условия по атрибуту "код udf-таблицы".
				if (isUDF(parameter.EnityType) && !String.IsNullOrWhiteSpace(parameter.AdditionalValue))
				{
					var additionalConstrain = GetUdfCodeFilter(parameter.EnityType, parameter.AdditionalValue);

					if (Conditions.Any(f => f.EnityType == additionalConstrain.EnityType && f.PropertyPath == additionalConstrain.PropertyPath && f.PropertyValue == additionalConstrain.PropertyValue))
					{
						return null; //избегаем дубликат
					}

					Conditions.Add(additionalConstrain);
					return GetHqlItemWithoutCondition(additionalConstrain, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx, true), isExtender, isUDF, getClassIdFilter, tableId, ignoreJoinStatement: ignoreJoinStatement);
				}

				// Если сущность Extender, то добавляем условие на нужный реальный класс
				if (isExtender(parameter.EnityType) && MappingConvention.IsIndirectReference(parameter.EnityType))
				{
					var additionalConstrain = getClassIdFilter(parameter.EnityType);
					if (Conditions.Any(f => f.EnityType == additionalConstrain.EnityType && f.PropertyPath == additionalConstrain.PropertyPath && f.PropertyValue == additionalConstrain.PropertyValue))
					{
						return null; //избегаем дубликат
					}

					Conditions.Add(additionalConstrain);
					return GetHqlItemWithoutCondition(additionalConstrain, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx, true), isExtender, isUDF, getClassIdFilter, tableId, ignoreJoinStatement: ignoreJoinStatement);
				}

				return null;
			}

			public static string CreateBaseEntityAlias(Type entityType, string aliasPrefix = null)
			{
				if (entityType is null)
				{
					throw new ArgumentNullException(nameof(entityType));
				}

				// For example, Invoice with prefix Sub_ gives Sub_Invoice_0. Without a prefix, the
				// name matches the outer main alias that sub-queries correlate with.
				return aliasPrefix + entityType.Name + "_0";
			}

			/// <summary>
			/// Creates and adds a join statement for the parameter's root entity and decides how it
			/// binds to the master. It then adds the path's intermediate nodes and returns the
			/// alias of the last node's owner.
			/// </summary>
			private void CreateJoinStatement<TParameter>(TParameter parameter, Func<Type, bool> isExtender, Func<Type, bool> isUDF, string[] pathParts, JoinNodeMd[] nodesMd, string root, string rootEntityAlias, out string propAlias, bool isMainJoin, string tableId)
				where TParameter : ParameterBase
			{
				var bindingMember = string.Empty;
				string rightOperand = null;
				bool useBindingMember = true;

				// UDF rows are reached through their Owner member.
				if (isUDF(parameter.EnityType))
				{
					bindingMember = "Owner";
				}
				else if (isExtender(parameter.EnityType))
				{
					var hasAdditionalValue = !string.IsNullOrWhiteSpace(parameter.AdditionalValue);
					
					// An indirect-reference extender without a code is bound by its EntityId
					// field, and a specific indirect reference by Entity.Id. With a code, the code
					// names the binding member unless it equals the type name.
					if (MappingConvention.IsIndirectReference(parameter.EnityType) && !hasAdditionalValue)
					{
						rightOperand = $"{rootEntityAlias}{ALIAS_DELIMITER}EntityId";
					}
					else if (MappingConvention.IsSpecificIndirectReference(parameter.EnityType) && !hasAdditionalValue)
					{
						rightOperand = $"{rootEntityAlias}{ALIAS_DELIMITER}Entity{ALIAS_DELIMITER}Id";
					}
					else if (hasAdditionalValue)
					{
						if ((parameter.EnityType.Name != parameter.AdditionalValue))
						{
							bindingMember = parameter.AdditionalValue;
						}
					}
					else if (!MappingConvention.IsJoinedSubClass(parameter.EnityType) && !MappingConvention.HasJoinedSubclasses(parameter.EnityType))
					{
						// A plain extender binds through Master when it has that property;
						// otherwise its join takes no part in the where equalities.
						if (parameter.EnityType.GetProperty("Master") is not null)
						{
							bindingMember = "Master";
						}
						else
						{
							useBindingMember = false;
						}
					}
				}

				var newJoinPair = new HqlJoinStatement(root, rootEntityAlias, bindingMember, rightOperand, MappingConvention.IsUDF(parameter.EnityType), tableId, nodesMd,
					isMainJoin, parameter.EnityType, useBindingMember);

				Joins.Add(newJoinPair);

				var parts = pathParts.ToList();
				// A UDF Value path adds a second join, to the referenced entity, bound through the
				// UDF's ValueStr text column and named with _Value. The path continues from that
				// join.
				if (MappingConvention.IsUDF(parameter.EnityType) && parts[0] == "Value")
				{
					string leftOp = rootEntityAlias + "." + "ValueStr";
					rootEntityAlias += '_' + parts[0]; // ('_' + ValueStr)
					newJoinPair = new HqlJoinStatement(parameter.UdfRefEntityType.FullName, rootEntityAlias, null, leftOp, true, tableId, nodesMd, false, parameter.UdfRefEntityType, true);
					Joins.Add(newJoinPair);
					parts.RemoveAt(0);
				}

				propAlias = rootEntityAlias;

				// A single remaining part needs no join nodes.
				if (parts.Count <= 1)
				{
					return;
				}

				// All parts except the last become join nodes; the last part is the property read
				// from the final node.
				var leftNodes = parts.Take(parts.Count - 1).ToArray();
				newJoinPair.AddJoinNodes(leftNodes);
				propAlias = propAlias + '_' + String.Join("_", leftNodes);
			}

			/// <summary>
			/// Collects metadata for each part of a path: target type, back relation, and whether
			/// the part is a component or a subclass marker. It also sets the IsNullable flag that
			/// later selects inner joins. It can extend pathParts with a subclass marker.
			/// </summary>
			private static JoinNodeMd[] GetJoinNodesMd(ref string[] pathParts, ParameterBase parameter)
			{
				var joinNodesMd = new JoinNodeMd[pathParts.Length];
				var metaData = EntityMetaDataManager.EntityMetaData(parameter.EnityType);
				var persClass = metaData?.NhibMap;
				// Without metadata, every entry stays at its default.
				if (metaData is null && persClass is null)
				{
					return joinNodesMd;
				}

				Component component = null;
				string componentPath = null;
				bool nodeLevelNullable = false;
				for (var i = 0; i < pathParts.Length; i++)
				{
					var propPath = pathParts[i];
					var fullPath = !componentPath.IsNullOrEmpty() ? componentPath + "." + propPath : propPath;
					// A relation on the full path gives the node type and back relation.
					if (metaData is not null && metaData.Relations.TryGetValue(fullPath, out EntityMapMetaDataRel metaRel))
					{
						joinNodesMd[i].NodeType = metaRel.MetaData.EntityType;
						joinNodesMd[i].BackRelToSelf = metaRel.BackRel?.PropertyName;
					}
					NHibernate.Mapping.Property propMap = null;
					var topMetaData = metaData;
					// The NHibernate property is looked up on the class and then up its
					// superclasses, or within the component's properties while inside a component.
					while (persClass is not null)
					{
						propMap = component == null
							? persClass.PropertyIterator.FirstOrDefault(p => p.Name == propPath)
							: component.PropertyIterator.FirstOrDefault(p => p.Name == propPath);
						if (propMap is not null)
						{
							break;
						}

						if (persClass == persClass.RootClazz)
						{
							// At the root class, a part missing there may belong to the joined
							// subclass named by AdditionalValue; if it does not, the search stops.
							if (parameter.AdditionalValue.IsNullOrEmpty() || topMetaData.JoinedSubclasses.IsNullOrEmpty() ||
								!topMetaData.Relations.TryGetValue(parameter.AdditionalValue, out var subClassRel) || subClassRel.Role != EntityRelRole.SubClass)
							{
								break;
							}
							metaData = subClassRel.MetaData;
							persClass = metaData.NhibMap;
							if (metaData.Relations.TryGetValue(propPath, out metaRel))
							{
								joinNodesMd[i].NodeType = metaRel.MetaData.EntityType;
								joinNodesMd[i].BackRelToSelf = metaRel.BackRel?.PropertyName;
								nodeLevelNullable = true;
							}

							propMap = persClass.PropertyIterator.First(p => p.Name == propPath);

							// When another subclass has a property of the same name, a
							// <Subclass>SUBCLASS marker part and node are inserted before it, and
							// i skips past the marker. FromHqlStatement then joins that subclass
							// explicitly.
							foreach (var otherRel in topMetaData.Relations.Values.Where(r =>
								r.Role == EntityRelRole.SubClass && r.PropertyName != parameter.AdditionalValue).Select(r => r.MetaData))
							{
								if (!otherRel.Relations.TryGetValue(propPath, out _))
								{
									continue;
								}

								var newPathList = pathParts.ToList();
								newPathList.Insert(i, metaData.EntityType.Name + "SUBCLASS");
								pathParts = newPathList.ToArray();

								var nodesMdList = joinNodesMd.ToList();
								nodesMdList.Insert(i, new JoinNodeMd { NodeType = metaData.EntityType, IsNodeSubclass = true });
								joinNodesMd = nodesMdList.ToArray();

								i++;
								break;
							}

							break;
						}
						persClass = persClass.Superclass;
						metaData = EntityMetaDataManager.EntityMetaData(persClass.MappedClass);
						if (metaData is not null && metaData.Relations.TryGetValue(fullPath, out metaRel))
						{
							joinNodesMd[i].NodeType = metaRel.MetaData.EntityType;
							joinNodesMd[i].BackRelToSelf = metaRel.BackRel?.PropertyName;
						}
					}

					// An unknown part ends the walk, leaving the later entries at their defaults.
					if (propMap is null)
					{
						break;
					}

					// A component keeps the walk on the same class and records its path for the
					// next parts.
					if (MappingConvention.IsComponent(propMap.Type.ReturnedClass))
					{
						joinNodesMd[i].NodeType = propMap.Type.ReturnedClass;
						joinNodesMd[i].IsNodeComponent = true;
						component = (Component)propMap.Value;
						componentPath = !componentPath.IsNullOrEmpty() ? componentPath + '.' + propMap.Name : propMap.Name;
					}
					else if (propMap.IsNullable)
					{
						// A nullable property makes every later part count as nullable.
						nodeLevelNullable = true;
						component = null;
						componentPath = null;
					}
					else
					{
						// IsNullable is set for a non-nullable property reached with no nullable
						// property before it. FromHqlStatement writes an inner join for such a
						// node.
						if (!nodeLevelNullable)
						{
							joinNodesMd[i].IsNullable = true;
						}
						component = null;
						componentPath = null;
					}

					if (component is null)
					{
						// The walk stops at a node whose type has no metadata.
						if (joinNodesMd[i].NodeType is null || !EntityMetaDataManager.ContainsEntityMetaData(joinNodesMd[i].NodeType))
						{
							break;
						}

						metaData = EntityMetaDataManager.EntityMetaData(joinNodesMd[i].NodeType);
						persClass = metaData?.NhibMap;
					}
				}

				return joinNodesMd;
			}
		}

		/// <summary>
		/// Metadata of one path part, filled by GetJoinNodesMd and read during join rendering.
		/// </summary>
		internal struct JoinNodeMd
		{
			public Type NodeType { get; set; }
			public bool IsNullable { get; set; }
			public string BackRelToSelf { get; set; }
			public bool IsNodeSubclass { get; set; }
			public bool IsNodeComponent { get; set; }
		}

#pragma warning disable CDB007 // Support IComparable assignment with '<', '>', '<=' or '> ='
		/// <summary>
		/// One join chain from a root entity. It holds the root alias, how the root binds to the
		/// master, and a chain of HqlJoinNode entries. Each node's Key is the previous node's
		/// Value, and the chain ends with an open node whose Value is null.
		/// </summary>
		protected class HqlJoinStatement
		{
			internal class HqlJoinNode
			{
				public string Key { get; set; }
				// Only for first node - otherwise return from related EntityMetaData...NhibMap!
				public Type KeyEntityType { get; set; }
				public string Value { get; set; }

				//если нод является сабклассов (например, клиент по юр лицу), то с помощью left join получим объект всегда (но если с таким классом не будет - то null)
				public bool IsJoinOnSubclass { get; set; }

				/// <summary>
				/// Нужно ли делать join на компонент такого объекта, т.е. на xxx_yyy (или только xxx)
				/// </summary>
				public bool IsJoinOnComponent { get; set; }

				/// <summary>
				/// Для компонента в поле ParentNode записывается ссылка на родительский класс (нода)
				/// </summary>
				public HqlJoinNode ParentNode { get; set; }
			}

			internal JoinNodeMd[] NodesMd { get; set; }
			public bool IsEntityUDF { get; }
			public bool IsEntitySpecificIndirRef { get; }
			/// <summary>
			/// The first node has the root entity name as its Key; AddJoinNodes extends the chain.
			/// </summary>
			private List<HqlJoinNode> JoinNodes { get; }

			internal IReadOnlyList<HqlJoinNode> ReadonlyJoinNodes => JoinNodes;

			internal HqlJoinStatement(string rootEntity, string rootEntityAlias, string bindingMember, string bindingEntityField, bool isEntityUdf, string tableId, JoinNodeMd[] nodesMd, bool isMainJoin, Type rootEntityType, bool useInWhereStatement)
			{
				JoinNodes = new List<HqlJoinNode> { new HqlJoinNode { Key = rootEntity, Value = null, KeyEntityType = rootEntityType } };
				RootEntity = rootEntity;
				RootEntityAlias = rootEntityAlias;
				BindingMember = bindingMember;
				BindingEntityField = bindingEntityField;

				IsEntityUDF = isEntityUdf;
				IsEntitySpecificIndirRef = MappingConvention.IsSpecificIndirectReference(rootEntityType);
				TableId = tableId;
				NodesMd = nodesMd;
				IsMainJoin = isMainJoin;
				UseInWhereStatement = useInWhereStatement;
			}

			public bool IsMainJoin { get; }

			public bool UseInWhereStatement { get; set; }

			public string RootEntity { get; }

			public string TableId { get; }

			public string BindingMember { get; }

			public string BindingEntityField { get; }

			public string RootEntityAlias { get; }

			/// <summary>
			/// For example, alias InvoiceExt_0 with binding member Master gives
			/// InvoiceExt_0_Master, the alias that the binding join defines.
			/// </summary>
			public string EntityAliasWithBinding =>
				string.IsNullOrEmpty(BindingMember)
					? RootEntityAlias
					: $"{RootEntityAlias}_{BindingMember.Replace('.', '_')}";

			public bool JoinsExist => JoinNodes.Count > 1;

			/// <summary>
			/// Writes this join's part of a from clause: the root entity and alias, the binding
			/// join, then one join per node, with existingJoins shared across one query to stop
			/// repeats. For Invoice_0 with nodes Customer and Region, it joins Invoice_0.Customer
			/// as Invoice_0_Customer and Invoice_0_Customer.Region as Invoice_0_Customer_Region.
			/// </summary>
			public string FromHqlStatement(IList<string> existingJoins, bool isFirstFrom, bool isSubQuery, Type master)
			{
				if (existingJoins is null)
				{
					throw new ArgumentNullException(nameof(existingJoins));
				}

				StringBuilder sb = PooledStringBuilder.Get(512);
				var joinEntityAlias = RootEntityAlias;
				var rootEntity = RootEntity;
				var prevAlias = joinEntityAlias;
				HqlJoinNode lastNode = JoinNodes.Find(n => n.Key == RootEntity);

				// Inside a sub-query, the join to the main entity may be skipped, and the chain
				// then starts from the first node's type.
				if (isSubQuery && BaseEntityCheck.CanSkipJoinToMainEntity(master, JoinNodes[0].Key, NodesMd[0]))
				{
					joinEntityAlias += '_' + JoinNodes[0].Value;
					rootEntity = NodesMd[0].NodeType.FullName;
					prevAlias = joinEntityAlias;
					lastNode = JoinNodes.Find(n => n.Key == JoinNodes[0].Value);
				}

				// The first from item has no comma; later items are preceded by a comma.
				if (!existingJoins.Contains(joinEntityAlias))
				{
					sb.Append(' ')
						.Append(isFirstFrom ? "" : ", ")
						.Append(INDENT_SELECT).Append(rootEntity)
						.Append(' ')
						.Append(joinEntityAlias);

					existingJoins.Add(joinEntityAlias);
				}

				// Выбираем роли 
				var hasJoinOnSpecificIndirectJoin = false;
				if (!string.IsNullOrEmpty(BindingMember))
				{
					hasJoinOnSpecificIndirectJoin = true;
					sb.Append(' ')
						.Append(JOIN_EXTENDER_OPERATOR)
						.Append(' ')
						.Append(joinEntityAlias)
						.Append('.')
						.Append(BindingMember)
						.Append(' ')
						.Append(joinEntityAlias)
						.Append('_')
						.Append(BindingMember.Replace('.', '_'));
				}

				// Counts how often each node name has been seen, so a name repeated in a path
				// picks its second, third or later node.
				Dictionary<string, int> dict = new Dictionary<string, int>();
				int i = 0;
				while (!(lastNode is null) && !(lastNode.Value is null))
				{
					if (!dict.ContainsKey(lastNode.Value))
					{
						dict.Add(lastNode.Value, 0);
					}
					else
					{
						dict[lastNode.Value]++;
					}

					// If subclass => left outer join...
					if (lastNode.IsJoinOnSubclass)
					{
						// A subclass node is written as a left join of the subclass type on equal
						// Id.
						var tpcName = prevAlias + "_" + lastNode.Value;
						if (!existingJoins.Contains(tpcName))
						{
							sb.Append(Environment.NewLine).Append(' ')
								.Append(LEFT_JOIN_OPERATOR).Append(' ')
								.Append(NodesMd.Where(n => !n.IsNodeComponent).ElementAt(i).NodeType.FullName).Append(' ')
								.Append(tpcName).Append(' ')
								.Append("on ")
								.Append(tpcName).Append(".Id").Append(" = ")
								.Append(prevAlias).Append(".Id").Append(' ');
							existingJoins.Add(tpcName);
						}
						prevAlias = tpcName;
					}
					else if (!lastNode.IsJoinOnComponent)
					{
						// Component nodes write no join. Other nodes join the property under an
						// underscore alias, which is also the key used to detect repeats.
						var path = prevAlias + '.' + lastNode.Value;

						// Дабы исключить дублирование хвостов джойнов, при добавлении мы заменяем '.' на '_' потому для сравнения заменяем также
						var proccessedPath = path.Replace(".", "_");

						// An inner join is used only for nodes marked IsNullable when the join has
						// no binding member; otherwise a left join keeps rows whose target is
						// missing.
						if (!existingJoins.Contains(proccessedPath))
						{
							sb.Append(Environment.NewLine).Append(' ');
							// Если PropertyPath == ref.Master, то делаем INNER JOIN 
							sb.Append(!hasJoinOnSpecificIndirectJoin && NodesMd.Length - 1 >= i && NodesMd[i].IsNullable  ? INNER_JOIN_OPERATOR : LEFT_JOIN_OPERATOR);
							sb.Append(' ').Append(path).Append(' ')
								.Append(proccessedPath).Append(' ');
							existingJoins.Add(proccessedPath);
						}
						prevAlias = proccessedPath;
					}

					// The next node is the one keyed by this node's value, skipping earlier
					// occurrences of the same name.
					lastNode = JoinNodes.Where(n => !n.IsJoinOnComponent && n.Key == lastNode.Value).Skip(dict[lastNode.Value]).FirstOrDefault();
					++i;
				}

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			/// <summary>
			/// Appends nodes at the open end of the chain. Property types are looked up relative to
			/// the open node's entity, unwrapped from a collection type. A component path
			/// accumulates in one node's Value, for example Address and then Address.Country.
			/// </summary>
			public void AddJoinNodes(IReadOnlyCollection<string> nodes)
			{
				if (nodes is null)
				{
					throw new ArgumentNullException(nameof(nodes));
				}

				var optNode = JoinNodes.First(j => j.Value is null);

				var metaDataOwnerType = optNode.KeyEntityType;
				if (metaDataOwnerType.IsGenericInterfaceImplementation(typeof(IEnumerable<>)))
				{
					metaDataOwnerType = metaDataOwnerType.ExtractGenericInterface(typeof(IEnumerable<>)).GetGenericArguments()[0];
				}

				// After a component, the chain continues from its parent node.
				optNode = optNode.ParentNode ?? optNode;

				StringBuilder propPath = PooledStringBuilder.Get(512);
				var lastNodeKey = optNode.Key;
				var prevIsComponent = optNode.IsJoinOnComponent;
				var prevKey = lastNodeKey;
				var lastNode = new HqlJoinNode();
				for (var i = 0; i < nodes.Count; i++)
				{
					string node = nodes.ElementAt(i);

					// After a component, the node to extend is the one before the component child;
					// otherwise it is the last node keyed by the previous value.
					var miniLastNode = prevIsComponent
						? JoinNodes.Last(j => j.Key == prevKey && j != lastNode)
						: JoinNodes.Last(j => j.Key == lastNodeKey);

					Type miniLastNodeType = null;

					// Subclass markers take their type from NodesMd instead of from a property
					// lookup.
					bool isNodeSubClass = node.EndsWith("SUBCLASS", StringComparison.Ordinal);

					if (!isNodeSubClass)
					{
						if (propPath.Length > 0)
						{
							propPath.Append('.');
						}

						propPath.Append(node);

						PropertyPathInfo ppi = new PropertyPathInfo(metaDataOwnerType, propPath.ToString());
						miniLastNodeType = ppi.PropertyType;
					}
					else
					{
						miniLastNodeType = NodesMd[i].NodeType;
					}

					bool isJoinOnComponent = MappingConvention.IsComponent(miniLastNodeType);

					miniLastNode.IsJoinOnComponent = isJoinOnComponent;
					miniLastNode.IsJoinOnSubclass = isNodeSubClass;
					miniLastNode.Value = miniLastNode.Value.IsNullOrEmpty() ? node : miniLastNode.Value + "." + node;
					prevIsComponent = isJoinOnComponent;
					lastNodeKey = miniLastNode.Value;
					// Each step leaves a new open node keyed by the extended value; component
					// children keep a link to their parent.
					lastNode = new HqlJoinNode { Key = lastNodeKey, KeyEntityType = miniLastNodeType, ParentNode = isJoinOnComponent ? miniLastNode : null };
					JoinNodes.Add(lastNode);
					if (!isJoinOnComponent)
					{
						prevKey = lastNodeKey;
					}
				}
				PooledStringBuilder.Free(propPath);
			}

			/// <summary>
			/// Checks whether this chain already follows the given nodes from the root. A mismatch
			/// returns false and a full match returns true. Reaching the open end appends the
			/// remaining nodes. For chain Customer then Region, path Customer matches, while path
			/// Customer, Country fails.
			/// </summary>
			internal bool MergePropertyPath(IList<string> nodes, JoinNodeMd[] nodesMd)
			{
				if (nodes is null)
				{
					throw new ArgumentNullException(nameof(nodes));
				}

				Dictionary<string, int> dict = new Dictionary<string, int>();
				var lastNode = JoinNodes.First(n => n.Key == RootEntity);
				for (int i = 0; i < nodes.Count; i++)
				{
					if (!dict.ContainsKey(nodes[i]))
					{
						dict.Add(nodes[i], 0);
					}
					else
					{
						dict[nodes[i]]++;
					}

					if (lastNode.Value is null)
					{
						// The new nodes' metadata replaces the old, since it comes from the longer
						// path.
						NodesMd = nodesMd;
						AddJoinNodes(nodes.Skip(i).ToArray());
						return true;
					}

					if (lastNode.Value != nodes[i])
					{
						return false;
					}

					lastNode = JoinNodes.Where(n => n.Key == nodes[i]).Skip(dict[nodes[i]]).First();
				}

				return true;
			}
		}
#pragma warning restore CDB007 // Support IComparable assignment with '<', '>', '<=' or '> ='

		/// <summary>
		/// Constant column, which is selected as a quoted value.
		/// </summary>
		protected class HqlFixedSelectItem : HqlBaseItem, IHqlSelectItem
		{
			public string ReturnAlias { get; set; }

			public bool IsLocalized { get; set; }

			public AggregateFunction Aggregate { get; set; }

			public bool IsAggregate { get; set; }

			public bool IsForFilter { get; set; }

			public FieldExpression ColumnExpression { get; set; }

			public bool IsExpressionArgument { get; set; }

			public IDictionary<string, string> ColumnExpressionArguments { get; set; }

			public string Value { get; set; }

			public HqlFixedSelectItem(ColumnParameter parameter, Type masterEntityType) : base(parameter, masterEntityType)
			{
				ReturnAlias = parameter.ReturnAlias ?? parameter.OrderAlias;
				IsAggregate = parameter.IsAggregate;
				IsForFilter = parameter.IsForFilter;
				ColumnExpression = parameter.ColumnExpression;
				Value = parameter.FixedValue;
			}

			public string GetAggregateHQLTemplate()
			{
				return GetAggregateTemplate(Aggregate);
			}
		}

		/// <summary>
		/// Plain joined column; it also serves as the select part of each sub-select.
		/// </summary>
		protected class HqlSelectItem : HqlBaseItem, IHqlSelectItem, IServiceColumn
		{
			public string ReturnAlias { get; set; }

			public bool IsLocalized { get; set; }

			public AggregateFunction Aggregate { get; set; }

			public bool IsAggregate { get; set; }

			public bool IsForFilter { get; set; }

			public FieldExpression ColumnExpression { get; set; }

			public bool IsExpressionArgument { get; set; }

			public IDictionary<string, string> ColumnExpressionArguments { get; set; }

			public HqlSelectItem(ColumnParameter parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false)
				: base(parameter, masterEntityType, propAlias, isFromExtender)
			{
				ReturnAlias = parameter.ReturnAlias ?? parameter.OrderAlias;
				Aggregate = parameter.Aggregate;
				IsAggregate = parameter.IsAggregate;
				ColumnExpression = parameter.ColumnExpression;
				IsExpressionArgument = parameter.IsExpressionArgument;
				IsForFilter = parameter.IsForFilter;
			}

			public string GetAggregateHQLTemplate()
			{
				return GetAggregateTemplate(Aggregate);
			}
		}

		/// <summary>
		/// Filter on an indirect-reference type, rendered as an exists or aggregate sub-query over
		/// its own joins. Its text and parameter range come from GetResultQuery, which is why
		/// HqlQueryPart returns an empty string.
		/// </summary>
		protected class HqlSubConditionItem : HqlSubQueryItem, IHqlConditionItem
		{
			public FilterParameter Parameter { get; set; }

			public HqlConditionItem Condition { get; set; }

			/// <summary>
			/// Same naming rule as HqlConditionItem.ParamName.
			/// </summary>
			public string ParamName => (EntityAlias + ALIAS_DELIMITER + PropertyPath + _udfTypeCode).Replace('.', '_');

			public object ParamValue => Parameter.GetParamValue();

			public bool IsInOrGroup => Parameter.IsInOrGroup;

			public int OrGroupNumber => Parameter.OrGroupNumber;

			public bool MultiArguments => Parameter.IsMultiArguments();

			public bool WithoutArguments => Parameter.IsWithoutArguments();

			public bool HasAggregate => Parameter.HasAggregates;
			
			public AggregateFunction Aggregate => Parameter.Aggregates;

			public bool HasLikeOperator => Parameter.HasLikeOperator();

			public IList ParamList => Parameter.GetParamList();

			public bool IsOutOfDate { get; set; }

			/// <summary>
			/// Set by GetResultQuery. InitialParamIndex is the first index of its conditions, and
			/// LastParamIndex is the index after the last one, which names the aggregate's
			/// comparison parameter.
			/// </summary>
			public int InitialParamIndex { get; private set; }
			public int LastParamIndex { get; private set; }

			public HqlSubConditionItem(FilterParameter parameter, Type masterEntity, HqlJoinGroup masterJoinGroup)
				: base(parameter, masterEntity)
			{
				Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
				Joins = new HqlJoinGroup(parameter.EnityType, MasterEntityType, masterJoinGroup);
				var hqlItemCreator = parameter.IsValueAnotherProp
					                     ? (param, alias, isFromEx) => new HqlConditionItemForValueProperty(param, MasterEntityType, alias, isFromEx, false)
					                     : (Func<FilterParameter, string, bool, HqlConditionItem>)((param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx, false));
				// The main condition goes through the sub-query's joins with the Sub_ prefix and a
				// main first join, so its alias belongs inside the sub-query.
				Condition = Joins.GetHqlItemWithoutCondition(parameter, hqlItemCreator, IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX, isFirstJoinMain: true);

				// Adds the UDF code or ClassId constraint of the filter's type inside the
				// sub-query.
				InitWhereCondition(parameter);
			}

			public void AddCondition(FilterParameter parameter)
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				// A filter with relative parameters becomes a nested combined group.
				if (parameter.RelativeParameter is not null)
				{
					var combinedCond = new HqlCombinedConditionItem(parameter, MasterEntityType, ProcessParameter(parameter));
					foreach (var joinOperator in parameter.RelativeParameter.Keys)
					{
						foreach (var condParam in parameter.RelativeParameter[joinOperator])
						{
							combinedCond.AddRelativeCondition(ProcessParameter(condParam), joinOperator);
						}
					}

					Where.Add(combinedCond);
					return;
				}

				Where.Add(ProcessParameter(parameter));
			}

			private HqlConditionItem ProcessParameter(FilterParameter parameter)
			{
				var hqlItemCreator = parameter.IsValueAnotherProp
					                     ? (param, alias, isFromEx) => new HqlConditionItemForValueProperty(param, MasterEntityType, alias, isFromEx, false)
					                     : (Func<FilterParameter, string, bool, HqlConditionItem>)((param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx, false));
				return Joins.GetHqlItemWithoutCondition(parameter, hqlItemCreator, IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX);
			}

			/// <summary>
			/// Builds the sub-query text starting from initialParamIndex. For example, with start
			/// 5, two plain conditions and a group of three, the conditions use 5 and 6 and the
			/// group uses 7 to 9. An aggregate comparison then uses 10.
			/// </summary>
			public string GetResultQuery(int initialParamIndex)
			{
				InitialParamIndex = initialParamIndex;
				StringBuilder sb = PooledStringBuilder.Get(512);
				if (HasAggregate)
				{
					var columnPart = Condition.PropertyAlias;
					// Percentage aggregates select the bare column; other aggregates wrap it in
					// their template.
					sb.Append(Aggregate.HasFlags(AggregateFunction.Percentage) ? columnPart : string.Format(Cult.Inv(), GetAggregateTemplate(Aggregate), columnPart));
				}
				else
				{
					sb.Append('1');
				}

				var property = PooledStringBuilder.GetStringAndRelease(sb);

				var existingJoins = new List<string>();
				// Joins are rendered as sub-query joins with their own repeat list and indented to
				// fit the outer text.
				var tables = string.Join($"{Environment.NewLine}", Joins.JoinStatements.Select((join, i) => join.FromHqlStatement(existingJoins, i == 0, true, MasterType).Replace("\n", "\n         ")));
				var query = PooledStringBuilder.Get(512);
				LastParamIndex = InitialParamIndex;
				foreach (var cond in Where)
				{
					string partQueryStr;
					var combinedCond = cond as HqlCombinedConditionItem;
					if (!(combinedCond is null))
					{
						// A nested group takes as many indexes as it has members.
						partQueryStr = combinedCond.GetResultHql(LastParamIndex);
						LastParamIndex += combinedCond.GetAllConditionsCount();
					}
					else
					{
						partQueryStr = cond.HqlQueryPart(LastParamIndex);
						LastParamIndex++;
					}

					query.Append(partQueryStr);

					if (Where.IndexOf(cond) < Where.Count - 1)
					{
						query.Append(" and ");
					}
				}

				var queryString = PooledStringBuilder.GetStringAndRelease(query);

				var joinsWhere = JoinsWhereHql();

				sb = PooledStringBuilder.Get(512);
				if (HasAggregate)
				{
					// For percentage, ALL is written before the sub-query, followed by the
					// operator and the value.
					if (Aggregate.HasFlags(AggregateFunction.Percentage))
					{
						sb.Append("ALL ");
					}

					sb.Append("(select ").AppendLine(property)
					  .Append("from ").AppendLine(tables)
					  .Append("where ").Append(joinsWhere);

					if (!queryString.IsNullOrEmpty())
					{
						sb.Append(" and ")
						  .Append(queryString);
					}

					sb.Append(')');

					// The comparison value is the other property's alias for value-property
					// filters, and a parameter otherwise.
					var paramName = Condition is HqlConditionItemForValueProperty conditionWithValueProp
						                ? conditionWithValueProp.ValuePropertyName
						                : Condition.ParamNameForHqlQuery(LastParamIndex);

					sb.Append(Condition.HqlOperator)
					  .AppendLine(paramName);
				}
				else
				{
					// IsNot set gives exists and IsNot unset gives not exists. The wrapper
					// generated by InitSubConditionItem has IsNot set.
					sb.Append(Parameter.IsNot ? "" : "not ")
					  .AppendLine("exists (")
					  .Append("   select ").Append(property).AppendLine(" ")
					  .Append("   from").Append(tables).AppendLine(" ")
					  .Append("   where").Append(joinsWhere);

					if (!queryString.IsNullOrEmpty())
					{
						sb.Append(" and ")
						  .Append(queryString);
					}

					sb.Append(')');
				}

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			public string HqlQueryPart(int namingIndex, string subquery = null)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Column read through a correlated sub-query with its own joins. GetWhereParts ties those
		/// joins to the outer master row.
		/// </summary>
		protected class HqlSubSelectItem : HqlSubQueryItem, IHqlSelectItem, IServiceColumn, ICalculatedColumn
		{
			private HqlSelectItem _select;
			/// <summary>
			/// AdditionalValue of an import-reject column, used to cut the stored text.
			/// </summary>
			private string FilterAdditionalValue { get; }

			public string ReturnAlias { get; set; }

			public bool IsLocalized { get; set; }

			public string GetAggregateHQLTemplate()
			{
				return string.Empty;
			}

			public bool IsAggregate { get; set; }

			public bool IsForFilter { get; set; }

			public FieldExpression ColumnExpression { get; set; }

			public bool IsExpressionArgument { get; set; }

			public IDictionary<string, string> ColumnExpressionArguments { get; set; }

			public HqlSubSelectItem(ColumnParameter parameter, Type baseType, string filterAdditionalValue = null)
				: base(parameter, baseType)
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				FilterAdditionalValue = filterAdditionalValue;
				ReturnAlias = parameter.ReturnAlias ?? parameter.OrderAlias;
				IsAggregate = parameter.IsAggregate;
				IsForFilter = parameter.IsForFilter;
				ColumnExpression = parameter.ColumnExpression;
				IsExpressionArgument = parameter.IsExpressionArgument;
				ParseParameters(parameter, baseType);
			}

			/// <summary>
			/// Condition form of the sub-query. For UDF columns it writes owner in (select id from
			/// ... where value $op$ $value$ ...), leaving the operator and value templates for
			/// PrepareSubQuery. Other columns use the select form.
			/// </summary>
			public string GetWhereSubqueryHql(int whereCount, Dictionary<string, string> filterColumnValues = null)
			{
				if (!IsFromUDF)
				{
					return GetSubqueryHql(whereCount, filterColumnValues);
				}

				var sb = PooledStringBuilder.Get(512);
				var whereParts = GetWhereParts();
				var firstWherePart = whereParts.First();
				sb.Append(firstWherePart.left)
				  .Append(" in (");

				sb.Append("select ");
				sb.Append(firstWherePart.right);

				sb.Append(Environment.NewLine);
				sb.Append(INDENT_FROM_ITEM).Append("from ");
				var existingJoins = new List<string>();

				var joins = Joins.JoinStatements.Select((join, i) => join.FromHqlStatement(existingJoins, i == 0, true, MasterType).Replace("\n", "\n         ")).ToList();
				string s = string.Join($"{Environment.NewLine}", joins);

				sb.Append(s);
				sb.AppendLine();
				sb.AppendLine(" where ");

				var select = _select.PropertyAlias;
				bool hasColumnExpression = (ColumnExpression != null);

				if (_select.IsFromDetail)
				{
					if (IsAggregate || !hasColumnExpression)
					{
						select = string.Format(Cult.Inv(), _select.GetAggregateHQLTemplate(), select);
					}
				}

				if (ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(FilterAdditionalValue))
				{
					byte index;
					string splitter;
					if (ImportRejectHQLFilterHelper.TryParseAdditionalDataForValiableStructure(FilterAdditionalValue, out index, out splitter))
					{ // структура с разделителем файла
						// A delimited structure reads one field with the database function
						// dbo.getsplittedvalue, by separator and index.
						select = "dbo.getsplittedvalue(" + select + ", '" + splitter + "', " + index.ToStringInvariant() + ")";
					}
					else
					{
						int pos;
						int length;
						if (ImportRejectHQLFilterHelper.TryParseAdditionalDataForFixedStructure(FilterAdditionalValue, out pos, out length))
						{ // структура с фиксированной шириной
							// A fixed-width structure cuts the field by position and length, for
							// example TRIM(SUBSTRING(alias, 5, 3)).
							select = "TRIM(SUBSTRING(" + _select.PropertyAlias + ", " + pos.ToStringInvariant() + ", " + length.ToStringInvariant() + "))";
						}
					}
				}
				else if (hasColumnExpression)
				{
					var calcExpArg = (PropertyPathInfo)ColumnExpression.Arguments.First(x => x.IsField).Value;
					var key = calcExpArg.PropertyPathWithRoot;
					HqlBaseItem.SetFieldExpressionArgumentsAlias(calcExpArg, select, ColumnExpressionArguments);
					ColumnExpressionArguments ??= new Dictionary<string, string>();
					if (!ColumnExpressionArguments.ContainsKey(key))
					{
						ColumnExpressionArguments.Add(key, select);
					}

					select = this.ColumnExpression.ToHqlString(ColumnExpressionArguments);
				}

				sb.Append(select)
					.Append(' ')
					.Append(HqlConditionItem.OPERATOR_TEMPLATE)
					.Append(' ')
					.Append(HqlConditionItem.VALUE_TEMPLATE)
					.AppendLine(" ");

				// The remaining correlation equalities follow; the first one became the in
				// comparison above.
				foreach (var part in whereParts.Skip(1))
				{
					sb.Append(" and ")
						.Append(part.left)
						.Append(" = ")
						.AppendLine(part.right);
				}

				if (!Where.IsNullOrEmpty())
				{
					foreach (HqlConditionItem curWhere in Where)
					{
						sb.AppendLine()
							.Append(" and ")
							.Append(curWhere.HqlQueryPart(whereCount));
						// A condition compared with a column gets that column's expression
						// appended.
						if (!string.IsNullOrWhiteSpace(curWhere.ColumnAliasForValue) && filterColumnValues != null && filterColumnValues.ContainsKey(curWhere.ColumnAliasForValue))
						{
							sb.Append(filterColumnValues[curWhere.ColumnAliasForValue]);
						}
					}
				}

				sb.Append(')');

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			/// <summary>
			/// Select form of the sub-query: (select expr AS alias from joins where correlation and
			/// conditions), with its conditions numbered from whereCount.
			/// </summary>
			public string GetSubqueryHql(int whereCount, Dictionary<string, string> filterColumnValues = null)
			{
				var sb = PooledStringBuilder.Get(512);
				sb.Append('(');

				sb.Append("select ");
				var returnAlias = !String.IsNullOrEmpty(_select.ReturnAlias) ? " AS  " + _select.ReturnAlias : string.Empty;

				var select = _select.PropertyAlias;
				bool hasColumnExpression = (ColumnExpression != null);

				// Detail values are aggregated the same way as in the outer select.
				if (_select.IsFromDetail)
				{
					if (IsAggregate || !hasColumnExpression)
					{
						select = string.Format(Cult.Inv(), _select.GetAggregateHQLTemplate(), select);
					}
				}

				if (ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(FilterAdditionalValue))
				{
					byte index;
					string splitter;
					if (ImportRejectHQLFilterHelper.TryParseAdditionalDataForValiableStructure(FilterAdditionalValue, out index, out splitter))
					{ // структура с разделителем файла
						select = "dbo.getsplittedvalue(" + select + ", '" + splitter + "', " + index.ToStringInvariant() + ")";
					}
					else
					{
						int pos;
						int length;
						if (ImportRejectHQLFilterHelper.TryParseAdditionalDataForFixedStructure(FilterAdditionalValue, out pos, out length))
						{ // структура с фиксированной шириной
							select = "TRIM(SUBSTRING(" + _select.PropertyAlias + ", " + pos.ToStringInvariant() + ", " + length.ToStringInvariant() + "))";
						}
					}
				}
				else if (hasColumnExpression)
				{
					var calcExpArg = (PropertyPathInfo)ColumnExpression.Arguments.First(x => x.IsField).Value;
					var key = calcExpArg.PropertyPathWithRoot;
					HqlBaseItem.SetFieldExpressionArgumentsAlias(calcExpArg, select, ColumnExpressionArguments);
					ColumnExpressionArguments ??= new Dictionary<string, string>();
					if (!ColumnExpressionArguments.ContainsKey(key))
					{
						ColumnExpressionArguments.Add(key, select);
					}

					select = this.ColumnExpression.ToHqlString(ColumnExpressionArguments);
				}

				sb.Append(select).Append(returnAlias);

				sb.Append(Environment.NewLine);
				sb.Append(INDENT_FROM_ITEM).Append("from ");
				var existingJoins = new List<string>();

				var joins = Joins.JoinStatements.Select((join, i) => join.FromHqlStatement(existingJoins, i == 0, true, MasterType).Replace("\n", "\n         ")).ToList();
				string s = string.Join($"{Environment.NewLine}", joins);

				sb.Append(s);
				sb.AppendLine();
				sb.Append(" where ");
				var conditions = JoinsWhereHql();
				if (!conditions.IsNullOrEmpty())
				{
					sb.Append(conditions);
				}

				if (!Where.IsNullOrEmpty())
				{
					foreach (HqlConditionItem curWhere in Where)
					{
						sb.Append(" and ")
						  .Append(curWhere.HqlQueryPart(whereCount));
						if (!string.IsNullOrWhiteSpace(curWhere.ColumnAliasForValue) && filterColumnValues != null && filterColumnValues.ContainsKey(curWhere.ColumnAliasForValue))
						{
							sb.Append(filterColumnValues[curWhere.ColumnAliasForValue]);
						}
					}
				}

				// UDF sub-queries skip rows that have no value.
				if (IsFromUDF)
				{
					sb.Append(" and ").Append(select).Append(" is not null");
				}

				sb.Append(')');

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			private void ParseParameters(ColumnParameter parameter, Type baseType)
			{
				// Инициализация переменных.
				Joins = new HqlJoinGroup(baseType);
				// The joins start from the base type, so the first join is the master, which
				// GetWhereParts ties to the outer query.
				_select = Joins.GetHqlItemWithoutCondition(parameter, (param, alias, isFromEx) => new HqlSelectItem(param, baseType, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX, isFirstJoinMain: true);

				InitWhereCondition(parameter);
			}
		}

		/// <summary>
		/// Condition for general search. Dates and numbers are converted to text through the
		/// regional settings, so the search text can match them.
		/// </summary>
		protected class HqlConditionItemForGeneralSearch : HqlConditionItem
		{
			private readonly BaseRegionalSettings _regionalSettings;

			public HqlConditionItemForGeneralSearch(FilterParameter parameter, Type masterEntityType, BaseRegionalSettings regionalSettings, string propAlias = "", bool isFromExtender = false, bool canBeNull = false)
				: base(parameter, masterEntityType, propAlias, isFromExtender, canBeNull)
			{
				_regionalSettings = regionalSettings;
			}

			/// <summary>
			/// Renders the converted column, the operator and the parameter. UDF sub-query text is
			/// completed as in the base class and wrapped in not(...) when IsNot is set.
			/// </summary>
			public override string HqlQueryPart(int namingIndex, string subquery = null)
			{
				string propAlias = subquery ?? PropertyAlias;
				string convertedAlias = propAlias;
				if (PropertyType == typeof(DateTime) || PropertyType == typeof(DateTime?))
				{
					var paramName = PropertyPath?.Split('.').LastOrDefault();
					// Date columns use the date-with-time conversion when the entity marks the
					// property that way, and the date conversion otherwise.
					convertedAlias = PropertyEntityType.IsDateWithTime(paramName) ? _regionalSettings.GetDateWithTimeConvert(propAlias) : _regionalSettings.GetDateConvert(propAlias);
				}
				else if (PropertyType.IsNumber())
				{
					convertedAlias = _regionalSettings.GetNumberConvert(propAlias);
				}

				var namedParamInHql = ParamNameForHqlQuery(base.ParamIndex + namingIndex);

				if (!(subquery is null) && IsFromUDF)
				{
					var query = PrepareSubQuery(subquery, namedParamInHql);

					if (Parameter.IsNot)
					{
						query = "not(" + query + ")";
					}

					return query;
				}

				var whereString = convertedAlias + HqlOperator + namedParamInHql;
				return GetResultHql(whereString, propAlias);
			}

			/// <summary>
			/// Contains, In and boolean Equal keep the base form. Other operators wrap the
			/// parameter as '' || :name || '', which turns it into text for a text comparison.
			/// </summary>
			public override string ParamNameForHqlQuery(int namingIndex)
			{
				switch (Parameter.Operator)
				{
					case FilterOperator.Equal:
						if (Parameter.PropertyType == typeof(bool))
						{
							return base.ParamNameForHqlQuery(namingIndex);
						}
						break;
					case FilterOperator.Contains:
					case FilterOperator.In:
						return base.ParamNameForHqlQuery(namingIndex);
				}

				return "'' || :" + this.ParamName + namingIndex.ToStringInvariant() + " || ''";
			}

			/// <summary>
			/// The value comes from the general-search form of the filter.
			/// </summary>
			public override object ParamValue => Parameter.GetParamValueForGeneralSearch();
		}

		/// <summary>
		/// Compares a property with another property instead of a value, so nothing is bound for
		/// it.
		/// </summary>
		protected class HqlConditionItemForValueProperty : HqlConditionItem
		{
			public string ValPropEntityAlias { get; set; }

			public string ValPropName { get; }

			public string ValuePropertyName => ValPropEntityAlias + ALIAS_DELIMITER + ValPropName;

			public override bool WithoutArguments => true;

			public override object ParamValue => ValuePropertyName;

			public HqlConditionItemForValueProperty(FilterParameter parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false, bool canBeNull = false)
				: base(parameter, masterEntityType, propAlias, isFromExtender, canBeNull)
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				var propPath = new PropertyPathInfo(parameter.PropertyValue).PropertyPathFromRoot;
				// Only the last segment of the compared path is kept; it is appended to the alias
				// that GetHqlItemBase sets.
				ValPropName = propPath.Split(ALIAS_DELIMITER.ToCharArray()).Last();
			}

			public override string HqlQueryPart(int namingIndex, string subquery = null)
			{
				var propAlias = subquery ?? PropertyAlias;
				var emptyExpression = PropertyType.IsNumber() ? "0" : "''";
				// Nulls on the compared side count as 0 for numbers and '' otherwise, for example
				// a.Total > ISNULL(b.Limit, 0).
				var select = (PropertyType == typeof(DateTime?) ? "ISNULL(" + PropertyAlias + ", " + emptyExpression + ")" : propAlias) + HqlOperator + "ISNULL(" + ValuePropertyName + ", " + emptyExpression + ")";

				return GetResultHql(select, propAlias);
			}
		}

		/// <summary>
		/// AND/OR group: one main condition plus relative conditions per join operator, rendered
		/// inside one parenthesis with consecutive parameter indexes.
		/// </summary>
		protected class HqlCombinedConditionItem : HqlConditionItem
		{
			/// <summary>
			/// The group binds nothing itself; SetParamsInCombinedCondition binds its members.
			/// </summary>
			public override object ParamValue => null;

			public override bool WithoutArguments => true;

			public HqlConditionItem MainCondition { get; }
			public IDictionary<FiltersJoinOperator, List<HqlConditionItem>> RelativeConditions { get; }

			public int InitParamIndex { get; private set; }

			public HqlCombinedConditionItem(FilterParameter parameter, Type masterType, HqlConditionItem mainCondition)
				: base(parameter, masterType)
			{
				MainCondition = mainCondition;
				RelativeConditions = new Dictionary<FiltersJoinOperator, List<HqlConditionItem>>();
			}

			public void AddRelativeCondition(HqlConditionItem condition, FiltersJoinOperator joinOperator)
			{
				if (!RelativeConditions.ContainsKey(joinOperator))
				{
					RelativeConditions.Add(joinOperator, new List<HqlConditionItem>());
				}
				RelativeConditions[joinOperator].Add(condition);
			}

			public string GetResultHql(int initParamIndex)
			{
				var sb = PooledStringBuilder.Get(512);
				sb.Append('(');

				// The start index is stored so that SetParamsInCombinedCondition names the same
				// parameters.
				int namingIndex = InitParamIndex = initParamIndex;
				sb.Append(MainCondition.HqlQueryPart(namingIndex++));
				foreach (var oper in RelativeConditions.Keys)
				{
					var operStr = GetFiltersJoinOperator(oper);
					foreach (var cond in RelativeConditions[oper])
					{
						sb.Append(operStr)
							.Append(cond.HqlQueryPart(namingIndex++));
					}
				}

				sb.Append(')');

				return PooledStringBuilder.GetStringAndRelease(sb);
			}

			/// <summary>
			/// Number of parameter indexes the group takes: the main condition plus every relative
			/// one.
			/// </summary>
			public int GetAllConditionsCount()
			{
				return 1 + RelativeConditions.Values.Sum(c => c.Count);
			}

			/// <summary>
			/// Operators other than OR are treated as AND.
			/// </summary>
			private static string GetFiltersJoinOperator(FiltersJoinOperator oper)
			{
				switch (oper)
				{
					case FiltersJoinOperator.OR:
						return " OR ";
					case FiltersJoinOperator.AND:
					default:
						return " AND ";
				}
			}
		}

		/// <summary>
		/// Condition on one property with a bound value. HqlQueryPart writes it with a parameter
		/// named ParamName plus ParamIndex plus namingIndex. GetResultHql then adds the null
		/// handling that the operator and IsNot need.
		/// </summary>
		protected class HqlConditionItem : HqlBaseItem, IHqlConditionItem, IParameterWithFieldExpressionName
		{
			/// <summary>
			/// Placeholders written into UDF sub-query text; PrepareSubQuery replaces them with the
			/// operator and the parameter.
			/// </summary>
			public const string OPERATOR_TEMPLATE = "$_templateForOperator_$";
			public const string VALUE_TEMPLATE = "$_templateForValue_$";
			public HqlConditionItem(FilterParameter parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false, bool canBeNull = false) : base(parameter, masterEntityType, propAlias, isFromExtender)
			{
				Parameter = parameter;

				// Определяем, допускает ли выражение Null из-за свойств необязательных к маппингу (внутренних свойств-компонент)
				var persClass = EntityMetaDataManager.EntityMetaData(parameter.EnityType).NhibMap;
				// nullable becomes true when any mapped property along the path is nullable. The
				// walk follows entity types and stops at the first part that is not one.
				bool nullable = false;
				string[] parts = parameter.PropertyPath.Split('.');
				for (int i = 0; i < parts.Length; i++)
				{
					var part = parts[i];
					var prop = persClass.PropertyIterator.FirstOrDefault(t => string.Equals(t.Name, part, StringComparison.InvariantCulture));
					if (prop is null)
					{
						continue;
					}

					if (prop.IsNullable)
					{
						nullable = true;
						break;
					}

					if (!prop.Type.IsEntityType)
					{
						break;
					}

					persClass = EntityMetaDataManager.EntityMetaData(prop.Type.ReturnedClass).NhibMap; // Должен содержаться в кэше, т.к. свойство EntityType
				}
				CanBeNull = canBeNull || nullable;
				// For long values, % signs are removed from the ends of the text.
				if (Parameter.PropertyType != typeof(long) || string.IsNullOrEmpty(Parameter.PropertyValue))
				{
					return;
				}

				Parameter.PropertyValue = Parameter.PropertyValue.Trim('%');
			}

			/// <summary>
			/// True when the caller asked for it or the path has a nullable step. A negated
			/// condition then also matches nulls.
			/// </summary>
			protected bool CanBeNull { get; }
			protected int ParamIndex { get; private set; }

			public HqlConditionItem SetParamIndex(int index)
			{
				ParamIndex = index;
				return this;
			}

			public virtual string HqlQueryPart(int namingIndex, string subquery = null)
			{
				// For example, ParamIndex 4 with namingIndex 0 gives :the_Invoice_Number4.
				var paramIndex = ParamIndex + namingIndex;
				var propAlias = subquery ?? PropertyAlias;

				string paramName = String.IsNullOrWhiteSpace(ColumnAliasForValue) ? ParamNameForHqlQuery(paramIndex) : String.Empty;

				// Это уже сразу запрос, а не параметр!
				if (!(subquery is null) && IsFromUDF)
				{
					// For UDF conditions, the subquery text is already the whole condition with
					// templates; only the operator and value are filled in.
					var query = PrepareSubQuery(subquery, paramName);

					if (Parameter.IsNot)
					{
						query = "not(" + query + ")";
					}

					return query;
				}

				// A nullable date column is wrapped in ISNULL(..., '').
				var whereString = (PropertyType == typeof(DateTime?) ? "ISNULL(" + PropertyAlias + ", '')" : propAlias) + HqlOperator + paramName;
				return GetResultHql(whereString, propAlias);
			}

			/// <summary>
			/// Fills the operator and value templates of UDF sub-query text.
			/// </summary>
			protected string PrepareSubQuery(string subquery, string paramName)
			{
				if (subquery is null)
				{
					throw new ArgumentNullException(nameof(subquery));
				}

				// Operators that take no value also drop the value template.
				if (Parameter.Operator == FilterOperator.Exists || Parameter.Operator == FilterOperator.Null || Parameter.Operator == FilterOperator.NotNull)
				{
					paramName = string.Empty;
				}

				return subquery.Replace(OPERATOR_TEMPLATE, HqlOperator).Replace(VALUE_TEMPLATE, paramName);
			}

			/// <summary>
			/// Maps the operator to HQL; an unknown operator throws BLException.
			/// </summary>
			public string HqlOperator
			{
				get
				{
					switch (Parameter.Operator)
					{
						case FilterOperator.Contains:
						case FilterOperator.Like:
							return " like ";
						case FilterOperator.DoesNotContain:
							return " not like ";
						case FilterOperator.Equal:
							return " = ";
						case FilterOperator.GreaterThan:
							return " > ";
						case FilterOperator.GreaterThanOrEqual:
							return " >= ";
						case FilterOperator.LessThan:
							return " < ";
						case FilterOperator.LessThanOrEqual:
							return " <= ";
						case FilterOperator.In:
							return " in ";
						case FilterOperator.Null:
							return " is null ";
						case FilterOperator.Exists:
							return "";
						case FilterOperator.NotNull:
							return " is not null ";
						default:
							throw new BLException("Unknown operator.");
					}
				}
			}

			/// <summary>
			/// Adds null handling to a rendered comparison. Nullable dates also require a value.
			/// Null, NotNull and Exists replace the text with their own test. Contains decides
			/// about nulls from the value.
			/// </summary>
			protected string GetResultHql(string hql, string propertyAlias)
			{
				// если DateTime! Использование "or {0} is null" ломает план запроса в связи с тем, что колонка с типом дата не может быть null 
				if (PropertyType == typeof(DateTime?))
				{
					hql = "(" + hql + " and not (" + propertyAlias + " is null))";
				}
				else
				{
					if (Parameter.Operator == FilterOperator.Null)
					{
						hql = propertyAlias + " is null";
					}
					else if (Parameter.Operator == FilterOperator.NotNull)
					{
						hql = propertyAlias + " is not null";
					}
					else if (Parameter.Operator == FilterOperator.Exists)
					{
						hql = "exists elements(" + propertyAlias + ")";
					}
					else if ((Parameter.Operator == FilterOperator.Contains) || (Parameter.Operator == default(FilterOperator)))
					{
						if (Parameter.IsNot)
						{
							hql = "not(" + hql + ")";
						}
						// A value counts as present when it is not null and, for strings, not
						// empty.
						var value = (ParamValue != null);
						var stringValue = ParamValue as string;
						if (stringValue is not null)
						{
							value = !stringValue.IsNullOrEmpty();
						}

						// Negated with a value, or not negated with no value, the condition also
						// matches nulls; "does not contain abc" therefore includes rows where the
						// column is null.
						if ((Parameter.IsNot && value) || (!Parameter.IsNot && !value))
						{
							return "(" + hql + " or " + propertyAlias + " is null)";
						}

						return hql;
					}
				}

				if (Parameter.IsNot)
				{
					// Without a nullable step, and for Null and Exists, negation is a plain
					// not(...).
					if (!CanBeNull || Parameter.Operator == FilterOperator.Null || Parameter.Operator == FilterOperator.Exists)
					{
						return "not(" + hql + ")";
					}

					// Otherwise nulls are added back, since in SQL not over a comparison with null
					// is not true.
					return "(not(" + hql + ") or " + propertyAlias + " is null)";
				}

				return hql;
			}

			protected FilterParameter Parameter { get; }

			public string ParamName => (EntityAlias + ALIAS_DELIMITER + PropertyPath + _udfTypeCode).Replace('.', '_');

			/// <summary>
			/// Contains gives '%' || :name || '%', In gives (:name), and other operators give
			/// :name.
			/// </summary>
			public virtual string ParamNameForHqlQuery(int namingIndex)
			{
				var index = namingIndex.ToStringInvariant();
				switch (Parameter.Operator)
				{
					case FilterOperator.Contains:
					case FilterOperator.DoesNotContain:
						return "'%' || :" + ParamName + index + " || '%'";
					case FilterOperator.In:
						return "(:" + this.ParamName + index + ")";
				}

				return ":" + ParamName + index;
			}

			public virtual object ParamValue => Parameter.GetParamValue();

			public IList ParamList => Parameter.GetParamList();

			public Type ParamType => Parameter.GetParamType();

			public FilterOperator ParamOperator => Parameter.Operator;

			public bool MultiArguments => Parameter.IsMultiArguments();

			public virtual bool WithoutArguments => Parameter.IsWithoutArguments();

			public bool HasLikeOperator => Parameter.HasLikeOperator();

			public bool IsInOrGroup => Parameter.IsInOrGroup;

			public int OrGroupNumber => Parameter.OrGroupNumber;

			public bool IsOutOfDate { get; set; }

			public string FieldExpressionName { get; set; }

			/// <summary>
			/// Если в where-условии задано значение не константное, а в виде alias-а столбца/выражения из selective-части запроса
			/// </summary>
			public string ColumnAliasForValue { get; set; }

			/// <summary>
			/// Returns the item, so the call can be chained in creator lambdas.
			/// </summary>
			public HqlConditionItem SetColumnAliasForValue(string alias)
			{
				ColumnAliasForValue = alias;

				return this;
			}
		}

		/// <summary>
		/// Sort item; SortDirection writes the direction after its alias.
		/// </summary>
		protected class HqlSortItem : HqlBaseItem, IParameterWithFieldExpressionName
		{
			public string FieldExpressionName { get; set; }

			public HqlSortItem(SortParameter parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false)
				: base(parameter, masterEntityType, propAlias, isFromExtender)
			{
				SortOrder = parameter.Direction;
				FieldExpressionName = parameter.FieldExpressionName;
			}

			public OrderDirection SortOrder { get; }

			public string SortDirection => SortOrder == OrderDirection.Desc ? " desc" : " asc";
		}

		/// <summary>
		/// Group item; FieldExpressionName lets a calculated group column be replaced by its
		/// expression.
		/// </summary>
		protected class HqlGroupItem : HqlBaseItem, IParameterWithFieldExpressionName
		{
			public string FieldExpressionName { get; set; }

			public HqlGroupItem(GroupParameter parameter, Type masterEntityType, string propAlias = "", bool isFromExtender = false) : base(parameter, masterEntityType, propAlias, isFromExtender)
			{
				FieldExpressionName = parameter.FieldExpressionName;
			}
		}

		/// <summary>
		/// Base of sub-query items. It owns the sub-query's joins and conditions and writes the
		/// equalities that tie it to the outer master row.
		/// </summary>
		protected abstract class HqlSubQueryItem : HqlBaseItem
		{
			/// <summary>
			/// Prefix of sub-query aliases, which keeps them apart from the outer aliases.
			/// </summary>
			protected const string SUBQUERY_ALIAS_PREFIX = "Sub_";
			/// <summary>
			/// Path from a UDF row to the Id part of its owner.
			/// </summary>
			private const string UDF_OWNER = "Id.UDFOwnr";

			protected Type MasterType { get; }
			private Type BaseType { get; }
			protected HqlJoinGroup Joins { get; set; }
			public IList<HqlConditionItem> Where { get; } = new List<HqlConditionItem>();

			protected HqlSubQueryItem(ParameterBase parameter, Type baseType) : base(parameter, baseType)
			{
				BaseType = baseType;
				// A UDF column with a code uses its own type as master for the extender and
				// ClassId checks; other items use the base type.
				MasterType = MappingConvention.IsUDF(parameter.EnityType) && !String.IsNullOrWhiteSpace(parameter.AdditionalValue) ? parameter.EnityType : baseType;
			}

			protected IEnumerable<(string left, string right)> GetWhereParts()
			{
				// Built without a prefix, so it names the outer query's main join and makes the
				// sub-query correlated.
				var firstJoinEntityAlias = HqlJoinGroup.CreateBaseEntityAlias(BaseType);
				foreach (var joinPair in Joins.JoinStatements)
				{
					var curEntityAlias = joinPair.EntityAliasWithBinding;
					if (curEntityAlias == firstJoinEntityAlias)
					{
						continue;
					}

					var leftStatement = firstJoinEntityAlias + ALIAS_DELIMITER + "Id";
					string rightStatement = null;

					// A UDF row is tied through its owner's id, a skippable main join through the
					// first node's back relation, and any other join by Id.
					if (joinPair.IsEntityUDF)
					{
						rightStatement = curEntityAlias + ALIAS_DELIMITER + UDF_OWNER + ".Id";
					}
					else if (BaseEntityCheck.CanSkipJoinToMainEntity(MasterType, joinPair.RootEntity, joinPair.NodesMd[0]))
					{
						var firstNode = joinPair.ReadonlyJoinNodes[0].Value;
						var secondNode = joinPair.NodesMd[0].BackRelToSelf;
						rightStatement = curEntityAlias + '_' + firstNode + '.' + secondNode + ".Id";
					}
					else
					{
						rightStatement = curEntityAlias + ALIAS_DELIMITER + "Id";
					}

					// Text binding fields compare with a cast id, but specific indirect references
					// compare the id without a cast.
					if (!string.IsNullOrEmpty(joinPair.BindingEntityField))
					{
						if (joinPair.IsEntityUDF)
						{
							leftStatement = joinPair.BindingEntityField;
							rightStatement = "cast(" + curEntityAlias + ALIAS_DELIMITER + "Id as string)";
						}
						else
						{
							leftStatement = !joinPair.IsEntitySpecificIndirRef ? "cast(" + leftStatement + " as string)" : leftStatement;
							rightStatement = joinPair.BindingEntityField;
						}
					}

					yield return (leftStatement, rightStatement);
				}
			}

			/// <summary>
			/// Joins the correlation equalities with 'and', giving an empty string when there are
			/// none.
			/// </summary>
			protected string JoinsWhereHql()
			{
				var builder = PooledStringBuilder.Get(512);
				bool isFirst = true;

				foreach (var pair in GetWhereParts())
				{
					var leftStatement = pair.left;
					var rightStatement = pair.right;

					if (!isFirst)
					{
						builder.Append(INDENT_WHERE_AND_ITEM);
					}

					isFirst = false;

					builder.Append(' ').Append(leftStatement).Append(" = ").Append(rightStatement);
				}

				return PooledStringBuilder.GetStringAndRelease(builder);
			}

			/// <summary>
			/// Adds the sub-query's fixed constraints, running only the first case that applies:
			/// UDF code, extender ClassId, import-reject structure, then aggregate filters.
			/// </summary>
			protected void InitWhereCondition(ParameterBase parameter)
			{
				if (parameter is null)
				{
					throw new ArgumentNullException(nameof(parameter));
				}

				if (MappingConvention.IsUDF(parameter.EnityType) && !String.IsNullOrWhiteSpace(parameter.AdditionalValue))
				{
					var udfFilter = parameter.PropertyPath == UDFNameHelper.UDFValueDictId || parameter.PropertyPath == UDFNameHelper.UDFValueDictValue ? GetUdfDictionaryCodeFilter(parameter.EnityType, parameter.AdditionalValue) : GetUdfCodeFilter(parameter.EnityType, parameter.AdditionalValue);

					Where.Add(Joins.GetHqlItemWithoutCondition(udfFilter, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX));

					return;
				}

				// Добавляем условие для Extender
				if (IsExtender(parameter.EnityType) && MappingConvention.IsIndirectReference(parameter.EnityType) && String.IsNullOrWhiteSpace(parameter.AdditionalValue))
				{
					var filter = GetClassIdFilter(parameter.EnityType);
					Where.Add(Joins.GetHqlItemWithoutCondition(filter, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX));

					return;
				}

				// Добавляем условие для Extender по структуре импорта
				if (parameter is ColumnParameter && !string.IsNullOrEmpty(((ColumnParameter)parameter).AdditionalValue) && ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(((ColumnParameter)parameter).AdditionalValue))
				{
					var columnParameter = (ColumnParameter)parameter;
					var ppi = new PropertyPathInfo(columnParameter.EnityType, columnParameter.PropertyPath, columnParameter.AdditionalValue);
					var ppiStructure = new PropertyPathInfo(columnParameter.EnityType, "Master.UsedStructure.Id");
					var ppiStructureField = new PropertyPathInfo(columnParameter.EnityType, "Master.UsedStructure.Fields.Path");

					// Limits import rows to the column's structure and field path, both taken from
					// the column's PropertyPathInfo.
					var structuryFilter = new FilterParameter(ppiStructure)
						{
							Operator = FilterOperator.Equal,
							PropertyValue = ppi.StructureId.Value.ToStringInvariant(),
						};

					var structureFieldFilter = new FilterParameter(ppiStructureField)
						{
							Operator = FilterOperator.Equal,
							PropertyValue = ppi.StructureFieldPath,
						};

					// structure
					Where.Add(Joins.GetHqlItemWithoutCondition(structuryFilter, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX));

					// structure field
					Where.Add(Joins.GetHqlItemWithoutCondition(structureFieldFilter, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX));

					return;
				}

				// Условия для фильтров по агрегированным функциям
				if (parameter is ColumnParameter column)
				{
					if (column.AggregateFilters?.Count > 0)
					{
						foreach (var filter in column.AggregateFilters)
						{
							var cond = Joins.GetHqlItemWithoutCondition(filter, (param, alias, isFromEx) => new HqlConditionItem(param, MasterEntityType, alias, isFromEx).SetColumnAliasForValue(param.ColumnAliasForValue), IsExtender, IsUDF, GetClassIdFilter, aliasPrefix: SUBQUERY_ALIAS_PREFIX);
							// Exists filters are not added inside the sub-query.
							if (cond.ParamOperator != FilterOperator.Exists)
							{
								Where.Add(cond);
							}
						}
					}
				}
			}

			/// <summary>
			/// Same checks as the loader's own, but made against this sub-query's master type.
			/// </summary>
			protected bool IsExtender(Type type) => BaseEntityCheck.IsExtender(MasterType, type);
			protected bool IsUDF(Type type) => (MasterType != type) && MappingConvention.IsUDF(type);
			protected FilterParameter GetClassIdFilter(Type refType) => GetEntityClassIdFilter(refType, MasterType);
		}

		/// <summary>
		/// Members shared by every Hql item.
		/// </summary>
		protected interface IHqlBaseItem
		{
			string PropertyPath { get; }
			PropertyPathInfo PropertyPathInfo { get; }
			Type EntityType { get; }
			string PropertyAlias { get; }
			string StructureFieldName { get; }
			bool IsFromDetail { get; }
			bool IsFromUDF { get; }
		}

		/// <summary>
		/// Contract used by rendering and binding. HqlQueryPart writes the text for a naming
		/// offset, and the argument members tell SetHqlParameters what to bind.
		/// </summary>
		protected interface IHqlConditionItem : IHqlBaseItem
		{
			bool IsInOrGroup { get; }

			int OrGroupNumber { get; }

			string HqlQueryPart(int namingIndex, string subquery = null);
			string ParamName { get; }
			object ParamValue { get; }
			IList ParamList { get; }

			bool MultiArguments { get; }

			bool WithoutArguments { get; }
			bool HasLikeOperator { get; }

			bool IsOutOfDate { get; }
		}

		/// <summary>
		/// Contract of select columns, including the aggregate template and the expression argument
		/// map.
		/// </summary>
		protected interface IHqlSelectItem : IHqlBaseItem
		{
			string ReturnAlias { get; set; }

			bool IsLocalized { get; set; }

			string GetAggregateHQLTemplate();

			bool IsAggregate { get; set; }

			FieldExpression ColumnExpression { get; set; }

			IDictionary<string, string> ColumnExpressionArguments { get; set; }
		}

		#endregion
	}
}
