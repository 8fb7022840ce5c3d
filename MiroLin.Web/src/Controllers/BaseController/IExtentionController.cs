namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>Marks a controller that adds actions to an entity's main controller; the main controller is chosen before it.</summary>
    public interface IExtentionController
    {
    }
}
