namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>Marks the helpers controllers take their work from; the modules register every implementation in the container.</summary>
	public interface IControllerHelper
	{
	}
}
