namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>What a custom cell template reads of its cell settings.</summary>
    public interface ICellData
    {
        ScriptInfo ClientCondition { get; }

        ICellColorScheme ColorScheme { get; }

        CellDblClickConfig DblClick { get; }
    }
}
