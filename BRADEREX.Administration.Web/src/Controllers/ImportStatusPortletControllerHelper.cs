/*
 * Provides a filter controller helper for the import-status portlet, binding IncomingFile records
 * with long keys to the portlet's filter and filter model types. All behaviour comes from the base
 * class, which is given a lazily resolved session helper and MVC session storage.
 */
using System;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Administration.Web.Controllers {
	public class ImportStatusPortletControllerHelper : BaseFilterControllerHelper<IncomingFile, long,
		ImportStatusPortletFilter, ImportStatusPortletFilterModel> {
		public ImportStatusPortletControllerHelper(
			Lazy<ISessionHelper> sessionHelper,
			Lazy<IMvcSessionStorage> mvcSessionStorage
		) : base(sessionHelper, mvcSessionStorage) {
		}
	}
}
