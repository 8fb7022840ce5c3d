using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>One row of the master data set of a report.</summary>
    public class ReportModelMaster
    {
        /// <summary>The user's short date pattern, for the dates a row prints.</summary>
        protected string _dateFormat => MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.ShortDateFormat;
    }

    public class ReportParameter : IReportParameter
    {
        public string Subsuffix { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Data of a report: the source entities mapped (AutoMapper, tuned by MapMasterProperties) to master rows, with the
    /// report's parameters and fields; rendered by the IReportManager with the template stored under a report code.
    /// </summary>
    public abstract class ReportModelHelper<TMasterSource, TMasterId, TMasterTarget, TBsdReport, TReportFile> : IReportModelHelper<TMasterTarget>
        where TMasterSource : class, IEntity<TMasterId>
        where TMasterTarget : ReportModelMaster
        where TBsdReport : class, IEntity<long>, IBsdReport<TReportFile>
        where TReportFile : class, IBsdReportFileStore
    {
        protected ReportModelHelper(IReadOnlyCollection<TMasterSource> masterSource)
        {
            MasterSource = masterSource ?? throw new ArgumentNullException(nameof(masterSource));
        }

        public IReadOnlyCollection<TMasterSource> MasterSource { get; }
        public ISet<IReportParameter> Parameters { get; set; } = new HashSet<IReportParameter>();
        public ISet<IReportField> Fields { get; set; } = new HashSet<IReportField>();

        public IEnumerable<TMasterTarget> GetMasterCollection() => GetMasterCollectionBase();

        protected virtual IEnumerable<TMasterTarget> GetMasterCollectionBase()
        {
            var mapper = new MapperConfiguration(cfg => MapMasterProperties(cfg.CreateMap<TMasterSource, TMasterTarget>())).CreateMapper();
            return MasterSource.Select(s => mapper.Map<TMasterTarget>(s)).ToList();
        }

        /// <summary>The message a report without source rows shows.</summary>
        protected virtual string NoDataMessage => SR.Report_NoDataMessage;

        protected abstract void MapMasterProperties(IMappingExpression<TMasterSource, TMasterTarget> map);

        /// <summary>Renders the report with the first template file of the report stored under templateCode; a report whose
        /// master source and rows are both empty shows the no-data message (a model may build its rows from more than its source).</summary>
        public virtual Stream GetReportStream(string templateCode, OutputFormat format = OutputFormat.Pdf)
        {
            if (MasterSource.Count == 0 && !GetMasterCollection().Any())
                return GetEmptyReportStream(NoDataMessage, format);
            var report = IocContainer.Get<IRepository<TBsdReport, long>>().Queryable.FirstOrDefault(r => r.Code == templateCode)
                ?? throw new BLException("Report not found: " + templateCode);
            var template = report.Files.Select(f => f.FileStore).FirstOrDefault() ?? throw new BLException("Report has no template: " + templateCode);
            return (Stream)IocContainer.Get<IReportManager>().GetReport(this, format, template);
        }

        /// <summary>A report showing only the message, in the format, for a report without data.</summary>
        public virtual Stream GetEmptyReportStream(string message, OutputFormat format = OutputFormat.Pdf) =>
            CrystalReportManager.GetMessageReport(message, format);
    }
}
