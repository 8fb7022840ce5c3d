/*
 * Persists the file produced by a report run as a versioned entity holding an attached file store,
 * and declares CRUD rights for it, shown under the entity's localized name.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A stored output file of a report run.</summary>
    [ClassId("B8EA53CB-ED7A-4A9E-8D98-16AF870822ED")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_ReportExecutionResult", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ReportExecutionResult : EntityVersioned<long>, IEntityWithAttachment<AttachedFileStore>
    {
        public virtual AttachedFileStore FileStore { get; set; }
    }

    [ClassId("76238F4C-00F1-4DB3-9CDD-8604FB6D68D6")]
    public class ReportExecutionResultRights : CrudRights<ReportExecutionResult>
    {
        public override string NodeName => SR.EntityName_ReportExecutionResult;
    }
}
