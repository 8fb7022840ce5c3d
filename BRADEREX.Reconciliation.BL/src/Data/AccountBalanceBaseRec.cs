using System;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Base balance record keyed on a transaction date.
    /// </summary>
    public class AccountBalanceBaseRec<TAcc> : AccountBalanceBase<TAcc> where TAcc : IEntity<long>
    {
        /// <summary>
        /// Trn date (the instance's date dimension)
        /// </summary>
        public virtual DateTime TrnDate { get; set; }
    }
}
