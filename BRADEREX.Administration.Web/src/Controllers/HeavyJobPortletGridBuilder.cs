/*
 * Maps each column of the heavy-job portlet grid model to the heavy-job DTO properties it is built
 * from. InitDependencyMap returns a dictionary whose key is a model property expression and whose
 * value is an array of DTO property expressions. Every entry here names exactly one DTO property,
 * and most keys point at the DTO property of the same name.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Administration.Web.Controllers
{
  public class HeavyJobPortletGridBuilder : BaseCustomCellIndexModel<HeavyJobPortletModel, HeavyJobDto>
  {
    /// <summary>
    /// A new dictionary is built on each call; the keys are expression objects, so entries are told
    /// apart by reference rather than by the property they name.
    /// </summary>
    protected override Dictionary<System.Linq.Expressions.Expression<System.Func<HeavyJobPortletModel, object>>, System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[]> InitDependencyMap()
    {
      var result = new Dictionary<System.Linq.Expressions.Expression<System.Func<HeavyJobPortletModel, object>>, System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[]>();
      result.Add(t => t.CreateDateTime, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.CreateDateTime });
      result.Add(t => t.CronSchedule, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.CronSchedule });
      result.Add(t => t.Data, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.Data });
      result.Add(t => t.DataBag, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.DataBag });
      result.Add(t => t.HandlerName, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.HandlerName });
      result.Add(t => t.Id, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.Id });
      result.Add(t => t.IsPredefined, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.IsPredefined });
      result.Add(t => t.LastRunDateTime, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.LastRunDateTime });
      // LastRunDuration depends on the DTO value converted with ToString, so this dependency
      // expression is a method call on the property rather than a plain member access.
      result.Add(t => t.LastRunDuration, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.LastRunDuration.ToString() });
      result.Add(t => t.LastRunState, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.LastRunState });
      result.Add(t => t.Result, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.Result });
      result.Add(t => t.RunCount, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.RunCount });
      result.Add(t => t.State, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.State });
      result.Add(t => t.UserId, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.UserId });
      result.Add(t => t.UserCode, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.UserCode });
      result.Add(t => t.UserDescription, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.UserDescription });
      result.Add(t => t.UserName, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.UserName });
      result.Add(t => t.UserEmail, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { t => t.UserEmail });
      // JobName and the next entry, JobEntity, have no DTO property of their own; both are listed
      // as depending on HandlerName, so either column draws on the handler name.
      result.Add(t => t.JobName, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { x => x.HandlerName });
      result.Add(t => t.JobEntity, new System.Linq.Expressions.Expression<System.Func<HeavyJobDto, object>>[] { x => x.HandlerName });
      return result;
    }
  }
}
