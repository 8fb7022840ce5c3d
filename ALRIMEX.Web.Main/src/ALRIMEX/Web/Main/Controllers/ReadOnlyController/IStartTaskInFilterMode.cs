/*
 * Tells whether a task should start in filter mode.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	public interface IStartTaskInFilterMode
	{
		bool StartInFilterMode();
	}
}
