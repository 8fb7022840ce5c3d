/*
 * Holds the transfer details of a payment template as a Cmp-derived component: a transaction
 * amount and currency, a countervalue amount and currency, an optional date, free-text reasons,
 * purpose, economic type, country and a priority flag. Each AmountForCurrency attribute names its
 * currency property by string, so renaming TrnCcy or CntrvCcy means updating those strings too.
 * Display labels come from SR resources, and only TrnAmount and TrnDate carry one. TrnDate is
 * nullable, so a template can have no date.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Validation;
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferTemplateProperties : Cmp
    {
        #region Instance properties

        /// <summary>
        /// TrnAmount.
        /// </summary>
        [AmountForCurrency("TrnCcy")]
        [Display(Name = nameof(SR.TrnAmount), ResourceType = typeof(SR))]
        public virtual decimal TrnAmount { get; set; }

        /// <summary>
        /// TrnCcy.
        /// </summary>
        public virtual Currency TrnCcy { get; set; }

        /// <summary>
        /// CntrvAmount.
        /// </summary>

        [AmountForCurrency("CntrvCcy")]
        public virtual decimal CntrvAmount { get; set; }


        /// <summary>
        /// TrnDate
        /// </summary>
        [Display(Name = nameof(SR.TrnDate), ResourceType = typeof(SR))]
        public virtual DateTime? TrnDate { get; set; }


        /// <summary>
        /// CntrvCcy.
        /// </summary>
        public virtual Currency CntrvCcy { get; set; }

        /// <summary>
        /// Reasons.
        /// </summary>
        public virtual string Reasons { get; set; }

        /// <summary>
        /// Purpose Type
        /// </summary>
        public virtual PaymenttTransferPurposeType Purpose { get; set; }

        /// <summary>
        /// ECO Type
        /// </summary>
        public virtual EconomicType EconomicType { get; set; }

        /// <summary>
        /// CountryType
        /// </summary>
        public virtual Country Country { get; set; }

        /// <summary>
        /// A plain bool with no attributes, so a new instance starts with false.
        /// </summary>
        public virtual bool InstructionPriority { get; set; }


        #endregion
    }
}
