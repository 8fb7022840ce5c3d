/*
 * Carries the properties shared by payment transfers on top of the general transaction properties.
 * These cover rate data for currency conversion, descriptive text, classification, fee allocation
 * and the fee account. Every property is virtual and auto-implemented, which lets NHibernate build
 * proxies. The validator, mapping and tree comparers in this namespace work on these same
 * properties.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL.Validation.Editability;
using NHibernate.Validator.Engine;
using System;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferBaseProperties
        : TransactionProperties, IPaymentTransferPropertiesBase, ICurrencyRateContainer<PaymentTransferBaseProperties>
    {
        /// <summary>
        /// The display name is read from the general setup resources under the key QuotationPlace.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "QuotationPlace", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual QuotationPlace QP
        {
            get;
            set;
        }

        public virtual DateTime? RateDate
        {
            get;
            set;
        }

        public virtual decimal AppliedRate
        {
            get;
            set;
        }

        /// <summary>
        /// The validator limits this to 35 characters and Reasons to 140.
        /// </summary>
        public virtual string Reference
        {
            get;
            set;
        }

        public virtual string Reasons
        {
            get;
            set;
        }

        public virtual BRADEREX.GeneralSetup.BL.EconomicType.EconomicType EconomicType
        {
            get;
            set;
        }

        public virtual Country Country
        {
            get;
            set;
        }

        public virtual bool InstructionPriority
        {
            get;
            set;
        }

        /// <summary>
        /// Each new instance gets its own origin object, so Origin is not null on a freshly created
        /// object.
        /// </summary>
        public virtual PaymentTransferCashFlowOrigin Origin
        {
            get;
            set;
        } = new PaymentTransferCashFlowOrigin(3);

        public virtual AllocationOfFeesType AllocationOfFees
        {
            get;
            set;
        }
        
        /// <summary>
        /// This must stay empty when AllocationOfFees is None or Beneficiary, and when set it must
        /// be a main identifier; the properties validator enforces both.
        /// </summary>
        public virtual BankAccountIdentifierC FeeAccID
        {
            get;
            set;
        }
    }
}
