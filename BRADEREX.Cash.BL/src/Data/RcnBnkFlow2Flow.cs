/*
 * Declares the entity that links a CashFlow, keyed by long, to an RcnBnkFlowResult, along with its
 * NHibernate map. The result type lists this entity as its cash-flow-side link type, and the map
 * gives the base class its table name.
 */
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// This entity is not offered as a lookup entity.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("2E7CD114-7F1E-4811-9FC2-B0AF5930934C")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible)]

    public class RcnBnkFlow2Flow : Ent2Result<CashFlow, long, RcnBnkFlowResult>
    {
		public RcnBnkFlow2Flow () : base ()
		{
		}
    }

    public class RcnBnkFlow2FlowNhibMap : Ent2ResultNhibMap<RcnBnkFlow2Flow, CashFlow, long, RcnBnkFlowResult>
    {
        /// <summary>
        /// Cash-flow links are stored in STMBNK2FL_E2.
        /// </summary>
        public RcnBnkFlow2FlowNhibMap() : base("STMBNK2FL_E2")
        {
        }
    }
}
