/*
 * Cell data for the static template: one fixed text that does not depend on the row.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class StaticCellData<T> : BaseCellData<T>
        where T : class
    {
        public StaticCellData(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
