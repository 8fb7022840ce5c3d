/*
 * Declares the credit line report structure, an unbound structure built for PaymentScheduleBase
 * under the suffix DiCreditLinePortlet and guarded by DiCreditLineRights, together with its
 * NHibernate maps, repository, validator and view right. Every class except the structure itself
 * is an empty subclass of a generic base, so their behavior comes wholly from those bases.
 */
using System;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Type;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
    /// <summary>
    ///     Настройки проекции данных для ввода новой 
    ///     настройки проекции данных .
    /// </summary>
    [DisplayEntityName(nameof(CreditLineReportStructure), typeof(SR))]
    [ClassId("376C4FBB-AB94-4892-96B0-D5F451141476")]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 41)]
    public class CreditLineReportStructure : EntityUnboundStructure<DiCreditLineRights>
    {
        public const string SUFFIX = "DiCreditLinePortlet";
        /// <summary>
        /// Type the structure is built for. The constructor passes it and SUFFIX to the base, the
        /// same way BalanceSheetNotesFilter passes BalanceSheetNotesStructure.STRUCTURE_FOR_TYPE.
        /// </summary>
        public static readonly Type STRUCTURE_FOR_TYPE = typeof(PaymentScheduleBase);


        public CreditLineReportStructure() : base(SUFFIX, STRUCTURE_FOR_TYPE)
        {
        }
    }

    public class DiCreditLineReportStructureNHibMap : EntityUnboundStructureNhibMap<CreditLineReportStructure>
    {
    }

    /// <summary>
    ///     Соответствие объектов предметной области CreditLineReportStructure - объектам БД.
    /// </summary>
    public class DiCreditLineReportStructureMap : EntityUnboundStructureBaseMap<CreditLineReportStructure>
    {
    }

    /// <summary>
    ///     Доступ к БД вводимых сущность CreditLineReportStructure.
    /// </summary>
    public class DiCreditLineReportStructureRepository :
        EntityUnboundStructureRepositoryBase<CreditLineReportStructure>
    {
    }

    /// <summary>
    ///     Проверки, накладываемые на вводимые CreditLineReportStructure.
    /// </summary>
    public class DiCreditLineReportStructureValidator : EntityUnboundStructureValidatorBase<CreditLineReportStructure>
    {
    }
    
    /// <summary>
    /// Binds the structure, its repository and DiCreditLineRights into one view right definition.
    /// </summary>
    public class DiCreditLineReportStructureRightDef :
        EntityProjectionSettingsRepositoryViewDef<CreditLineReportStructure, DiCreditLineReportStructureRepository,
            DiCreditLineRights>
    {
    }
}
