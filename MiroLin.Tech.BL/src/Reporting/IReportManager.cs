using MiroLin.BL;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// Template and result are typed as object, so they pass through without depending on the
    /// report engine.
    /// </summary>
    public interface IReportManager
    {
        object GetReportDOM(object template);

        /// <summary>
        /// Get the Report file generated from the template and passed parameter from the passed model
        /// </summary>
        /// <typeparam name="TMasterSource">Master entity type</typeparam>
        /// <typeparam name="TMasterId">Mster entity Identifier type</typeparam>
        /// <typeparam name="TMasterTarget">Master target entity type</typeparam>
        /// <typeparam name="TBsdReport">BSD Report Type</typeparam>
        /// <typeparam name="TReportFile">Report file type</typeparam>
        /// <param name="model"></param>
        /// <param name="format">output format</param>
        /// <param name="template">report template</param>
        /// <returns></returns>
        object GetReport<TMasterSource, TMasterId, TMasterTarget
            , TBsdReport, TReportFile>(
            ReportModelHelper<TMasterSource, TMasterId, TMasterTarget, TBsdReport, TReportFile> model, OutputFormat format, object template)
            where TMasterSource : class, IEntity<TMasterId> //entities that are used to get the data (master and detailes)
            where TMasterTarget : ReportModelMaster
            where TBsdReport : class, IEntity<long>, IBsdReport<TReportFile>
            where TReportFile : class, IBsdReportFileStore;
    }
}
