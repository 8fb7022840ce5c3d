using FastEnumUtility;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MiroLin.Tech.BL.Security.Rights;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    /// <summary>
    /// Содержит дополнительную информацию о поле по 
    /// </summary>
    public class FieldInformation
    {
        /// <summary>
        /// Название колонки в таблице. ВВ_по_выходу_мера_вознаграждения_на_конец_периода (??)
        /// </summary>
        public readonly string TempTableColumnName;
        /// <summary>
        /// Функция обертка, которая возвращает код Счетчика, Валюты и т.д.
        /// </summary>
        public readonly Func<string> DbCollName;
        /// <summary>
        /// Тип данных колонки для SQL
        /// </summary>
        public readonly string SqlColumnType;

        /// <summary>
        /// Leaves all fields null. Callers of FillQuery must not pass such an instance to a func
        /// that reads them.
        /// </summary>
        public FieldInformation()
        {

        }

        public FieldInformation(string tempTableColumnName, Func<string> dbCollName, string sqlColumnType)
        {
            this.TempTableColumnName = tempTableColumnName;
            this.DbCollName = dbCollName;
            this.SqlColumnType = sqlColumnType;
        }
    }

    /// <summary>
    /// Общие методы для расчетов по Ал-ри
    /// </summary>
    public abstract class DiTrnFieldManagmentBase<TFilter, TDto, TVal, TRights>
        where TFilter : DiOutstandingFilterBase<TRights, TFilter>
        where TRights : BasePortletRights<TFilter>
    {
        #region props

        /// <summary>
        /// Найдет информацию о поле, которое используется в аггрегации.
        /// </summary>
        protected Dictionary<DiOutstandingDimension, FieldInformation> _trnFieldByDimension { get; set; }

        /// <summary>
        /// Выводит поля, которые точно отображены в группах (напригмер Валюта).
        /// </summary>
        protected Dictionary<Expression<Func<TDto, object>>, Expression<Func<TVal, object>>> _requiredRowsParser { get; set; }

        #endregion

        #region fields

        /// <summary>
        /// Экземпляр данных в классе <see cref="FieldInformation" />, где лежат функции, которые возращают код Счетчика, Валюты и т.д.,
        /// а также имена полей для КЭШа и SQL Типы.
        /// </summary>
        protected System.Collections.Generic.IEnumerable<FieldInformation> _values { get { return _trnFieldByDimension.Values; } }

        #endregion
        /// <summary>
        /// Удаляет поля, которые не указаны в форме выбора в качестве итога
        /// </summary>
        protected void FilterTrnFieldsByRequiredFields(IEnumerable<Expression<Func<TDto, object>>> requiredFields)
        {
            // Compares by member name only, so expressions on different types that share a
            // property name count as equal.
            var requiredFieldsAsStringArray = requiredFields.Select(StaticReflection.GetMemberName);
            // Keys are copied with AsList before removal, because changing the dictionary while
            // enumerating it would throw.
            _requiredRowsParser.Keys
                                .Where(x => !requiredFieldsAsStringArray.Contains(StaticReflection.GetMemberName(x)))
                                .AsList()
                                .ForEach(x => _requiredRowsParser.Remove(x));
        }

        /// <summary>
        /// Удалить поля по общему фильтру.
        /// </summary>
        protected void FilterTrnFieldsByOutstandingFilter(TFilter filter,IReadOnlyList<DiOutstandingDimension> dimencionToExcept=null)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));

            var keysToRemove = _trnFieldByDimension.Keys.Except(filter.Dimension);
            if (dimencionToExcept != null)
                keysToRemove = keysToRemove.Except(dimencionToExcept);

            var keysToRemoveRes = keysToRemove.ToArray();
            RemoveKeys(this._trnFieldByDimension, keysToRemoveRes);
        }

        /// <summary>
        /// Helper for <see cref="FilterTrnFieldsByOutstandingFilter" />
        /// </summary>
        protected static void RemoveKeys<T>(Dictionary<T, FieldInformation> dictionary, IEnumerable<T> keysToRemove)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (keysToRemove == null) throw new ArgumentNullException(nameof(keysToRemove));

            foreach (var key in keysToRemove)
                dictionary.Remove(key);
        }

        /// <summary>
        /// Returns SQL NULL in place of the subquery when the property is not among the required
        /// fields, so the column count in the SELECT stays fixed.
        /// </summary>
        public string GetParameterForSelect(string subQuery, Expression<Func<TVal, object>> propertySelector)
        {
            string propertyName = StaticReflection.GetMemberName(propertySelector);
            if (!_requiredRowsParser.Values.Select(StaticReflection.GetMemberName).Contains(propertyName))
            {
                return " NULL ";
            }

            return subQuery;
        }

        /// <summary>
        /// Returns a prefix to put before a column alias. An unused dimension becomes "NULL AS
        /// alias", and a used one returns an empty string so the real column stays.
        /// </summary>
        public string GetParameterForSelect(DiOutstandingDimension dimension)
        {
            if (!_trnFieldByDimension.ContainsKey(dimension))
            {
                return "NULL AS ";
            }

            return "";
        }

        /// <summary>
        /// Joins one SQL fragment per remaining dimension. The order follows the dictionary's
        /// enumeration order.
        /// </summary>
        public string FillQuery(Func<FieldInformation, string> func, string delimeter)
        {
            return string.Join(delimeter, _values.Select(func) ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// Помогает получить только те добавления, которые образуют Субголовку с именем BID (из <see cref="SR" />).
        /// </summary>
        /// <returns>_trnFieldByDimension LIKE Company,Counterparty,Intermediary </returns>
        public IReadOnlyCollection<KeyValuePair<DiOutstandingDimension, FieldInformation>> GetPartyBaseDimensions()
        {
            // The dimension whose underlying value is 0 is included alongside CounterParty and
            // Intermediary.
            return _trnFieldByDimension
                  .Where(x => Convert.ToInt32(x.Key) == 0 || x.Key == DiOutstandingDimension.CounterParty || x.Key == DiOutstandingDimension.Intermediary).ToArray();
        }
    }
}
