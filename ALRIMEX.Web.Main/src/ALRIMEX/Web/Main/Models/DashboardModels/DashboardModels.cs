/*
 * Turns stored portlets into view models for the dashboard page, and saves an imported dashboard
 * as a new record. The AutoMapper profile copies the plain fields first. Its AfterMap step then
 * decodes the parameter values and, by portlet type, sets the URL the portlet loads from. The
 * import helper gets its services from the IoC container, builds a model from the dashboard,
 * clears its ids, renames it if the name is taken and saves it.
 */
using AutoMapper;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	public class PortletModelAutoMapper : Profile
	{
		public PortletModelAutoMapper()
		{
			// The ignored members are left for AfterMap to set, and RefreshTimerValue is mapped as
			// a tick count rather than a TimeSpan.
			CreateMap<Portlet, PortletModel>().ForMember(dest => dest.Url, opt => opt.Ignore()).ForMember(dest => dest.TaskId, opt => opt.Ignore()).ForMember(dest => dest.SendId, opt => opt.Ignore()).ForMember(dest => dest.Links, opt => opt.Ignore()).ForMember(dest => dest.IsMinimised, opt => opt.MapFrom(src => src.IsMimimised))
				  .ForMember(dest => dest.Params, opt => opt.Ignore()).ForMember(dest => dest.Groups, opt => opt.Ignore()).ForMember(dest => dest.RefreshTimerValue, opt => opt.MapFrom(x => x.RefreshTimerValue.Ticks)).AfterMap((src, dest) =>
				  {
					  dest.Params = new List<ParamModel>();
					  foreach (ParameterP param in src.Params)
					  {
						  // Each value is stored as Base64 of UTF-8 text. A null value is decoded
						  // as an empty string instead of throwing.
						  dest.Params.Add(new ParamModel { Name = param.Name, Value = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.Value ?? "")) });
					  }

					  switch (dest.Type)
					  {
						  case PortletType.Grid:
							  {
								  dest.TaskId = src.ReferenceTaskId;
								  var taskPath = new UrlPathInfo(src.ReferenceTaskId, true);
								  // A missing filterId or viewId falls back to the invariant
								  // string for 0, while a missing menuId stays null.
								  var filterId = dest.Params.Find(x => x.Name == "filterId")?.Value ?? MiroLin.Tools.StringExtentions.ToStringInvariant(0L);
								  var viewId = dest.Params.Find(x => x.Name == "viewId")?.Value ?? MiroLin.Tools.StringExtentions.ToStringInvariant(0L);
								  var module = dest.Params.Find(x => x.Name == "module")?.Value;
								  var menuId = dest.Params.Find(x => x.Name == "menuId")?.Value;

								  var routes = new System.Web.Routing.RouteValueDictionary
								  {
									  {"area", taskPath.Area },
									  {"controller", taskPath.Controller },
									  {"action", "LoadWidget" },
									  {"menuId", menuId  },
									  {"filterId", filterId },
									  {"viewId", viewId  },
									  {"portletId", src.Id}
								  };

								  // module is added only when present, and pageSize only when it
								  // parses as an int, so a non-numeric pageSize is dropped.
								  if (module != null) routes.Add("module", module);

								  if (int.TryParse(dest.Params.Find(x => x.Name == "pageSize")?.Value, out int pageSize))
									  routes.Add("pageSize", pageSize);

								  //need to form url
								  var urlHelper = new UrlHelper(HttpContext.Current.Request.RequestContext);
								  // This reads HttpContext.Current, so mapping a Grid portlet
								  // needs a live HTTP request.
								  dest.Url = urlHelper.RouteUrl(routes);
								  dest.SendId = false;
								  break;
							  }
						  case PortletType.ListOfLinks:
							  {
								  foreach (LinkOfListP link in src.Links)
								  {
									  var linkModel = new LinkModel
									  {
										  Name = link.Name,
										  TaskId = link.ReferenceTaskId,
										  Params = new List<ParamModel>()
									  };
									  foreach (ParameterL param in link.Params)
									  {
										  linkModel.Params.Add(new ParamModel { Name = param.Name, Value = param.Value });
									  }
									  dest.Links.Add(linkModel);
								  }
								  dest.Groups = new List<GroupsModel>();
								  foreach (var group in src.Groups)
								  {
									  dest.Groups.Add(new GroupsModel { Name = group.Name, PositionInList = group.PositionInList });
								  }
								  // ListOfLinks is the only branch that sets SendId to true; grid
								  // and unknown types set it false.
								  dest.Url = "/Home/LinksPortletEditor";
								  dest.SendId = true;
								  dest.IsDefaultGrouping = src.IsDefaultGrouping;
								  break;
							  }
						  default:
							  dest.Url = "/Home/NotDefined";
							  dest.SendId = false;
							  break;
					  }
				  });
		}
	}

	public class DashboardJSONHelper : IDashboardJSONHelper
	{
		public Dashboard ImportDashboard(Dashboard dashboard)
		{
			Dashboard importedDash = null;
			IocContainer.UseObjectOfType<IDashboardHelper>(helper =>
			{
				var dashboardModel = helper.CreateDashboardModel(dashboard, false, true);
				// When no model is built, importedDash stays null and the method returns null.
				if (dashboardModel == null) return;
				dashboardModel.Id = 0;
				var repo = IocContainer.Get<IRepository<Dashboard, long>>();
				if (repo.Queryable.FirstOrDefault(v => v.Name == dashboardModel.Name) != null)
				{
					// If the name already holds the copy suffix, only a unique variant is
					// requested. Otherwise the suffix is appended first, so repeated imports don't
					// stack suffixes.
					dashboardModel.Name = dashboardModel.Name.Contains(" - " + SR.Copy) ? repo.GetUniqueStringValue(m => m.Name, dashboardModel.Name) : repo.GetUniqueStringValue(m => m.Name, dashboardModel.Name + " - " + SR.Copy);
				}
				foreach (var obj in dashboardModel.Portlets.Where(p => p != null))
				{
					foreach (var item in obj.Where(p => p.Type != PortletType.NotDefined))
					{
						// Together with the zeroed dashboard Id, the "0" ids make SaveDashboard
						// store new records. NotDefined portlets keep their ids, and null rows are
						// skipped.
						item.Id = "0";
					}
				}
				var userSession = IocContainer.Get<IUserSession>();
				// The imported dashboard goes to the current user's private profile.
				dashboardModel.Profile = userSession.CurrentUser.Entity.PrivateProfile;
				importedDash = dashboardModel.SaveDashboard();
			});
			return importedDash;
		}
	}
}
