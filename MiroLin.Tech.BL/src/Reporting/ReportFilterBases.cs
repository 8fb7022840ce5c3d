using System;
using System.Collections.Generic;
using System.IO;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A saved report filter on accounts of TAccount; private-profile rights come from TFRContainer.</summary>
    public abstract class BaseReportFilter<TAccount, TFRContainer> : BaseEntityFilterParameters, IOutputFormat
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual ISet<TAccount> Accounts { get; set; } = new HashSet<TAccount>();
        public virtual OutputFormat OutputFormat { get; set; }

        public override FunctionalRightsContainer GetRightContainerForPrivateProfile() => FunctionalRightsContainer.GeInstByType<TFRContainer>();
    }

    /// <summary>A report filter for one date, given fixed or as a sliding-date formula (today by default).</summary>
    public class SingleDateReportFilter<TAccount, TFRContainer> : BaseReportFilter<TAccount, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        public virtual string ReportDateFormula { get; set; } = SlidingDateCalculator.CurrentDate().ToFormula();

        [SkipPropertyInMapping]
        public virtual DateTime ReportDate => SlidingDateCalculator.CalculateDate(ReportDateFormula);
    }

    /// <summary>Stores the filter in its table and its accounts in TABLE_2ACC.</summary>
    public abstract class SingleDateReportFilterNhibMap<TFilter, TAccount, TFRContainer> : BaseEntityFilterParametersNHibMap<TFilter>
        where TFilter : SingleDateReportFilter<TAccount, TFRContainer>
        where TAccount : class, IEntityExtender, IEntity<long>
        where TFRContainer : FunctionalRightsContainer
    {
        protected SingleDateReportFilterNhibMap(string tableName) : base(tableName)
        {
            TableName(x => x.Accounts, tableName + "_2ACC");
            Set(x => x.Accounts, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>Saved report filters: a stored one by id, a new one without.</summary>
    public class BaseReportFilterRepository<TFilter> : EntityProjectionSettingsRepository<TFilter>, IReportFilterRepository<TFilter>
        where TFilter : BaseEntityFilterParameters, new()
    {
        public virtual TFilter GetFilter(long? filterId) => filterId > 0 ? Get(filterId.Value) : GetDefaultFilter(); // the menu opens a report with filterId=0: no saved filter

        /// <summary>The filter a report starts with when none is saved.</summary>
        public virtual TFilter GetDefaultFilter() => new TFilter();

        public virtual TFilter SaveFilter(TFilter filter, Type entityType, string suffix)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            filter.EntityPath = entityType?.FullName ?? filter.EntityPath;
            filter.EntityPathSuffix = suffix ?? filter.EntityPathSuffix;
            return Update(filter);
        }
    }

    public abstract class BaseReportFilterValidator<TFilter, TAccount, TFRContainer> : BaseSettingParametersValidator<TFilter>
        where TFilter : BaseReportFilter<TAccount, TFRContainer>
        where TAccount : class, IEntityExtender, IEntity<long>
        where TFRContainer : FunctionalRightsContainer
    {
    }

    /// <summary>
    /// Runs a report in the batch host: the saved filter (parameter Id) gives the model, the model renders the
    /// template as PDF, and the file is kept as a report execution result.
    /// </summary>
    public abstract class BaseReportJobHandler<TFilter> : BaseJobHandler<TFilter, BatchTasksParams<long>>
        where TFilter : BaseEntityFilterParameters, new()
    {
        public abstract string ReportName { get; }
        public abstract string TemplateName { get; }
        public abstract IReportModelHelper GetReportModelHelper(TFilter filter);

        public override string GetJobEntityText(BatchTasksParams<long> prms) => ReportName;

        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            var prms = DeserializeParamsTyped(data);
            var filter = IocContainer.Get<IReportFilterRepository<TFilter>>().GetFilter(prms?.Id);
            byte[] content;
            using (var stream = GetReportModelHelper(filter).GetReportStream(TemplateName, OutputFormat.Pdf))
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                content = ms.ToArray();
            }
            var file = new AttachedFileStore { Name = ReportName + ".pdf", FileSize = content.Length, AttacheDateTime = DateTimeHelperNow(), IsEncrypted = false, Content = content };
            file = IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file);
            var res = IocContainer.Get<IRepository<ReportExecutionResult, long>>().Update(new ReportExecutionResult { FileStore = file });
            return ReportName + ": " + res.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static DateTime DateTimeHelperNow() => MiroLin.BL.Localization.DateTimeHelper.UtcNow;
    }
}

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>Marks a job handler that runs on its default schedule.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ScheduledJobAttribute : Attribute { }

    /// <summary>Marks job parameters that the server prepares before the dialog shows them.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServerPreprocessAttribute : Attribute { }

    /// <summary>The editor type of a job parameter.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class BatchTaskParamTypeAttribute : Attribute
    {
        public BatchTaskParamTypeAttribute(ParamMetaData.BatchTaskParameterType type) { Type = type; }
        public ParamMetaData.BatchTaskParameterType Type { get; }
    }

    /// <summary>A service job: no parameters, no entity; DefaultSchedule is set by the handler.</summary>
    public abstract class ServiceJobHandler : BaseJobHandler<ServiceJobHandler, BatchTasksParams>, IJobHandler
    {
        public new string DefaultSchedule { get; protected set; }
        public override string GetJobEntityText(BatchTasksParams prms) => ShortCaption;
    }
}
