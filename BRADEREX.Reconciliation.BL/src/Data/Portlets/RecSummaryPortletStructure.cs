/*
 * Declares the unbound view structure of the summary portlet. The SUFFIX and STRUCTURE_FOR_TYPE
 * constants are passed to the base constructor, and RecSummaryPortletFilter reuses the same
 * values.
 */
using System;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    [ClassId("11561EEB-9481-43F1-4567-27B9203950E5")]
    [DisplayEntityName("RecSummaryPortletStructure", typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.AllPossible, false, 41)]
    public class RecSummaryPortletStructure : EntityUnboundStructure<RecSummaryPortletRights>
    {
        public RecSummaryPortletStructure()
            : base(SUFFIX, STRUCTURE_FOR_TYPE)
        {
        }

        public const string SUFFIX = "RecSummaryReport";
        /// <summary>
        /// The filter constructor reads this same type, so changing it changes what both the
        /// structure and the filter target.
        /// </summary>
        public static readonly Type STRUCTURE_FOR_TYPE = typeof(BnkStatement);
    }
}
