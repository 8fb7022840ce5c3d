/*
 * Read-only functional rights for bank balance impacts, listed as a node under the analysis
 * category of the rights tree, with printing added to the rights that users can manage.
 */
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Funkční práva pro CashBnkBalanceImpact.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:17</CreationTime>
    [ClassId("C80C906E-2CA8-4676-B009-7154F6E66EAA")]
    public class CashBnkBalanceImpactRights : ReadEntityRights<CashBnkBalanceImpact>, IPrintRights
    {
        public override string NodeName => SR.CashBnkBalanceImpact + " ( " + MiroLin.Tech.BL.SR.BalanceAnalysis + " )";
        public override Type ParentNode => typeof(MiroLin.Tech.BL.RightsCategoryAnalysis);
        /// <summary>
        /// Built on first access and cached in a static field of CashBnkBalanceImpactRightsHlp, so
        /// every instance reuses one collection of the base rights plus the print right.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => CashBnkBalanceImpactRightsHlp.ManageByUserRights ?? (CashBnkBalanceImpactRightsHlp.ManageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, PrintRight.Inst));
    }
}
