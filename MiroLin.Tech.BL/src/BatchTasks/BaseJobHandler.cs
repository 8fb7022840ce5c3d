/*
 * Stores batch tasks as HeavyJob rows holding the handler's type name, JSON parameters, a cron
 * schedule and last-run data, with HeavyJobLog rows for events. Pausing or resuming saves the flag
 * through IHeavyJobRepository, then pauses or resumes the job on every Quartz scheduler in the
 * process. BaseJobHandler converts between a handler's typed TParams and the JSON in DataBag. It
 * builds GUI parameter descriptions from TParams by reflection and creates and saves jobs through
 * the same repository. ParamMetaData, IgnoreAttribute and HeavyJobException carry parameter
 * display data and job error reports between these parts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using Newtonsoft.Json;
using Quartz;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>A batch task: its handler (by type full name), its parameters as JSON and its schedule.</summary>
    [ClassId("8C4F1A27-6E93-4B5D-A2C8-3F7D9E1B6A40")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("HeavyJob", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class HeavyJob : EntityVersioned<long>, IHasPredefined
    {
        /// <summary>
        /// CreateJobsImpl fills this with the full type name of the concrete handler.
        /// </summary>
        public virtual string HandlerName { get; set; }
        /// <summary>
        /// Holds the JSON written by SerializeParamsTyped and read back by DeserializeParamsTyped.
        /// </summary>
        public virtual string DataBag { get; set; }
        public virtual string CronSchedule { get; set; }
        public virtual JobState State { get; set; }
        public virtual DateTime? LastRunDateTime { get; set; }
        public virtual JobRunState LastRunState { get; set; }
        public virtual TimeSpan? LastRunDuration { get; set; }
        public virtual string Result { get; set; }
        /// <summary>
        /// Set to the current UTC time when the object is constructed; loading from the database
        /// can replace it.
        /// </summary>
        public virtual DateTime CreateDateTime { get; set; } = DateTimeHelper.UtcNow;
        public virtual bool IsPredefined { get; set; }
        public virtual User User { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual string TimeZoneId { get; set; }
        public virtual NotificationType ShowNotificationIf { get; set; }
        public virtual long RunCount { get; set; }
        public virtual string Data { get; set; }
        public virtual User ExecuteUser { get; set; }
        public virtual NotificationType? LastJobResultType { get; set; }
        public virtual bool IsPaused { get; set; }
        public virtual bool SuppressScheduling { get; set; }

        /// <summary>Pauses the job's trigger on the schedulers of this process and keeps it paused (IsPaused) for the others.</summary>
        public virtual void Pause() => SetPaused(true);

        public virtual void Resume() => SetPaused(false);

        private void SetPaused(bool paused)
        {
            // The flag is saved before any scheduler is touched, following the repository's
            // Update(job, ignoreSchedulerExceptions, addToSchedule) order: scheduler exceptions
            // are ignored and the job is not re-added to the schedule. A stored-only state check
            // then reflects the change even if a scheduler call fails.
            IsPaused = paused;
            IocContainer.Get<IHeavyJobRepository>().Update(this, true, false);
            // Each call is awaited with Wait, one scheduler after another; a failure surfaces as
            // an AggregateException after the flag is already saved.
            foreach (var scheduler in Quartz.Impl.SchedulerRepository.Instance.LookupAll())
                (paused ? scheduler.PauseJob(BatchTasksHelper.GetJobKey(this)) : scheduler.ResumeJob(BatchTasksHelper.GetJobKey(this))).Wait();
        }

        /// <summary>The state of the job's trigger (Quartz TriggerState name): from a scheduler of this process holding it, else
        /// (or with <paramref name="storedOnly"/>) Paused or Normal as stored.</summary>
        public virtual string GetJobTriggerState(bool storedOnly)
        {
            if (!storedOnly)
                foreach (var scheduler in Quartz.Impl.SchedulerRepository.Instance.LookupAll())
                {
                    var key = new TriggerKey(BatchTasksHelper.GetTriggerKeyName(this), BatchTasksHelper.JOB_GROUP);
                    // Result blocks until the scheduler answers.
                    var state = scheduler.GetTriggerState(key).Result;
                    // The first scheduler that knows the trigger decides; None means that
                    // scheduler does not hold it.
                    if (state != TriggerState.None) return state.ToString();
                }
            return (IsPaused ? TriggerState.Paused : TriggerState.Normal).ToString();
        }
    }

    /// <summary>
    /// One event of a job: its state and message, stamped in UTC when the entry is constructed.
    /// </summary>
    [ClassId("2E9B7C14-5A38-4F61-9D07-C6A1E8F3B295")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("HeavyJobLog", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class HeavyJobLog : Entity<long>
    {
        public virtual HeavyJob Job { get; set; }
        public virtual Guid RunID { get; set; }
        public virtual DateTime EventDateTime { get; set; } = DateTimeHelper.UtcNow;
        public virtual JobState State { get; set; }
        public virtual string Msg { get; set; }
    }

    /// <summary>Parameters of a batch task, stored as JSON in HeavyJob.DataBag.</summary>
    public class BatchTasksParams
    {
    }

    /// <summary>Parameters naming the entity (Id) or the entities (Ids) a task works on.</summary>
    public class BatchTasksParams<TId> : BatchTasksParams
    {
        public TId Id { get; set; }
        /// <summary>
        /// Starts as an empty list, so a task that names only Id still serializes Ids as an empty
        /// array.
        /// </summary>
        public List<TId> Ids { get; set; } = new List<TId>();
    }

    public class CustomBatchTaskParamTypeDescriptorArgs
    {
        public Type EntityType { get; set; }
        public string AdditionalData { get; set; }
    }

    /// <summary>Hides the parameter property in the given places.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : Attribute
    {
        public IgnoreAttribute(ParamMetaData.ParamGuiLocation location) { Location = location; }
        public ParamMetaData.ParamGuiLocation Location { get; }
    }

    /// <summary>How one parameter of a task is shown and chosen.</summary>
    public class ParamMetaData
    {
        /// <summary>
        /// Flags values combine: GridCard is 3 and CardAndDialog is 6; IgnoreIn is built by OR-ing
        /// these.
        /// </summary>
        [Flags]
        public enum ParamGuiLocation { None = 0, Grid = 1, Card = 2, GridCard = Grid | Card, Dialog = 4, CardAndDialog = Card | Dialog, Cockpit = 8, Job = 16, Hmi = 32, Server = 64, ManagementStudio = 128 }

        public enum BatchTaskParameterType { String, Number, Boolean, Date, Enum, Text }

        public string PropertyName { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Holds the enum value as text, from BatchTaskParamTypeAttribute if present, else from the
        /// property type.
        /// </summary>
        public string ParameterType { get; set; }
        public string Default { get; set; }
        public bool Auto { get; set; }
        public int Order { get; set; }
        public bool ShowForEdit { get; set; } = true;
        /// <summary>
        /// OR of the locations of all IgnoreAttribute instances on the property; None when there
        /// are none.
        /// </summary>
        public ParamGuiLocation IgnoreIn { get; set; }
        public Dictionary<string, string> PossibleValues { get; set; }
    }

    public class HeavyJobException : Exception
    {
        public HeavyJobException(string message, NotificationType notificationType = NotificationType.Error, object data = null) : base(message)
        {
            NotificationType = notificationType;
            Data = data;
        }

        public NotificationType NotificationType { get; }

        /// <summary>
        /// "new" hides Exception.Data, so code that holds the exception as a plain Exception reads
        /// the base dictionary, not this object.
        /// </summary>
        public new object Data { get; }
    }

    /// <summary>Base of the task handlers: parameters of type TParams kept as JSON, jobs saved through IHeavyJobRepository.</summary>
    public abstract class BaseJobHandler<TEntity, TParams> : IJobHandler where TParams : BatchTasksParams
    {
        public virtual string DefaultSchedule => null;
        public virtual bool FirstSchedulePaused => false;
        public virtual Type GetJobEntityType() => typeof(TEntity);
        /// <summary>
        /// Goes through DeserializeParamsTyped, so empty JSON reaches the typed overload as null.
        /// </summary>
        public string GetJobEntityText(string paramsJson) => GetJobEntityText(DeserializeParamsTyped(paramsJson));
        public abstract string GetJobEntityText(TParams prms);
        public abstract string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData);
        public virtual void UpdateJobContextAfterHandling(IJobExecutionContext context, HeavyJob job) { }
        public virtual void OnStartExcecuting() { }
        public virtual void OnEndExcecuting() { }
        public virtual void OnException() { }
        public virtual void OnMessageRecieve(string message) { }
        public virtual HeavyJobCardinality? Cardinality => null;
        public virtual int GroupZIndex => 0;
        public virtual int? SubGroupZIndex => null;
        public virtual string ShortCaption => LocalizationHelper.GetEntityCaption(GetType());
        public virtual string ExecutionCaption => ShortCaption;
        public virtual ParamMetaData.ParamGuiLocation AvailableForRunIn => ParamMetaData.ParamGuiLocation.Dialog;
        public virtual string SubMenuName => null;
        public virtual string SubGroupName => null;
        public virtual bool IsSelfCompletable => false;
        public virtual IReadOnlyCollection<Type> RequiredRightsTypes => Array.Empty<Type>();
        /// <summary>
        /// Inherited attributes count, so a ServerPreprocessAttribute on a base class of TParams
        /// also turns this on.
        /// </summary>
        public virtual bool PreprocessParamsOnServer => typeof(TParams).IsDefined(typeof(ServerPreprocessAttribute), true);
        public virtual bool BuildLinkToSelf() => false;
        public virtual NotificationType PredefinedShowNotificationIf => NotificationType.Warning | NotificationType.Error;

        /// <summary>One entry per public settable property of TParams, in declaration order.</summary>
        public virtual IEnumerable<ParamMetaData> ParamsMetaData =>
            typeof(TParams).GetProperties().Where(p => p.CanWrite).Select((p, i) => new ParamMetaData
            {
                PropertyName = p.Name,
                Caption = p.GetCustomAttributes(typeof(MiroLin.BL.Localization.PropertyDisplayNameAttribute), true).OfType<MiroLin.BL.Localization.PropertyDisplayNameAttribute>().FirstOrDefault()?.GetPropertyDisplayName()
                          ?? p.GetCustomAttributes(typeof(DisplayAttribute), true).OfType<DisplayAttribute>().FirstOrDefault()?.GetName() ?? p.Name,
                ParameterType = (p.GetCustomAttributes(typeof(BatchTaskParamTypeAttribute), true).OfType<BatchTaskParamTypeAttribute>().FirstOrDefault()?.Type
                                 ?? ParamTypeOf(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType)).ToStringEnum(),
                Order = i,
                IgnoreIn = p.GetCustomAttributes(typeof(IgnoreAttribute), true).OfType<IgnoreAttribute>().Aggregate(ParamMetaData.ParamGuiLocation.None, (a, x) => a | x.Location)
            }).ToList();

        /// <summary>
        /// The order of tests matters: bool is a primitive, so it is tested before the primitive
        /// check. The caller unwraps Nullable first, so int? gives Number and bool? gives Boolean.
        /// Types matched by no test, such as string or Guid, become String.
        /// </summary>
        private static ParamMetaData.BatchTaskParameterType ParamTypeOf(Type t) =>
            t.IsEnum ? ParamMetaData.BatchTaskParameterType.Enum
            : t == typeof(bool) ? ParamMetaData.BatchTaskParameterType.Boolean
            : t == typeof(DateTime) ? ParamMetaData.BatchTaskParameterType.Date
            : t.IsPrimitive || t == typeof(decimal) ? ParamMetaData.BatchTaskParameterType.Number
            : ParamMetaData.BatchTaskParameterType.String;

        public Type GetJobParamsType() => typeof(TParams);

        public BatchTasksParams DeserializeParams(string jsonStr) => DeserializeParamsTyped(jsonStr);

        // $type is kept where a value's type differs from the declared one (an ExportFolder as a BaseEndpoint), as WorkerManager does.
        private static readonly JsonSerializerSettings ParamsJsonSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        /// <summary>
        /// Null or empty JSON gives null parameters instead of throwing.
        /// </summary>
        public virtual TParams DeserializeParamsTyped(string jsonStr) => string.IsNullOrEmpty(jsonStr) ? null : JsonConvert.DeserializeObject<TParams>(jsonStr, ParamsJsonSettings);

        public virtual string SerializeParamsTyped(TParams prms) => JsonConvert.SerializeObject(prms, ParamsJsonSettings);

        /// <summary>
        /// A params object of another type throws InvalidCastException; null passes the cast.
        /// </summary>
        public void CheckIsRightsAvailable(BatchTasksParams prms) => CheckIsRightsAvailableImpl((TParams)prms);

        protected virtual void CheckIsRightsAvailableImpl(TParams prms) { }

        public IEnumerable<ParamMetaData> GetPreprocessedParamsMetaData(BatchTasksParams currentParams, Type entityType, string additionalData) =>
            PreprocessParams(ParamsMetaData, (TParams)currentParams, entityType, additionalData);

        protected virtual IEnumerable<ParamMetaData> PreprocessParams(IEnumerable<ParamMetaData> paramsMetaData, TParams currentParams, Type entityType, string additionalData = null) => paramsMetaData;

        public IEnumerable<HeavyJob> CreateJobs(string jsonStrParams, IList<(object entity, string error)> errs) => CreateJobsImpl(DeserializeParamsTyped(jsonStrParams), errs);

        /// <summary>By default one job with the given parameters, saved at once.</summary>
        public virtual IEnumerable<HeavyJob> CreateJobsImpl(TParams prms, IList<(object, string)> errs)
        {
            CheckIsRightsAvailableImpl(prms);
            // The rights check runs before saving, so a check that throws stops the job from being
            // stored. With null parameters, DataBag becomes the JSON text "null". User is null
            // when the session has no current user.
            return new[] { SaveNewJob(new HeavyJob { HandlerName = GetType().FullName, DataBag = SerializeParamsTyped(prms), User = IocContainer.Get<IUserSession>().CurrentUser?.Entity }) };
        }

        /// <summary>
        /// By default scheduler exceptions are ignored and the job is added to the schedule.
        /// </summary>
        public virtual HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true) =>
            IocContainer.Get<IHeavyJobRepository>().Update(job, ignoreSchedulerExceptions, addToSchedule);

        /// <summary>
        /// Needs a public parameterless constructor on the concrete handler; each call returns a
        /// new instance of that type.
        /// </summary>
        public virtual IJobHandler CreateNewJobInstance() => (IJobHandler)Activator.CreateInstance(GetType());

        /// <summary>Fills the notification for an exception the handler knows; false leaves it to the caller.</summary>
        protected virtual bool TryHandleKnownException(Exception ex, TaskNotificationData taskNotification) => false;
    }
}
