/*
 * Read-only view of one portlet link: its type, target task, menu and module, the filter, layout
 * and card chosen for it with their names, a report address, flags held as strings, and the id of
 * its group.
 */
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.DashboardModels {
	public class PortletLinkReadOnlyModel: IPortletPositionInList {
		public long Id { get; set; }
		public string Name { get; set; }
		public int PositionInList { get; set; }
		public string ReferenceTaskId { get; set; }
		public LinkOfListP.LinkType LinkType { get; set; }
		public string TaskLink { get; set; }
		public string ModuleName { get; set; }
		public string MenuId { get; set; }
		public string FilterId { get; set; }
		public string FilterName { get; set; }
		public string LayoutId { get; set; }
		public string LayoutName { get; set; }
		public string CardId { get; set; }
		public string ActionName { get; set; }
		public string IsModified { get; set; }
		public string IsChecked { get; set; }
		public string ReportUrl { get; set; }
		public long GroupId { get; set; }
	}
}
