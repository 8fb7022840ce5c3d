/*
 * Holds the condition, color scheme and double-click settings that every cell data carries; only
 * derived classes can set them.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCellData : ICellData
    {
        public ScriptInfo ClientCondition { get; protected set; }

        public ICellColorScheme ColorScheme { get; protected set; }

        public CellDblClickConfig DblClick { get; protected set; }
    }
}
