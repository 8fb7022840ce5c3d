using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL.DB;
using MiroLin.BL.UDF;
using MiroLin.Tools;
namespace MiroLin.BL
{
    /// <summary>
    /// Структура содержит информацию о колонке, которая будет возвращена из базы данных.
    /// </summary>
    [DebuggerDisplay("{PropertyPathInfo}")]
    public class ColumnParameter : ParameterBase, ICalculatedColumn
    {
        /// <summary>
        /// Маппится ли в базе данных данная колонка.
        /// </summary>
        public Boolean IsMapped { get; set; } = true;

        /// <summary>
        /// Агрегатные функции колонки (используются только в расширениях).
        /// </summary>
        public HashSet<FilterParameter> AggregateFilters { get; set; } = new HashSet<FilterParameter>();

        /// <summary>
        /// Параметры пути свойства.
        /// </summary>
        /// <param name="ppi">Параметры пути.</param>
        public ColumnParameter(PropertyPathInfo ppi) : base(ppi)
        {
        }

        /// <summary>
        /// Псевдоним возращаемой колонки.
        /// </summary>
        public string ReturnAlias { get; set; }

        /// <summary>
        /// Колонка нужна только для расчетов.
        /// </summary>
        public Boolean IsForCalculation { get; set; }

        /// <summary>
        /// Колонка не следует выводить на печать при экспорте (свойство добавлено для отчетов). 
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Выражение для постобработки возвращаемой колонки (свойств, по которым была вычислена расчетная колонка).
        /// </summary>
        public Func<Object[], object, object> CalculationExpression { get; set; }

        /// <summary>
        /// Набор выражений свойств, по которым была вычислена расчетная колонка.
        /// </summary>
        public IList<LambdaExpression> PropertyExpressionsForCalculation { get; set; }
        
        /// <summary>
        /// Колонка нужна для фильтрации.
        /// </summary>
        public Boolean IsForFilter { get; set; }

        /// <summary>
        /// Выражение колонки.
        /// </summary>
        public FieldExpression ColumnExpression { get; set; }

        /// <summary>
        /// Тип значения колонки.
        /// </summary>
        public override Type PropertyType
        {
            // When the column expression applies a function, its return type takes priority over
            // the stored property type; otherwise the set value is used.
            get => (ColumnExpression?.IsColumnWithFuction() ?? false ? ColumnExpression.ReturnType : null) ?? _propertyType;
            set => _propertyType = value;
        }

        private Type _propertyType;

        /// <summary>
        /// Данная колонка - только выражение, для использования в вычислениях.
        /// Проверки, если колонка является фиксированной и для фильтрации, будут обрабатываться только при явном определении IsExpressionArgument.
        /// Предполагается использование в случае вычисляемых полей пользователем без написания кода с указанием счета в колонке.
        /// </summary>
        public Boolean IsExpressionArgument { get; set; }

        /// <summary>
        /// Колонка используется в агрегатной функции.
        /// </summary>
        public bool IsAggregate { get; set; }

        /// <summary>
        /// Агрегатная функция.
        /// </summary>
        public AggregateFunction Aggregate { get; set; }


        /// <summary>
        /// Данная колонка фиксированная (например: 1986-10-04 IsFixed = true; FixedValue = '1986-10-04').
        /// </summary>
        public bool IsFixed { get; set; }

        /// <summary>
        /// Значение фиксированной колонки.
        /// </summary>
        public string FixedValue { get; set; }

        #region Methods

        /// <summary>
        /// Дополняет коллекцию параметров для доступа к ней из запросов.
        /// </summary>
        /// <param name="entityType">Тип главной сущности.</param>
        /// <param name="columns">Список колонок.</param>
        /// <param name="column">Колонка.</param>
        public static void BuildParemetersSetForQuery(Type entityType, ISet<ColumnParameter> columns, ColumnParameterInfo column)
        {
            if (entityType == null) throw new ArgumentNullException("entityType");
            if (columns == null) throw new ArgumentNullException("columns");
            if (column == null) throw new ArgumentNullException("column");
            
            // The root entity's own Id column is skipped as redundant unless it is a fixed value.
            if (column.PropertyPathInfo == entityType.GetFullPropertyPath(true) + "#Id" && !column.IsFixed) return; //Не добавляем лишний столбец с id
            var colParam = new ColumnParameter(column.PropertyPathInfo)
            {
                ReturnAlias = column.ReturnAlias ?? column.PropertyPathInfo.ReturnAlias,
                Aggregate = column.Aggregate,
                IsAggregate = column.IsAggregate,
                AggregateFilters = column.AggregateFilters,
                CalculationExpression = column.PropertyPathInfo.CalculationExpression,
                PropertyExpressionsForCalculation = column.PropertyPathInfo.PropertyExpressionsForCalculation,
                IsMapped = column.IsMapped,
                IsForCalculation = column.IsForCalculation,
                IsForFilter = column.IsForFilter,
                ColumnExpression = column.ColumnExpression,
                IsExpressionArgument = column.IsExpressionArgument,
                FixedValue = column.FixedValue,
                IsFixed = column.IsFixed,
                IsHidden = column.IsHidden
            };

            //NH связывает и поля (он только для этого и предполагался),
            //которые связанны 1 и 2 уровня (NH на динамических полях способен только на 1 уровне)

            if (!columns.Any(c => String.CompareOrdinal(c.PropertyPath, colParam.PropertyPath) == 0
                                && c.EnityType == colParam.EnityType
                                && String.CompareOrdinal(c.AdditionalValue, colParam.AdditionalValue) == 0
                                && String.CompareOrdinal(c.ReturnAlias, colParam.ReturnAlias) == 0
                                && c.ColumnExpression == colParam.ColumnExpression
                                && c.IsExpressionArgument == colParam.IsExpressionArgument)
                || colParam.IsFixed)//oracle ругается на дублирующиеся колонки,
            // поэтому нужно убедится, что такой колонки еще нет в запросе
            {
                columns.Add(colParam);
            }
        }

        /// <summary>
        /// Добавляет в коллекцию колонок столбцы с Id для возвращаемых ссылочных колонок.
        /// </summary>
        /// <param name="entityType">Тип главной сущности.</param>
        /// <param name="columns">Коллекция колонок.</param>
        /// <param name="column">Обрабатываемая колонка.</param>
        public static void IncludeReferencedIds(Type entityType, ISet<ColumnParameter> columns, ColumnParameterInfo column)
        {
            if (entityType == null) throw new ArgumentNullException("entityType");
            if (columns == null) throw new ArgumentNullException("columns");
            if (column == null) throw new ArgumentNullException("column");

            PropertyPathInfo propertyPathInfo = column.PropertyPathInfo;
            // это не ссылка или простая ссылка    ||    это статический или функциональный столбец
            if (propertyPathInfo.PropertyRealEntityPathFromRoot.Length == 0 
                && propertyPathInfo.RootEntityType == entityType || (propertyPathInfo.StructureId != null || column.ColumnExpression?.IsColumnWithFuction() == false)) return;

           
            // Id columns are added so reference values can be resolved later; static columns,
            // columns with a structure id, and columns whose expression has no function return
            // early above.
            PropPathIdInfo idInfo = propertyPathInfo.EntityIdInfo;
            // У сущности нет Id
            // Ссылка на одно поле - не сложный ключ
            if (!idInfo.HasId || idInfo.IsSimple)
            {
                //Если не указано Id, то добавляем полный путь до ссылки
                string usedPpi = String.IsNullOrEmpty(propertyPathInfo.PropertyRealEntityPathFromRoot)
                    ? "Id"
                    : propertyPathInfo.PropertyRealEntityPathFromRoot + ".Id";
                AddIdCol(propertyPathInfo, usedPpi);
            }
            // не UDF и не UDFKey
            //Пример пути "ClientAdvanced.Client.Country.Id": PropertyRealEntityPathFromRoot = "ClientAdvanced.Client.Country", EntityIdInfo = "Id", propertyPathInfo = "ClientAdvanced.Client.Country.Id".
            //При этом у сущности Country есть сложный ключ, в котором также есть больше одного Id.
            else if (!propertyPathInfo.RootEntityType.IsImplementInterface(typeof(IEntityUDFBase))) //UDFKey
            {
                // для сложного ключа добавляем все его поля как невидимые колонки
                foreach (PropertyPathInfo compoundIdPellet in idInfo.IdComponents)
                    AddIdCol(compoundIdPellet, compoundIdPellet.PropertyPathFromRoot + ".Id");
            }
            else
            {
                //Для UDF сущностей (для сложного ключа UDFKey) такое не делается, так как их поля (пути) имеют вид
                //Entity.UDF#XXX.UDFKeySingle#Id
                //Entity.UDF#YYY.UDFKeySingle#Id
                //в результате получали запрос по два раза заполняющий UDF, по разным полям фильтраци
            }

            #region Local Function
            /// <summary>
            /// Добавляет в коллекцию Id для ссылочных полей.
            /// </summary>
            /// <param name="pp">Информация о пути свойства.</param>
            /// <param name="usedPp">Путь свойства, включая Id для ключа.</param>
            void AddIdCol(PropertyPathInfo pp, string usedPp)
            {
                // Получим все ключи объекта
                if (pp is null) throw new ArgumentNullException("pp");
                // Aggregation is cleared because an aggregate over ids would merge or mangle them.
                var colParamId =
                    new ColumnParameter(new PropertyPathInfo(pp.RootEntityType, usedPp, pp.AdditionalValue))
                        { // Функции не прменимы относительно Id. Напрмер, если был CONCAT, то нам выдаст все Id, т.е. что не нужно
                            Aggregate = AggregateFunction.None,
                            IsMapped = column.IsMapped,
                            IsForCalculation = column.IsForCalculation,
                            IsForFilter = column.IsForFilter,
                            ColumnExpression = column.ColumnExpression,
                            IsExpressionArgument = column.IsExpressionArgument
                        };

                    if (column.ColumnExpression?.IsColumnWithFuction() ?? false)
                    {
                        //Добавляем ID без выражения (функции), так как id используется как служебный столбец и он не
                        //отображается в результате.
                        colParamId.ColumnExpression = null;
                    }
                    
                // Equality is checked by value, because separate PropertyPathInfo instances for
                // the same path would otherwise produce duplicate Id columns.
                if (!columns.Any(colId => colId.EnityType == colParamId.EnityType
                                          && colId.PropertyPath == colParamId.PropertyPath
                                          && colId.AdditionalValue == colParamId.AdditionalValue
                                          && colId.ColumnExpression == colParamId.ColumnExpression
                                          && colId.IsExpressionArgument == colParamId.IsExpressionArgument))
                    // indexOf нужен, так как: если в реквесте в одной группе встречаются, к примеру,
                    // и Product.Id и Product.Country.Id и Product.Country.Name, то
                    // pp Product.Id != pp Product.Country.Id так как в каждом сидят разные обьекты pp соотв.
                    // отсюда мы бы получили Bag из Product.Country.Name, Product.Country.Id, Product.Id и Product.Id
                    // (последний - дубль, что плохо сам по себе)
                    // по этому тут мы проверяем оба объекта PropertyPathInfo на равнозначность
                {
                    columns.Add(colParamId);
                }
            }
            #endregion
        }
        /// <summary>
        /// Вернуть псевдоним колонки. 
        /// </summary>
        /// <remarks>
        /// Псевдоним возвращается по шаблону, если не задано свойство ReturnAlias или Name.
        /// </remarks> 
        public String GetColumnFieldName()
        {
            // An explicit ReturnAlias wins; otherwise an alias is generated from the path, the
            // aggregate, the fixed flag and the expression.
            return ReturnAlias ?? EntityExtenderHelperEx.GenerateColumnAliasBase(
                PropertyPathInfo.GetPropertyPath_AsFieldName(EnityType, PropertyPath, AdditionalValue), Aggregate,
                IsFixed, ColumnExpression);
        }
        #endregion
    }
}
