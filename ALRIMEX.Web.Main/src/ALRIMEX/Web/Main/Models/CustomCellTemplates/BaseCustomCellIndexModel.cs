using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Табличная модель с ячейками в кастомном формате по шаблону
    /// </summary>
    /// <typeparam name="TModel">Тип модели записи</typeparam>
    /// <typeparam name="TDto">Тип дто из которой фронт строит модель</typeparam>
    public abstract class BaseCustomCellIndexModel<TModel, TDto> where TModel : class
    {
        /// <summary>
        /// Filled lazily on first access to DependencyMap and never rebuilt.
        /// </summary>
        private Dictionary<string, Expression<Func<TDto, object>>[]> _dependencyMap;

        private readonly ICustomCellTemplate _chartBuilder;

        private readonly ICustomCellTemplate _multiChartBuilder;

        private readonly ICustomCellTemplate _infoBuilder;

        private readonly ICustomCellTemplate _staticBuilder;

        private readonly ICustomCellTemplate _multiInfoBuilder;

        private readonly ICustomCellTemplate _actionBuilder;

        /// <summary> Колонки таблицы </summary>
        protected List<CustomCell<TModel, TDto>> _columns { get; } = new List<CustomCell<TModel, TDto>>();

        /// <summary> Конструктор </summary>
        protected BaseCustomCellIndexModel()
        {
            // Template codes are resolved once per model instance; the builders are then shared by
            // every column built from it.
            CustomCellTemplatesFactory<TModel> factory = new CustomCellTemplatesFactory<TModel>();

            _chartBuilder = factory.Instance("singleChart");
            _multiChartBuilder = factory.Instance("multipleChart");
            _infoBuilder = factory.Instance("info");
            _staticBuilder = factory.Instance("static");
            _multiInfoBuilder = factory.Instance("multipleInfo");
            _actionBuilder = factory.Instance("cellAction");
            SerieBuilder = factory.Instance("serie");
            FieldBuilder = factory.Instance("field");
        }

        /// <summary>
        /// Карта зависимостей полей колонок от полей таски
        /// </summary>
        protected abstract Dictionary<Expression<Func<TModel, object>>, Expression<Func<TDto, object>>[]> InitDependencyMap();

        /// <summary>
        /// Колонки таблицы (только для чтения)
        /// </summary>
        public IReadOnlyCollection<CustomCell<TModel, TDto>> Columns => _columns;

        /// <summary>
        /// Карта зависимостей колонок таблицы. Ключ  - имя поля, значение - ожидаемый набор свойств таски
        /// </summary>
        public Dictionary<string, Expression<Func<TDto, object>>[]> DependencyMap =>
            _dependencyMap ?? (_dependencyMap = InitDependencyMap().ToDictionary(t => StaticReflection.GetMemberName(t.Key),
                                                                                 t => t.Value));

        /// <summary> Шаблон построения столбца с сериями </summary>
        protected ICustomCellTemplate SerieBuilder { get; }

        /// <summary> Шаблон построения столбца с полем треелиста </summary>
        protected ICustomCellTemplate FieldBuilder { get; }

        /// <summary>
        /// Добавление колонки в коллекцию
        /// </summary>
        public virtual void AddColumn(string code,
                                      Func<string> header,
                                      SimpleGridColumn<TModel, TDto> confColumn,
                                      IEnumerable<Expression<Func<TDto, object>>> additionalDeps = null)
        {
            if (confColumn == null)
            {
                throw new ArgumentNullException(nameof(confColumn));
            }

            // Stays empty when neither source gives dependencies, so a column never gets a null
            // dependency list.
            IEnumerable<Expression<Func<TDto, object>>> deps = Enumerable.Empty<Expression<Func<TDto, object>>>();

            //Сбор колонки зависимостей, сначала определяет или обе или одна
            if(confColumn.Dependencies != null && additionalDeps != null)
            {
                // Union removes duplicate expressions by reference only; separately written
                // lambdas for the same property both stay.
                deps = confColumn.Dependencies.Union(additionalDeps);
            }
            else
            {
                if(confColumn.Dependencies != null)
                {
                    deps = confColumn.Dependencies;
                }

                if(additionalDeps != null)
                {
                    deps = additionalDeps;
                }
            }
            
            _columns.Add(new CustomCell<TModel, TDto>
            {
                Code = code,
                LocalizedName = header,
                Type = confColumn.Builder.GetLocalizedType(),
                Dependencies = deps,
                Data = confColumn.CellData,
                Builder = confColumn.Builder
            });
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона single chart
        /// </summary>
        /// <param name="total">Общее число</param>
        /// <param name="field">Значение исследуемого критерия</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> SingleChartColumn(Expression<Func<TModel, long>> total, Expression<Func<TModel, long>> field) 
        {
            if (total == null)
            {
                throw new ArgumentNullException(nameof(total));
            }

            if (field == null)
            {
                throw new ArgumentNullException(nameof(field));
            }
            
            // Both members must be keys in DependencyMap, otherwise KeyNotFoundException. The cast
            // to object lets the long-typed expressions be looked up by name.
            IEnumerable<Expression<Func<TDto, object>>> deps = DependencyMap[StaticReflection.GetMemberName(CastToUntyped(total))].Union(DependencyMap[StaticReflection.GetMemberName(CastToUntyped(field))]);
            
            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _chartBuilder,
                CellData = new SingleChartCellData<TModel>(total, field),
                Dependencies = deps
            };
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона multiple chart
        /// </summary>
        /// <param name="charts">Информация о графиках в колонке</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> MultiChartColumn(IReadOnlyCollection<ExpressionChartData<TModel>> charts)
        {
            if (charts == null)
            {
                throw new ArgumentNullException(nameof(charts));
            }

            List<Expression<Func<TDto, object>>> deps = new List<Expression<Func<TDto, object>>>();

            foreach (ExpressionChartData<TModel> chart in charts)
            {
                // Each chart adds the dependencies of its total and its field; duplicates across
                // charts are removed by Distinct below.
                IEnumerable<Expression<Func<TDto, object>>> tmpDeps = DependencyMap[StaticReflection.GetMemberName(CastToUntyped(chart.Total))].Union(DependencyMap[StaticReflection.GetMemberName(CastToUntyped(chart.Field))]);
                
                deps.AddRange(tmpDeps);
            }

            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _multiChartBuilder,
                CellData = new MultiChartCellData<TModel>(charts),
                Dependencies = deps.Distinct()
            };
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона cellAction со ссылкой
        /// </summary>
        /// <param name="fieldForText">Поле из модели, значение которого будет выведено в ячейке</param>
        /// <param name="href">Ссылка</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> LinkColumn(Expression<Func<TModel, object>> fieldForText, Func<string> href)
        {
            string field = StaticReflection.GetMemberName(fieldForText);

            // Throws KeyNotFoundException if the text field has no entry in the dependency map.
            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _actionBuilder,
                CellData = ButtonCellData<TModel>.Link(fieldForText, href),
                Dependencies = DependencyMap[field]
            };
        }

        public SimpleGridColumn<TModel, TDto> ButtonColumn(string btnText, ScriptInfo btnAction)
        {
            // No Dependencies are set, so the column depends on no DTO fields.
            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _actionBuilder,
                CellData = ButtonCellData<TModel>.Button(btnText, btnAction),
            };
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона info
        /// </summary>
        /// <param name="field">Поле из модели, значение которого будет выведено в ячейке</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public InfoCellChain<TModel, TDto> InfoColumn(Expression<Func<TModel, object>> field)
        {
            string name = StaticReflection.GetMemberName(field);

            // Returns a chain so colour and click settings can be added before Done turns it into
            // a column config.
            return new InfoCellChain<TModel, TDto>
            {
                Builder = _infoBuilder,
                CellData = new InfoCellData<TModel>(field),
                Dependencies = DependencyMap[name]
            };
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона multipleInfo
        /// </summary>
        /// <param name="fields">Поля из модели, значения которого будут выведены в ячейке</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> MultiInfoColumn(params Expression<Func<TModel, object>>[] fields)
        {
            // Evaluated lazily: a field missing from the map throws only when the dependencies are
            // enumerated. Duplicates are kept.
            IEnumerable<Expression<Func<TDto, object>>> deps = fields.SelectMany(t => DependencyMap[StaticReflection.GetMemberName(t)]);

            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _multiInfoBuilder,
                CellData = new MultiInfoCellData<TModel>(fields),
                Dependencies = deps
            };
        }

        /// <summary>
        /// Построение колонки кастом-колонок для шаблона static
        /// </summary>
        /// <param name="value">Статическое значение для колонки</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> StaticColumn(string value)
        {
            // A fixed value needs no DTO fields, so Dependencies is left null.
            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = _staticBuilder,
                CellData = new StaticCellData<TModel>(value)
            };
        }

        /// <summary>
        /// Wraps the body in a Convert to object so typed member expressions fit the untyped map
        /// and member-name helper.
        /// </summary>
        private static Expression<Func<Tt, object>> CastToUntyped<Tt, TFromType>(Expression<Func<Tt, TFromType>> oriExpression)
        {
            return Expression.Lambda<Func<Tt, object>>(Expression.Convert(oriExpression.Body, typeof(object)), oriExpression.Parameters);
        }
    }


    /// <summary> Конфигурация колонки ячеек </summary>

    public class SimpleGridColumn<TModel, TUu> where TModel : class
    {
        /// <summary> Фабрика создания браузеров-ячеек </summary>
        /// <value> фабрика браузер ячеек </value>
        public ICustomCellTemplate Builder { get; set; }

        /// <summary> Данные для построения браузера </summary>
        /// <value> Данные  </value>
        public BaseCellData<TModel> CellData { get; set; }

        /// <summary> Список зависимостей </summary>
        /// <value> зависимости </value>
        public IEnumerable<Expression<Func<TUu, object>>> Dependencies { get; set; }

        /// <summary> Задаёт данные и тип отображения для ячеек для клиента, когда не выполняется условие </summary>
        /// <param name="clientCondition"> Проверка для выполнения </param>
        /// <param name="failConfig"> Конфигурация ячейки, если проврка не выполняется </param>
        public SimpleGridColumn<TModel, TUu> SetCondition(ScriptInfo clientCondition, SimpleGridColumn<TModel, TUu> failConfig)
        {
            if (failConfig == null)
            {
                throw new ArgumentNullException(nameof(failConfig));
            }

            // The fallback is attached to the deepest level, so repeated calls build a chain: each
            // new failConfig applies when the previous one's condition also fails.
            GetCurrentLvlData().SetCondition(clientCondition,
                                             failConfig.Builder,
                                             failConfig.CellData);

            return this;
        }

        /// <summary>
        /// Задаёт связь на закрытие попапа с текущей страницей и на загрузку контента целевого попапа
        /// </summary>
        /// <remarks> Важно в сеттере замыкания </remarks>
        /// <param name="url"> ссылка для загрузки уровня попапа </param>
        /// <param name="usePost">Использовать ли POST-запросы для получения контента</param>
        public SimpleGridColumn<TModel, TUu> SetDblClickLink(string url, bool usePost = false)
        {
            GetCurrentLvlData().SetDblClickLink(url, usePost);

            return this;
        }

        /// <summary>
        /// Walks the ConditionFailData chain to its last link, for example CellData, then the first
        /// fallback, then the second, returning the second.
        /// </summary>
        protected BaseCellData<TModel> GetCurrentLvlData()
        {
            BaseCellData<TModel> currentData = CellData;

            while (currentData.ConditionFailData != null)
            {
                currentData = currentData.ConditionFailData;
            }

            return currentData;
        }
    }
    

    /// <summary>
    /// Построение конфигурации колонки для типа Info
    /// </summary>
    /// <typeparam name="TInnerTModel"> Тип модели записи </typeparam>
    /// <typeparam name="TInnerTDto"> Тип дто из которой фронт строит модель </typeparam>
    public class InfoCellChain<TInnerTModel, TInnerTDto> where TInnerTModel : class
    {
        /// <summary>
        /// Фабрика браузер ячеек
        /// </summary>
        public ICustomCellTemplate Builder { get; set; }

        /// <summary>
        /// Данные для построения браузера
        /// </summary>
        public BaseCellData<TInnerTModel> CellData { get; set; }

        /// <summary>
        /// Список зависимостей
        /// </summary>
        public IEnumerable<Expression<Func<TInnerTDto, object>>> Dependencies { get; set; }

        /// <summary>
        /// Закрытие цепочки вызова
        /// </summary>
        /// <returns>Конфигурация колонки таблицы</returns>
        public SimpleGridColumn<TInnerTModel, TInnerTDto> Done()
        {
            // Copies references only; the new column shares CellData with this chain.
            return new SimpleGridColumn<TInnerTModel, TInnerTDto>
            {
                Builder = Builder,
                CellData = CellData,
                Dependencies = Dependencies
            };
        }

        /// <summary>
        /// Задаёт схему раскраски. Все классы применятся к тексту целиком.
        /// </summary>
        /// <param name="textColor">Класс покраски</param>
        public InfoCellChain<TInnerTModel, TInnerTDto> SetColorScheme(string textColor)
        {
            CellData.SetColorScheme(new InfoColorScheme(textColor));

            return this;
        }

        /// <summary>
        /// Задаёт схему раскраски применяя разные классы к разным значениям
        /// </summary>
        /// <param name="value2ClassMapping">Мапа классов и значений.</param>
        public InfoCellChain<TInnerTModel, TInnerTDto> SetColorScheme(Dictionary<string, string> value2ClassMapping)
        {
            CellData.SetColorScheme(new InfoColorScheme(value2ClassMapping));

            return this;
        }


        /// <summary>
        /// Задаёт связь на закрытие попапа с текущей страницей и на загрузку контента целевого попапа
        /// </summary>
        /// <remarks> Важно в сеттере замыкания </remarks>
        /// <param name="url"> ссылка для загрузки уровня попапа </param>
        /// <param name="usePost">Использовать ли POST-запросы для получения контента</param>
        public InfoCellChain<TInnerTModel, TInnerTDto> SetDblClickLink(string url, bool usePost = false)
        {
            CellData.SetDblClickLink(url, usePost);

            return this;
        }
    }
}
