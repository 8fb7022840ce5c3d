/*
 * Tells whether an action, given by controller type name and action name, is allowed.
 */
namespace MiroLin.Web.FunctionalRights
{
	public interface IFunctionalRightProcessorHelper
	{
		bool IsActionAllowded( string controllerTypeName, string actionName );
	}
}
