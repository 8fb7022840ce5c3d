using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Attributes;
using MiroLin.Tools;

namespace MiroLin.BL
{
	/// <summary>
	/// Определяет параметры требуемых колонок.
	/// </summary>
	public class FilterParameters
	{
        /// <summary>
        /// Список фильтров
        /// </summary>
		public HashSet<FilterParameter> Filters { get; } = new HashSet<FilterParameter>(new FilterParameterComparator());
        /// <summary>
        /// Полный список требуемых колонок
        /// </summary>
		public HashSet<ColumnParameter> Columns { get; } = new HashSet<ColumnParameter>();

		/// <summary>
		/// Свойства для сортировки в упорядоченном порядке.
		/// </summary>
		public HashSet<SortParameter> Sorting { get; } = new HashSet<SortParameter>();

        /// <summary>
        /// Параметры группировки
        /// </summary>
		public HashSet<GroupParameter> Groups { get; } = new HashSet<GroupParameter>();

		/// <summary>
		/// Признак того, что кол-во записей в результата зависит от группировки
		/// </summary>
		public bool GroupingAfterQuery { get; set; }

		/// <summary>
		/// Тип главной сущности, для которой создан данный объект FilterParameters.
		/// </summary>
		public Type MasterEntity { get; set; }

		/// <summary>
		/// Инициализация набора параметров для колонок, которые необходимо запросить из БД.
		/// Колонка Id добавляется всегда.
		/// </summary>
		/// <param name="entityType">Тип сущности, из которого необходимо получить данные.</param>
		/// <param name="columnsInfo">Колонки для результата выполнения запроса.</param>
		/// <param name="groupingsInfo">Колонки для группировки.</param>
		/// <param name="columns">Колонки, которые требуется запросить из БД.</param>
		/// <param name="addId">Признак добавления Id в результат запроса.</param>
		public static void InitColumnParametersSet(Type entityType, IList<ColumnParameterInfo> columnsInfo, IReadOnlyCollection<ColumnParameterInfo> groupingsInfo, ISet<ColumnParameter> columns, bool addId = true)
		{
			if (entityType == null)
			{
				throw new ArgumentNullException(nameof(entityType));
			}

			if (columnsInfo == null)
			{
				throw new ArgumentNullException(nameof(columnsInfo));
			}

			if (groupingsInfo == null)
			{
				throw new ArgumentNullException(nameof(groupingsInfo));
			}

			if (columns == null)
			{
				throw new ArgumentNullException(nameof(columns));
			}

			// The Id column is always added first, before any requested column. It gets the alias
			// "Id" only if every requested column has an alias of its own. With an empty
			// columnsInfo, All is true and the alias is "Id".
			columns.Add(new ColumnParameter(new PropertyPathInfo(entityType))
			{
				EnityType = entityType,
				PropertyPath = "Id",
				PropertyType = entityType.GetPropertyOrRaise("Id").PropertyType,
				ReturnAlias = columnsInfo.All(c => c.ReturnAlias != null || c.PropertyPathInfo.ReturnAlias != null) ? "Id" : null
			});

			// All requested columns are built before any referenced Ids are added. Each step
			// therefore sees the complete set from the step before.
			columnsInfo.ForEach(colInfo => ColumnParameter.BuildParemetersSetForQuery(entityType, columns, colInfo));
			// Referenced Ids are added in a second pass over the same columns. Because the target
			// is a set, an Id that is already present is not added twice.
			columnsInfo.ForEach(colInfo => ColumnParameter.IncludeReferencedIds(entityType, columns, colInfo));

			foreach (var grouping in groupingsInfo)
			{
				// A grouping adds a column only when no existing column matches it on root entity,
				// path, column expression and additional value. A grouping on an already requested
				// column therefore changes nothing.
				if (!columns.Any(s =>
					s.EnityType == grouping.PropertyPathInfo.RootEntityType
					&& s.PropertyPath == grouping.PropertyPathInfo.PropertyPathFromRoot
					&& s.ColumnExpression == grouping.ColumnExpression
					&& s.AdditionalValue == grouping.PropertyPathInfo.AdditionalValue))
				{
					// The column copies the grouping's aggregate, calculation data and flags, so
					// it is queried the same way a requested column would be.
					var c = new ColumnParameter(grouping.PropertyPathInfo)
					{
						Aggregate = grouping.Aggregate,
						CalculationExpression = grouping.PropertyPathInfo.CalculationExpression,
						PropertyExpressionsForCalculation = grouping.PropertyPathInfo.PropertyExpressionsForCalculation,
						IsMapped = grouping.IsMapped,
						IsForCalculation = grouping.IsForCalculation,
						IsForFilter = grouping.IsForFilter,
						ColumnExpression = grouping.ColumnExpression,
						IsExpressionArgument = grouping.IsExpressionArgument
					};

					columns.Add(c);
					// Referenced Ids are included only for groupings that added a new column.
					ColumnParameter.IncludeReferencedIds(entityType, columns, grouping);
				}
			}
		}

		/// <summary>
		/// Создает минимальные параметры запроса(Фильтрация, Сортировка, и т.д.) для получения детейлов(зависимостей) на основе параметров полученных для мастера
		/// </summary>
		/// <typeparam name="TDetailEntity">Тип данных детейла</typeparam>
		/// <typeparam name="TDetId">Тип данных первичного ключа детейла</typeparam>
		/// <typeparam name="TOwnerEntity">Тип данных мастера</typeparam>
		/// <typeparam name="TOwnerId">Тип данных первичного ключа мастера</typeparam>
		/// <param name="masterFilterParameters">Параметры запроса для мастера</param>
		/// <param name="detailSelector">Выражение для получения мастера из объекта детейла(Нам для того, чтобы понимать через какой путь реализована зависимость в данном случае)</param>
		public static FilterParameters CreateDetailFilterParametersFromMaster<TDetailEntity, TDetId, TOwnerEntity, TOwnerId>(FilterParameters masterFilterParameters, System.Linq.Expressions.Expression<Func<TDetailEntity, TOwnerEntity>> detailSelector)
		where TDetailEntity : IEntity<TDetId> where TOwnerEntity : IEntity<TOwnerId>
		{
			return new FilterParameters();
		}
	}

	/// <summary>
	/// Свойство, по которому требуется упорядочение.
	/// </summary>
	public class SortParameterInfo
	{
		/// <summary>
		/// Создает экземпляр параметрв для упорядочения по указанному свойству. .
		/// </summary>
		/// <param name="propertyPathInfo">Полный путь к свойству, по которому необходмо упорядочить результат запроса(EntityPath+PropertyPath).</param>
		/// <param name="direction">Направление упорядочивания по свойству.</param>
		/// <param name="order">Порядок упорядочивания по свойству в рамках других свойств.</param>
		public SortParameterInfo(PropertyPathInfo propertyPathInfo, OrderDirection direction, int order)
		{
			this.PropertyPathInfo = propertyPathInfo;
			this.Direction = direction;
			this.Order = order;
		}

		/// <summary>
		/// Путь к свойству в сущности, по которому необходимо отсортировать
		/// </summary>
		public PropertyPathInfo PropertyPathInfo { get; }

		/// <summary>
		/// Направление сортировки
		/// </summary>
		public OrderDirection Direction { get; }

		/// <summary>
		/// Порядок сортировки среди всей группы сортировок
		/// </summary>
		public Int32 Order { get; }
	}

	/// <summary>
	/// Свойства столбца, которые необходимо запросить из БД.
	/// </summary>
	public class ColumnParameterInfo
	{
		/// <summary>
		/// Создает экземпляр параметров колонки для свойства указанного пути.
		/// </summary>
		/// <param name="propertyPathInfo">Полный путь к свойству результата запроса(EntityPath + PropertyPath).</param>
		/// <param name="isMapped">True если если свойство по указанному пути является маппированным.</param>
		public ColumnParameterInfo(PropertyPathInfo propertyPathInfo, bool? isMapped = null)
		{
			this.PropertyPathInfo = propertyPathInfo ?? throw new ArgumentNullException(nameof(propertyPathInfo));
			// When isMapped is not given, it is worked out from the path itself.
			this.IsMapped = isMapped ?? propertyPathInfo.IsPropertyMapped();
		}

		/// <summary>
		/// Создает экземпляр параметров колонки для свойства указанного пути и с заданной функцией агрегирования.
		/// </summary>
		/// <param name="propertyPathInfo">Полный путь к свойству результата запроса(EntityPath + PropertyPath).</param>
		/// <param name="aggregate">Функция агрегирования значений в колонке.</param>
		public ColumnParameterInfo(PropertyPathInfo propertyPathInfo, AggregateFunction aggregate) : this(propertyPathInfo)
		{
			this.Aggregate = aggregate;
		}

		/// <summary>
		/// Создает экземпляр параметров колонки для свойства указанного полного пути(PropertyPath c EntityPath), функции агрегирования и с указанием является ли свойство маппированным.
		/// </summary>
		/// <param name="propertyPathInfo">Полный путь к свойству результата запроса(EntityPath + PropertyPath).</param>
		/// <param name="aggregate">Функция агрегирования значений в колонке.</param>
		/// <param name="isMappedColumn">True если свойство по указанному пути является маппированным, иначе false</param>
		/// <param name="isForCalculation">True если данное свойство необходимо для расчета калькулируемых полей</param>
		/// <param name="alias">Псевдоним колонки</param>
		/// <param name="aggregateFilters">Фильтра применяемые на агрегируемом поле</param>
		/// <param name="isForFilter">True если данное свойство необходимо в фильтрах</param>
		/// <param name="columnExpression">Выражение используемое для создания SQL колонки</param>
		/// <param name="isExpressionArgument">True если данное свойство необходимо для вычисления выражения columnExpression</param>
		/// <param name="isAggregate">True, если группируемое свойство является аггрегируемым</param>
		/// <param name="isFixed">Величина итога является фиксированной</param>
		/// <param name="fixedValue">Фиксированное значение итога</param>
		/// <param name="isHidden">True, если колонка выборки скрыта</param>
		public ColumnParameterInfo(PropertyPathInfo propertyPathInfo, AggregateFunction aggregate, bool isMappedColumn, bool isForCalculation, string alias = null, HashSet<FilterParameter> aggregateFilters = null, bool isForFilter = false, DB.FieldExpression columnExpression = null, bool isExpressionArgument = false, bool isAggregate = false, bool isFixed = false, string fixedValue = null, bool isHidden = false)
		{
			this.PropertyPathInfo = propertyPathInfo;
			this.Aggregate = aggregate;
			this.IsMapped = isMappedColumn;
			this.IsForCalculation = isForCalculation;
			this.IsForFilter = isForFilter;
			this.ReturnAlias = alias;
			this.AggregateFilters = aggregateFilters;
			this.ColumnExpression = columnExpression;
			this.IsExpressionArgument = isExpressionArgument;
			this.IsAggregate = isAggregate;
			this.IsFixed = isFixed;
			this.FixedValue = fixedValue;
			this.IsHidden = isHidden;
		}

		/// <summary>
		/// Значения фиксированного столбца
		/// </summary>
		public bool IsFixed { get; set; }
		/// <summary>
		/// Фиксированное значение итога
		/// </summary>
		public string FixedValue { get; set; }

		/// <summary>
		/// Путь к свойству в объекте результата
		/// </summary>
		public PropertyPathInfo PropertyPathInfo { get; }

		/// <summary>
		/// Функция агрегирования результатов
		/// </summary>
		public AggregateFunction Aggregate { get; }

        /// <summary>
        /// Является ли свойство агрегирующего типа
        /// </summary>
        public bool IsAggregate { get; }

		/// <summary>
		/// Фильтра для агрегируемого поля
		/// </summary>
		public HashSet<FilterParameter> AggregateFilters { get; set; }

		/// <summary>
		/// Сохраняеться ли значение свойства PropertyPathInfo в ДБ
		/// </summary>
		public bool IsMapped { get; }

        /// <summary>
        /// Скрывается ли колонка
        /// </summary>
        public bool IsHidden { get; }

		/// <summary>
		/// Используется ли свойство PropertyPathInfo для расчетов
		/// </summary>
		public bool IsForCalculation { get; }

		/// <summary>
		/// Используется ли свойство PropertyPathInfo для фильтров
		/// </summary>
		public bool IsForFilter { get; }

		/// <summary>
		/// выражение для формирования колонки(уже не функция)
		/// </summary>
		public DB.FieldExpression ColumnExpression { get; }

		/// <summary>
		/// Используется ли свойство PropertyPathInfo для вычисления выражения ColumnExpression
		/// </summary>
		public bool IsExpressionArgument { get; }

		/// <summary>
		/// Псевдоним результирующей колонки для Alias
		/// </summary>
		public string ReturnAlias { get; }
	}

    /// <summary>
    /// Параметры запроса на агрегацию, если пользователь ставит фильтр на агрегацию,
    /// интерфейс отправляет параметры запроса с фильтрами на агрегируемом поле
    /// </summary>
    public class AggregateFilterParameters
    {
      /// <summary>
      /// Создает экземпляр параметров агрегации для колонки
      /// </summary>
      /// <param name="id">Идентификатор агрегируемой колонки</param>
      /// <param name="entityPath">Путь класса сущности. Заканчивается словом "CONTEXT", вместо имени класса.
      /// Обязательное свойство при отправки запроса на закладке(обьекта не существующего в реальности(Только из PropertyPath)).</param>
      /// <param name="filters">Список фильтров. Обязательное свойство при отправки запроса на закладке(обьекта не существующего в реальности(Имя сущности + Файлы из PropertyPath)).</param>
      public AggregateFilterParameters(long id, string entityPath, ISet<AggregateFilterParameter> filters)
      {
        // Filters is stored as given and may be null.
        this.Id = id;
        this.EntityPath = entityPath;
        this.Filters = filters;
      }

        // <summary>
        // уникальный идентификатор агрегируемой колонки.
        // </summary>
        public long Id { get; }

        // <summary>
        // полный путь к агрегируемому свойству(entityPath)
        // </summary>
        public string EntityPath { get; }

        // <summary>
        // Фильтры к агрегируемому свойству (PropertyPath)
        // </summary>
        public ISet<AggregateFilterParameter> Filters { get; }

      /// <inheritdoc />
      public override bool Equals(object obj)
      {
        AggregateFilterParameters other = obj as AggregateFilterParameters;
        // Equality uses only Id and EntityPath; Filters is ignored. Two instances with the same
        // column but different filters count as equal.
        return other != null && this.Id == other.Id && EntityPath == other.EntityPath;
      }

      /// <inheritdoc />
      public override int GetHashCode()
      {
        // The hash covers the same two fields as Equals. unchecked lets the constant product wrap
        // around instead of failing at compile time.
        return ((unchecked(-916825699 * -1521134295) + Id.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EntityPath));
      }
    }

    /// <summary>
    /// Параметры запроса на агрегацию, если пользователь ставит фильтр на агрегацию,
    /// интерфейс отправляет параметры запроса с фильтрами на агрегируемом поле
    /// </summary>
    public class AggregateFilterParameter
    {
      /// <summary>
      /// Создает экземпляр фильтра для агрегируемого свойства.
      /// </summary>
      /// <param name="propertyPath">Относительный путь к агрегируемому полю.</param>
      /// <param name="operator">Оператор сравнения ЛЕВОГО операнда(свойства по пути PropertyPath) с ПРАВЫМ операндом(значением PropertyValue).</param>
      /// <param name="isNot">True если производится отрицание результата сравнения Left {Оператор} Right.</param>
      /// <param name="propertyValue">Правый операнд(значение приведенное к строковому виду).</param>
      /// <param name="isInOrGroup">True если фильтруемое свойство и фильтры на этом же уровне находится в составе ИЛИ группы(иначе объединяются через И).
      /// Не пустые фильтры на одном уровне, объединенные через ИЛИ образуют группу ИЛИ {(ФИЛЬТР1 ИЛИ ...ФИЛЬТР2 ИЛИ...) ЛЮБОЙ ДРУГОЙ ФИЛЬТР}.</param>
      /// <param name="orGroupNumber">Номер группы ИЛИ</param>
      /// <param name="columnAliasForValue">Alias колонки, значение которой является правым операндом</param>
      public AggregateFilterParameter(string propertyPath = null, FilterOperator @operator = FilterOperator.Equal, bool isNot = false,
        string propertyValue = null, bool isInOrGroup = false, int orGroupNumber = 0, string columnAliasForValue = null)
      {
        this.PropertyPath = propertyPath;
        this.Operator = @operator;
        this.IsNot = isNot;
        this.PropertyValue = propertyValue;
        this.IsInOrGroup = isInOrGroup;
        this.OrGroupNumber = orGroupNumber;
        this.ColumnAliasForValue = columnAliasForValue;
      }

        // <summary>
        // относительный путь к агрегируемому свойству
        // </summary>
        public string PropertyPath { get; }

        // <summary>
        // сравнение агрегируемого свойства с PropertyValue
        // </summary>
        public FilterOperator Operator { get; }

        // <summary>
        // отрицание
        // </summary>
        public bool IsNot { get; }

        // <summary>
        // параметр фильтра(значение, с которым происходит сравнение)
        // </summary>
        public string PropertyValue { get; }

        // <summary>
        // Использовать фильтр через ИЛИ (фильтр находиться в одной группе с другими элементами ИЛИ)
        // </summary>
        public bool IsInOrGroup { get; }

        // <summary>
        // номер ИЛИ группы
        // </summary>
        public int OrGroupNumber { get; }

        // <summary>
        // Alias колонки, значение которой является правым операндом
        // </summary>
        public string ColumnAliasForValue { get; }

      /// <inheritdoc />
      public override bool Equals(object obj)
      {
        AggregateFilterParameter other  = obj as AggregateFilterParameter;
        // All seven fields take part. Two filters that differ only in OrGroupNumber or
        // ColumnAliasForValue are different.
        return other != null && this.PropertyPath == other.PropertyPath && this.Operator == other.Operator
          && this.IsNot == other.IsNot && this.PropertyValue == other.PropertyValue
          && this.IsInOrGroup == other.IsInOrGroup && this.OrGroupNumber == other.OrGroupNumber && this.ColumnAliasForValue == other.ColumnAliasForValue;
      }

      /// <inheritdoc />
      public override int GetHashCode()
      {
        // The hash combines the fields in the same order as Equals. EqualityComparer handles the
        // null strings.
        return ((((((unchecked(-378751812 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(PropertyPath)) * -1521134295 + Operator.GetHashCode()) * -1521134295 + IsNot.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PropertyValue)) * -1521134295 + IsInOrGroup.GetHashCode()) * -1521134295 + OrGroupNumber.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ColumnAliasForValue);
      }
    }

	/// <summary>
	/// Информация об Id для указанной сущности
	/// </summary>
	public class PropPathIdInfo
	{
		/// <summary>
		/// Создает экземпляр информации об Id обьекта
		/// </summary>
		/// <param name="entityType">Тип обьекта для которого необходимо полчить информацию об Id</param>
		/// <param name="additionalValue">Дополнительное значение</param>
		public PropPathIdInfo(Type entityType, string additionalValue)
		{
			if (entityType == null)
			{
				throw new ArgumentNullException(nameof(entityType));
			}

			// For a type that is not an IEntity, the constructor stops here. BaseType and
			// IdComponents stay null and IsSimple stays false.
			HasId = entityType.IsImplementInterface(typeof(IEntity));
			if (!HasId)
			{
				return;
			}

			HasId = entityType.IsImplementInterface(typeof(IEntity));
			var idProp = entityType.GetPropertyOrRaise("Id");
			BaseType = idProp.PropertyType;

			// A key type without CompositeIdAttribute counts as simple, and IdComponents then
			// stays null.
			IsSimple = BaseType.GetCustomAttributes(typeof(CompositeIdAttribute), true).Length == 0;

			if (IsSimple)
			{
				return;
			}

			var components = new List<PropertyPathInfo>();

			// One path is built per public property of the key type, in the form p =>
			// p.Id.<property>. Each path carries the same additionalValue.
			foreach (var prop in BaseType.GetProperties())
			{
				var p = System.Linq.Expressions.Expression.Parameter(entityType, "p");

                var propertyPathInfo = new PropertyPathInfo(System.Linq.Expressions.Expression.Lambda(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(p, "Id"), prop.Name), p), additionalValue);
				components.Add(propertyPathInfo);
			}

			IdComponents = components;
		}

		/// <summary>
		/// Указывает является ли обьект Entity или других тип
		/// </summary>
		public bool HasId { get; }

		/// <summary>
		/// Тип первичного ключа обьекта
		/// </summary>
		public Type BaseType { get; }

		/// <summary>
		/// Явлюяется ли первичные ключи сложные или примитивные(простые)
		/// </summary>
		public bool IsSimple { get; }

		/// <summary>
		/// Список пустей к свойствам за исключением примитивных типов в случае сложного первичного ключа
		/// </summary>
		public IReadOnlyList<PropertyPathInfo> IdComponents { get; }
	}
}
