/*
 * Contract that takes a dashboard and returns an imported dashboard.
 */
namespace MiroLin.Tech.BL.Dashboards
{
    public interface IDashboardJSONHelper
    {
        Dashboard ImportDashboard(Dashboard dashboard);
    }
}
