/*
 * Carries an item's position in a list.
 */
namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	public interface IPortletPositionInList
	{
		int PositionInList { get; set; }
	}
}
