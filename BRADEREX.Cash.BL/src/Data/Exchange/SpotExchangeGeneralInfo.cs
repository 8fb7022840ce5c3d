using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;

using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using System;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    /// <summary>
    /// polymorph transaction general info for SpotExchange
    /// </summary>
    [DisplayEntityName("TransactionGeneralInfo", typeof(SR))]
    public class SpotExchangeGeneralInfo : TransactionGeneralInfo<CashTransactionType>
    {
        /// <summary>
        /// Gets or sets value for <see cref="Folder"/>
        /// </summary>
        [Display(Name = nameof(Folder), ResourceType = typeof(GeneralSetup.BL.SR))]
        public virtual Folder Folder { get; set; }

        /// <summary>
        /// Gets or sets value for <see cref="Portfolio"/>
        /// </summary>
        [Display(Name = nameof(Portfolio), ResourceType = typeof(GeneralSetup.BL.SR))]
        public virtual Portfolio Portfolio { get; set; }

        /// <summary>
        /// Gets or sets reference for <see cref="Reference"/>
        /// </summary>
        public virtual string Reference { get; set; }
    }

    /// <summary>
    /// Validation class for <see cref="SpotExchangeGeneralInfo"/>
    /// </summary>
    public class SpotExchangeGeneralInfoValidator : TransactionGeneralInfoValidator<SpotExchangeGeneralInfo,
        CashTransactionType>
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SpotExchangeGeneralInfoValidator()
        {
            // Transaction number max length
            Define(e => e.TrnNumber).MaxLength(18);
        }

        #endregion Constructor
    }

    /// <summary>
    /// tree comparer for SpotExchangeGeneralInfo
    /// </summary>
    public class SpotExchangeGeneralInfoTreeComparer : TransactionGeneralInfoTreeComparer<SpotExchangeGeneralInfo,
        CashTransactionType>
    {
        /// <summary>
        /// Add to main group
        /// </summary>
        /// <param name="infoGrp">group</param>
        protected override void AddPropsToMainGrp(EntityTreeSortGroup<SpotExchangeGeneralInfo> infoGrp)
        {
            // The override dereferences infoGrp, so a null group is rejected up front instead of
            // failing partway through.
            if (infoGrp == null)
            {
                throw new ArgumentNullException(nameof(infoGrp));
            }

            // The base properties are added first, so the spot-exchange fields follow them within
            // the main group.
            base.AddPropsToMainGrp(infoGrp);

            // subtransaction properties
            infoGrp.AddProperty(e => e.Reference);
            // The order of these calls sets the order in the group: Reference, then Folder, then
            // Portfolio.
            infoGrp.AddProperty(e => e.Folder);
            infoGrp.AddProperty(e => e.Portfolio);
        }
    }
}
