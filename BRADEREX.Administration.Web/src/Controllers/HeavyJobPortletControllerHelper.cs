/*
 * Closes the generic filter controller helper over the heavy-job entity, long key, portlet filter
 * and filter model; the constructor only forwards the lazily resolved session helper and MVC
 * session storage to the base.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;

namespace BRADEREX.Administration.Web.Controllers
{
  public class HeavyJobPortletControllerHelper : BaseFilterControllerHelper<HeavyJob, long, HeavyJobPortletFilter, HeavyJobPortletFilterModel>
  {
    public HeavyJobPortletControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage) { }
  }
}
