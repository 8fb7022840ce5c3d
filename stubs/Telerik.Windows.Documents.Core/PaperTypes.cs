// Stand-in for Telerik Document Processing: the paper sizes a page setup names.
namespace Telerik.Windows.Documents.Model
{
    public enum PaperTypes
    {
        A4,
        Letter
    }
}
