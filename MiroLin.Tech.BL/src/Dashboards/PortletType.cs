/*
 * Portlet kinds numbered from 1, with NotDefined set to 255.
 */
namespace MiroLin.Tech.BL.Dashboards
{
    public enum PortletType
    {
        Grid = 1,
        ListOfLinks,
        Chart,
        Info,
        Widgets,

        NotDefined = 255,//both possible options,
    }
}
