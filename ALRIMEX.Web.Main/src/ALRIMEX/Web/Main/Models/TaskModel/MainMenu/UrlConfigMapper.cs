/*
 * Copies a UrlConfig with AutoMapper, handing the copy a new RouteValueDictionary of the source
 * routes through AddRoutes instead of the same Routes object.
 */
using System.Web.Routing;
using AutoMapper;
using AutoMapper.Configuration;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	public class UrlConfigMapper : Profile {
		public UrlConfigMapper() {
			CreateMap<UrlConfig, UrlConfig>()
				.ForMember(t => t.Routes, (o => { o.Ignore(); }))
				.AfterMap((old, cur) => { cur.AddRoutes(new RouteValueDictionary(old.Routes)); });
		}
	}
}
