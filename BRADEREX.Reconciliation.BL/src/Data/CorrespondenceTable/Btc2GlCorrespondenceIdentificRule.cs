/*
 * Holds a persisted rule that links one Btc2GlCorrespondence to a condition made of an optional
 * account, bank branch, bank and country. The repository uses these fields, together with the
 * linked correspondence's IsForArAndMr flag, to reject a second rule with the same condition. It
 * also uses them to pick the rule for an account. The properties are virtual so that NHibernate
 * can proxy them for lazy loading.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{

    /// <summary>
    /// BMT обекты вида:
    /// </summary>
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("Btc2GlCorrespondenceBmt", typeof(SR))]
    [ClassId("943236C7-D7CA-C870-3652-74BEC7603C4B")]
    [EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 11)]
    public class Btc2GlCorrespondenceIdentificRule : Entity<long>, IBMTWithCountry<Account2Rec>
    {

        /// <summary>
        /// Аккаунт обекта
        /// </summary>
        public virtual Account2Rec Account
        {
            get;
            set;
        }

        /// <summary>
        /// Филиал банка
        /// </summary>
        public virtual BankBranch BankBranch
        {
            get;
            set;
        }

        /// <summary>
        /// Банк
        /// </summary>
        public virtual Bank Bank
        {
            get;
            set;
        }

        /// <summary>
        /// Country
        /// </summary>
        [Display(Name = "BranchCountry", ResourceType = typeof(SR))]
        public virtual Country Country
        {
            // In the duplicate check, Country counts alongside Bank, or on its own when no
            // account, branch or bank is set.
            get;
            set;
        }

        /// <summary>
        /// Соответствие
        /// </summary>
        public virtual Btc2GlCorrespondence Correspondence
        {
            get;
            set;
        }
    }
}
