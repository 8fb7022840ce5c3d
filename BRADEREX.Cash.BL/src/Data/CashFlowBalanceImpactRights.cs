/*
 * Defines the read rights for CashFlowBalanceImpact and places the node under the analysis rights
 * category. Its label joins the entity name with the balance analysis text in parentheses.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
	[ClassId("06BF603C-EB4A-41A3-B4CE-435148963338")]
	public class CashFlowBalanceImpactRights : ReadEntityRights<CashFlowBalanceImpact>, IPrintRights
	{
		public override string NodeName => SR.CashFlowBalanceImpact + " ( " + MiroLin.Tech.BL.SR.BalanceAnalysis + " )";

		public override Type ParentNode => typeof (RightsCategoryAnalysis);

		/// <summary>
		/// Lazily builds the base rights plus the print right on first access and stores them in
		/// CashBnkBalanceImpactRightsHlp.ManageByUserRights. Later reads return that stored
		/// collection, even when they come from another rights class that uses the same member.
		/// </summary>
		public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
			=> CashBnkBalanceImpactRightsHlp.ManageByUserRights ?? (CashBnkBalanceImpactRightsHlp.ManageByUserRights
				   = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
					   SimpleRight<PrintRight>.Inst));
	}
}
