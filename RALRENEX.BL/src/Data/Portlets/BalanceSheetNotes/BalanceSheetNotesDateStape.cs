/*
 * Describes one date step belonging to a BalanceSheetNotesFilter, keyed by long, with its
 * position, a step count and a step type, and maps it for NHibernate. The map only turns on
 * caching and hands the type, with true, to MappingConvention.ModuleRegisterToAuditEntity.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Portlets.Outstanding;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    [ClassId("B8CBF950-9603-4669-ABC3-9246B5CF62E5")]
    public class BalanceSheetNotesDateStape : CmpPsevdoOwned<long,BalanceSheetNotesFilter>
    {
        /// <summary>
        ///     Порядок шага.
        /// </summary>
        public virtual int Order { set; get; }
        /// <summary>
        ///     Количество шагов.
        /// </summary>
        public virtual int Number { set; get; }
        /// <summary>
        ///     Тип шага.
        /// </summary>
        public virtual BalanceSheetDateStape Type { set; get; }
    }

    public class BalanceSheetNotesDateStapeMap :
        ClassMapping<BalanceSheetNotesDateStape>
    {
        public BalanceSheetNotesDateStapeMap()
        {
            // Read-write second-level caching lets cached rows be updated as the steps change.
            Cache(c => c.Usage(CacheUsage.ReadWrite));

            MappingConvention.ModuleRegisterToAuditEntity(typeof(BalanceSheetNotesDateStape), true);
        }

    }
}
