using MiroLin.BL.ImportModels;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tools;
namespace MiroLin.BL
{
    /// <summary>
    /// Класс описывает параметры фильтрации для запроса к базе данных.
    /// </summary>
    public class FilterParameter : ParameterBase, IParameterWithFieldExpressionName, ICloneable
    {
        #region конструкторы

        /// <summary>
        /// Параметры фильтра.
        /// </summary>
        public FilterParameter(PropertyPathInfo ppi) : base(ppi)
        {
        }

        /// <summary>
        /// The null check in the base call keeps a null argument from throwing a
        /// NullReferenceException before the explicit check below runs.
        /// </summary>
        public FilterParameter(FilterParameter fp) : base(fp?.PropertyPathInfo)
        {
            if (fp == null)
                throw new ArgumentNullException(nameof(fp));
            // This is a shallow copy: RelativeParameter is the same dictionary instance, so
            // changing the clone's nested filters changes the source too.
            Aggregates = fp.Aggregates;
            ColumnAliasForValue = fp.ColumnAliasForValue;
            FieldExpressionName = fp.FieldExpressionName;
            HasAggregates = fp.HasAggregates;
            IsInOrGroup = fp.IsInOrGroup;
            IsValueAnotherProp = fp.IsValueAnotherProp;
            Operator = fp.Operator;
            OrGroupNumber = fp.OrGroupNumber;
            OrderAlias = fp.OrderAlias;
            PropertyValue = fp.PropertyValue;
            RelativeParameter = fp.RelativeParameter;
            SubConditionPropPath = fp.SubConditionPropPath;
            IsNot = fp.IsNot;
        }
        #endregion

        /// <summary>
        /// Оператор сравнения.
        /// </summary>
        public virtual FilterOperator Operator { get; set; }

        /// <summary>
        /// Является отрицанием (like => not like).
        /// </summary>
        public virtual bool IsNot { get; set; }

        /// <summary>
        /// Значение сравнения для фильтрации.
        /// </summary>
        public virtual string PropertyValue { get; set; }

        /// <summary>
        /// Псевдоним колонки, сравнение с которой производится.
        /// </summary>
        public virtual string ColumnAliasForValue { get; set; }

        /// <summary>
        /// Является ли сравнение непостоянным значением.
        /// </summary>
        public virtual Boolean IsValueAnotherProp { get; set; }

        /// <summary>
        /// Сравнения фильтра - ОР спасок.
        /// </summary>
        public virtual Boolean IsInOrGroup { get; set; }

        /// <summary>
        /// Номер ОР спасок в рамках запроса.
        /// </summary>
        public virtual int OrGroupNumber { get; set; }

        /// <summary>
        /// Дополнительные параметры, необходимые для формирования условия ("и" и "или" для структуры фильтров).
        /// </summary>
        public virtual Dictionary<FiltersJoinOperator, List<FilterParameter>> RelativeParameter { get; set; }

        /// <summary>
        /// Есть ли агрегатные функции в фильтре.
        /// </summary>
        public virtual Boolean HasAggregates { get; set; }

        /// <summary>
        /// Перечень агрегатных функций для фильтра.
        /// </summary>
        public virtual AggregateFunction Aggregates { get; set; }

        /// <summary>
        /// Псевдоним колонки в запросе.
        /// </summary>
        public virtual string FieldExpressionName { get; set; }

        /// <summary>
        /// Путь к полю сравния.
        /// </summary>
        public virtual string SubConditionPropPath { get; set; }

        /// <summary>
        /// Создание группового условия для булева значения.
        /// </summary>
        /// <typeparam name="TEntity">Сущность.</typeparam>
        /// <typeparam name="TProp">Свойство сущности.</typeparam>
        /// <param name="filterExpression">Выражение свойства для фильтрации.</param>
        /// <param name="operator">Оператор сравнеия (из перечня: =, &gt;, &lt;).</param>
        /// <param name="value">Значение для сравнения.</param>
        public static FilterParameter CreateInOrGroup<TEntity, TProp>(Expression<Func<TEntity, TProp>> filterExpression,
            FilterOperator @operator, string value)
        {
            var parameter = Create(filterExpression, @operator, value);
            parameter.IsInOrGroup = true;
            return parameter;
        }

        /// <summary>
        /// Создание условия фильтрации.
        /// </summary>
        /// <typeparam name="TEntity">Сущность.</typeparam>
        /// <typeparam name="TProp">Свойство сущности.</typeparam>
        /// <param name="filterExpression">Выражение свойства для фильтрации.</param>
        /// <param name="operator">Оператор сравнеия (из перечня: =, &gt;, &lt;).</param>
        /// <param name="value">Значение для сравнения.</param>
        public static FilterParameter Create<TEntity, TProp>(
            Expression<Func<TEntity, TProp>> filterExpression,
            FilterOperator @operator, string value)
        {
            // The expression is parsed once, and the same path info feeds both the base
            // constructor and the explicit assignments.
            PropertyPathInfo ppi = new PropertyPathInfo(filterExpression);
            var parameter = new FilterParameter(ppi)
            {
                EnityType = ppi.RootEntityType,
                PropertyPath = ppi.PropertyPathFromRoot,
                Operator = @operator,
                PropertyValue = value,
                PropertyType = ppi.PropertyType
            };
            return parameter;
        }

        /// <summary>
        /// Clone shares the nested RelativeParameter collections with the original, as the copy
        /// constructor does.
        /// </summary>
        public object Clone()
        {
            return new FilterParameter(this);
        }
    }
}
