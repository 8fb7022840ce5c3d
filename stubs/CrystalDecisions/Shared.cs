// Stand-in for CrystalDecisions.Shared: parameter and export types the report classes and their callers name.
namespace CrystalDecisions.Shared
{
    public interface IParameterField { string Name { get; } }

    public enum ExportFormatType
    {
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        Text = 9,
        CharacterSeparatedValues = 10,
    }

    public class ExportOptions { }

    public class RequestContext { }
}
