using MiroLin.Tech.BL.Data;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>The task names' list data (the heavy jobs' portlet lookup): the names the filter selects, as for any entity.</summary>
    public class HeavyJobTaskNameDataProcessing : DataProcessing<HeavyJobTaskName, long>
    {
    }
}

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>The stored report results' list data.</summary>
    public class ReportExecutionResultDataProcessing : DataProcessing<ReportExecutionResult, long>
    {
    }
}

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>The reasons' list of an import reject.</summary>
    public class ImportRejectReasonDataProcessing : DataProcessing<ImportRejectReason, long>
    {
    }
}
