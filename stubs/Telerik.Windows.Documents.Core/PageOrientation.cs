// Stand-in for Telerik Document Processing: the page orientation of a document.
namespace Telerik.Windows.Documents.Model
{
    public enum PageOrientation
    {
        Portrait,
        Landscape
    }
}
