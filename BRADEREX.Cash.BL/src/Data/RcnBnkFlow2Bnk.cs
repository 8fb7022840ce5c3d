/*
 * Declares the entity that links a BankTransaction, keyed by long, to an RcnBnkFlowResult, along
 * with its NHibernate map. The result type lists this entity as its bank-side link type, and the
 * map gives the base class its table name.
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
    [ClassId("536A8415-99DB-4DA0-82C6-F22B4D85F30C")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible)]
    public class RcnBnkFlow2Bnk : Ent2Result<BankTransaction, long, RcnBnkFlowResult>
    {
		public RcnBnkFlow2Bnk () : base ()
		{
		}
    }

    public class RcnBnkGl2BnkNhibMap : Ent2ResultNhibMap<RcnBnkFlow2Bnk, BankTransaction, long, RcnBnkFlowResult>
    {
        /// <summary>
        /// Bank-side links are stored in STMBNK2FL_E1.
        /// </summary>
        public RcnBnkGl2BnkNhibMap() : base("STMBNK2FL_E1")
        {
        }
    }
}
