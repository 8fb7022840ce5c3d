namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    /// <summary>Marks the model a filter controller binds its filter form to.</summary>
    public interface IFilterModel
    {
    }
}
