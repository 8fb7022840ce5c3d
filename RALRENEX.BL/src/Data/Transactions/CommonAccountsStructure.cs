/*
 * Holds seven account references as one component, one slot for each flow kind: initial,
 * amortization, interest, tax, fee, redemption and penalty. The bank and interco account sets
 * below reuse this exact shape.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Setup.Accounts;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Transactions
{
    using MiroLin.BL.Localization;

    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class CommonAccountsStructure : Cmp
    {
        /// <summary>
        /// Any slot may be null, because the term transaction repository clears the slots its setup
        /// does not use.
        /// </summary>
        public virtual Account2DI Initial { get; set; }
        public virtual Account2DI Amortization { get; set; }
        public virtual Account2DI Interest { get; set; }
        public virtual Account2DI Tax { get; set; }
        public virtual Account2DI Fee { get; set; }
        public virtual Account2DI Redemption { get; set; }
        public virtual Account2DI Penalty { get; set; }
    }
}
