using MiroLin.BL.ImportModels;
namespace MiroLin.BL
{
    /// <summary>
    /// Класс описывает параметры сортировки для запроса к базе данных.
    /// </summary>
    public class SortParameter : ParameterBase, IParameterWithFieldExpressionName
    {
        /// <summary>
        /// Параметры пути.
        /// </summary>
        public SortParameter(PropertyPathInfo ppi) : base(ppi)
        {
        }

        /// <summary>
        /// Направление сортировки.
        /// </summary>
        public OrderDirection Direction { get; set; }

        /// <summary>
        /// Псевдоним колонки в запросе.
        /// </summary>
        public string FieldExpressionName { get; set; }
    }
}
