using MiroLin.BL.ImportModels;
namespace MiroLin.BL
{
    /// <summary>
    /// Класс описывает параметры группировки для запроса к базе данных.
    /// </summary>
    public class GroupParameter : ParameterBase, IParameterWithFieldExpressionName
    {
        /// <summary>
        /// Параметры группировки.
        /// </summary>
        public GroupParameter(PropertyPathInfo ppi) : base(ppi)
        {
        }

        /// <summary>
        /// Псевдоним группирующей колонки в запросе.
        /// </summary>
        public string FieldExpressionName { get; set; }
    }
}
