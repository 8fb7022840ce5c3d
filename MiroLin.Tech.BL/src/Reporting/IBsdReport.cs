/*
 * A report definition with a code, a description, and main and child entity names, plus its set of
 * report files.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Reporting
{
    public interface IBsdReportFileStore
    {
        AttachedFileStore FileStore { get; set; }
    }

    /// <summary>
    /// TReportFile is constrained to IBsdReportFileStore, so every file in Files can be reached
    /// through its FileStore.
    /// </summary>
    public interface IBsdReport<TReportFile>
        where TReportFile : IBsdReportFileStore
    {
        string Code { get; set; }

        string Description { get; set; }

        string MainEntity { get; set; }

        /// <summary>
        ///     Наименование сущности детейла
        /// </summary>
        string ChildEntity { get; set; }

        ISet<TReportFile> Files { get; set; }
    }
}
