/*
 * Read-only view of a portlet group: its name, id and position in a list, with the links it holds.
 */
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tools;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.DashboardModels {
	public class PortletGroupReadOnlyModel : IPortletPositionInList {
		public string Name { get; set; }
		public long GroupId { get; set; }
		public int PositionInList { get; set; }
		public List<PortletLinkReadOnlyModel> Links { get; set; }
	}
}
