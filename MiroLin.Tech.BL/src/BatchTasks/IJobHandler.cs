using MiroLin.Tech.BL.Notifications;
using Quartz;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>
    /// Работа интерфеса заключается в задавании метаданных параметров задачи, их выборе и сохранении пакета задач.
    /// </summary>
    public interface IJobHandler
    {
        /// <summary>
        /// Default schedule, which will be applied to heavy job after creation
        /// </summary>
        string DefaultSchedule { get; }
        bool FirstSchedulePaused { get; }
        Type GetJobEntityType();
        string GetJobEntityText(string paramsJson);

        /// <summary>
        /// Реализация обработки длительных задач.
        /// </summary>
        /// <param name="data">effective data;</param>
        /// <param name="heavyJob">current job to handle;</param>
        /// <returns>string resultSummary</returns>
        string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData);
        /// <summary>
        /// Takes the Quartz execution context of the current run together with the job it handled.
        /// </summary>
        void UpdateJobContextAfterHandling(IJobExecutionContext context, HeavyJob job);
        void OnStartExcecuting();
        void OnEndExcecuting();
        void OnException();
        void OnMessageRecieve(string message);
        /// <summary>
        /// Nullable, so an implementation may leave cardinality unset and callers must handle null.
        /// </summary>
        System.Nullable<HeavyJobCardinality> Cardinality { get; }
        /// <summary>
        /// Z-index для определения показываемой задачи в случае, если для одного заказа отподходит несколько задач. 
        /// </summary>
        int GroupZIndex { get; }
        /// <summary>
        /// Nullable, unlike GroupZIndex, so callers must handle a missing sub-group index.
        /// </summary>
        System.Nullable<int> SubGroupZIndex { get; }
        /// <summary>
        /// Название в заголовке диалога.
        /// </summary>
        string ExecutionCaption { get; }
        /// <summary>
        /// Название индикатов загрузки.
        /// </summary>
        string ShortCaption { get; }
        /// <summary>
        /// В каких случаях доступен запуск задачи.
        /// </summary>
        ParamMetaData.ParamGuiLocation AvailableForRunIn { get; }
        string SubMenuName { get; }
        string SubGroupName { get; }
        bool IsSelfCompletable { get; }
        /// <summary>
        /// Возвращает экземпляр класса описания параметра, специфичный для данной команды.
        /// </summary>
        IEnumerable<ParamMetaData> ParamsMetaData { get; }
        /// <summary>
        /// Deserialize params, which suit to given task
        /// </summary>
        BatchTasksParams DeserializeParams(string jsonStr);
        Type GetJobParamsType();
        IReadOnlyCollection<Type> RequiredRightsTypes { get; }
        /// <summary>
        /// Returns nothing, so a denied right cannot be reported through a return value.
        /// </summary>
        void CheckIsRightsAvailable(BatchTasksParams prms);

        /// <summary>
        /// Метод для выполнения предобработки значений параметров ParamMetaData
        /// </summary>
        IEnumerable<ParamMetaData> GetPreprocessedParamsMetaData( 
            BatchTasksParams currentParams,
            Type entityType,
            string additionalData);
        bool PreprocessParamsOnServer { get; }
        bool BuildLinkToSelf();
        /// <summary>
        /// Создает один или несколько джобов в зависимости от параметров
        /// </summary>
        /// <param name="errs">Возвращает списоник ошибок</param>
        IEnumerable<HeavyJob> CreateJobs(string jsonStrParams, IList<(object entity, string error)> errs);
        /// <summary>
        /// Default argument values come from the type the call is made through. Calls via
        /// IJobHandler get true for both flags whatever defaults an implementing class declares, so
        /// keep the two sets of defaults in step.
        /// </summary>
        HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true);

        NotificationType PredefinedShowNotificationIf { get; }
    }
}
