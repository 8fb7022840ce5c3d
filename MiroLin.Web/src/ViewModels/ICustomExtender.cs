namespace MiroLin.Web.ViewModels
{
    /// <summary>An extender view model registered for TTypeToExtend; it replaces the default view model of its extender type.</summary>
    public interface ICustomExtender<TTypeToExtend>
    {
    }
}
