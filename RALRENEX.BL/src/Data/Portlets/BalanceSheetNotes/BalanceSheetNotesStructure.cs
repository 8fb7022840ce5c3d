/*
 * Declares the balance sheet notes portlet structure as an unbound structure tied to the payment
 * schedule base type, plus mapping, repository and validator classes that take all their behaviour
 * from their generic bases.
 */
using System;
using RALRENEX.BL.Schedule;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Modularity;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    [DisplayEntityName(nameof(BalanceSheetNotesStructure), typeof(SR))]
    [ClassId("32261EEB-9481-43F1-5642-27B9203950E5")]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 31)]

    public class BalanceSheetNotesStructure : EntityUnboundStructure<BalanceSheetNotesRights>
    {
        /// <summary>
        /// Passed to the base constructor as the structure's suffix; changing it changes the
        /// identifier the structure is stored under.
        /// </summary>
        public const string SUFFIX = "BalanceSheetNotesPortler";
        /// <summary>
        /// Passes the suffix and target type to the base; static fields are initialized before any
        /// instance is built, so declaring the field after the constructor does not matter.
        /// </summary>
        public BalanceSheetNotesStructure() : base(SUFFIX, STRUCTURE_FOR_TYPE)
        {
        }

        public static readonly Type STRUCTURE_FOR_TYPE = typeof(PaymentScheduleBase);
    }

    /// <summary>
    /// These empty subclasses only bind their generic base to this structure type.
    /// </summary>
    public class BalanceSheetNotesStructureNHibMap : EntityUnboundStructureNhibMap<BalanceSheetNotesStructure>
    {

    }

    public class BalanceSheetNotesStructureMap : EntityUnboundStructureBaseMap<BalanceSheetNotesStructure>
    {

    }

    public class BalanceSheetNotesStructureRepository : EntityUnboundStructureRepositoryBase<BalanceSheetNotesStructure>
    {

    }

    public class BalanceSheetNotesStructureValidator : EntityUnboundStructureValidatorBase<BalanceSheetNotesStructure>
    {

    }
}
