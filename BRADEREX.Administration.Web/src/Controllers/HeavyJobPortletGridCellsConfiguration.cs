/*
 * Registers the heavy-job portlet grid columns on the predefined custom cell grid base. The
 * constructor hands the base the "Batch_Task" and "HeavyJobPortlet" strings together with a fresh
 * HeavyJobPortletGridBuilder, whose dependency map ties each model property to DTO properties.
 * FillColumns then adds one info column per model property under a string key taken from the
 * constants.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Administration.Web.Controllers
{
  public class HeavyJobPortletGridCellsConfiguration : BasePredefinedCustomCellGridConfig<HeavyJobPortletModel, HeavyJobDto>
  {
    /// <summary>
    /// Each constant's value equals the name of the property it keys, for example CREATE_DATE_TIME
    /// is "CreateDateTime"; that value is the column key passed to AddColumn.
    /// </summary>
    public const string CREATE_DATE_TIME = "CreateDateTime";
    public const string CRON_SCHEDULE = "CronSchedule";
    public const string DATA = "Data";
    public const string DATA_BAG = "DataBag";
    public const string HANDLER_NAME = "HandlerName";
    public const string ID = "Id";
    public const string IS_PREDEFINED = "IsPredefined";
    public const string LAST_RUN_DATE_TIME = "LastRunDateTime";
    public const string LAST_RUN_DURATION = "LastRunDuration";
    public const string LAST_RUN_STATE = "LastRunState";
    public const string RESULT = "Result";
    public const string RUN_COUNT = "RunCount";
    public const string STATE = "State";
    public const string USER_ID = "UserId";
    public const string USER_CODE = "UserCode";
    public const string USER_DESCRIPTION = "UserDescription";
    public const string USER_EMAIL = "UserEmail";
    public const string USER_NAME = "UserName";
    public const string JOB_NAME = "JobName";
    public const string JOB_ENTITY = "JobEntity";
    public const string TRIGGER_STATE = "TriggerState";

    public HeavyJobPortletGridCellsConfiguration() : base("Batch_Task", new HeavyJobPortletGridBuilder(), "HeavyJobPortlet") { }

    protected override void FillColumns()
    {
      // Each caption is passed as a delegate, so the resource text is read whenever the caption is
      // requested rather than once when the column is added. Columns are added in the order of
      // these calls, eighteen in all.
      AddColumn(IS_PREDEFINED, () => SR.IsPredefined, GridBuilder.InfoColumn(t => t.IsPredefined).Done());
      AddColumn(CREATE_DATE_TIME, () => SR.CreateDateTime, GridBuilder.InfoColumn(t => t.CreateDateTime).Done());
      AddColumn(CRON_SCHEDULE, () => SR.CronSchedule, GridBuilder.InfoColumn(t => t.CronSchedule).Done());
      AddColumn(DATA, () => SR.Data, GridBuilder.InfoColumn(t => t.Data).Done());
      AddColumn(DATA_BAG, () => SR.DataBag, GridBuilder.InfoColumn(t => t.DataBag).Done());
      AddColumn(HANDLER_NAME, () => SR.HandlerName, GridBuilder.InfoColumn(t => t.HandlerName).Done());
      AddColumn(ID, () => SR.Id, GridBuilder.InfoColumn(t => t.Id).Done());
      AddColumn(LAST_RUN_DATE_TIME, () => SR.LastRunDateTime, GridBuilder.InfoColumn(t => t.LastRunDateTime).Done());
      AddColumn(LAST_RUN_DURATION, () => SR.LastRunDuration, GridBuilder.InfoColumn(t => t.LastRunDuration).Done());
      AddColumn(LAST_RUN_STATE, () => SR.LastRunState, GridBuilder.InfoColumn(t => t.LastRunState).Done());
      AddColumn(RESULT, () => SR.Result, GridBuilder.InfoColumn(t => t.Result).Done());
      AddColumn(RUN_COUNT, () => SR.RunCount, GridBuilder.InfoColumn(t => t.RunCount).Done());
      AddColumn(STATE, () => SR.State, GridBuilder.InfoColumn(t => t.State).Done());
      // The three user columns take their captions from MiroLin.Tech.BL.SR by full name, while the
      // other columns use whatever SR the unqualified name resolves to from this namespace.
      AddColumn(USER_CODE, () => MiroLin.Tech.BL.SR.UserCode, GridBuilder.InfoColumn(t => t.UserCode).Done());
      AddColumn(USER_DESCRIPTION, () => MiroLin.Tech.BL.SR.UserDescription, GridBuilder.InfoColumn(t => t.UserDescription).Done());
      AddColumn(USER_NAME, () => MiroLin.Tech.BL.SR.UserName, GridBuilder.InfoColumn(t => t.UserName).Done());
      AddColumn(JOB_NAME, () => SR.JobName, GridBuilder.InfoColumn(t => t.JobName).Done());
      AddColumn(JOB_ENTITY, () => SR.JobEntity, GridBuilder.InfoColumn(t => t.JobEntity).Done());
    }
  }
}
