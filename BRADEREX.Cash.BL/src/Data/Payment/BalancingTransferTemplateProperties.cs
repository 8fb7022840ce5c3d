/*
 * Holds a balancing transfer template's amounts, currencies, date, reasons and classification as
 * one embedded group, maps it as an NHibernate component and validates it. The amount attributes
 * tie TrnAmount to TrnCcy and CntrvAmount to CntrvCcy by property name. The map gives explicit
 * names, CNTVCCY and ECOTYPE, only to CntrvCcy and EconomicType. The validator caps Reasons at 140
 * characters and requires TrnAmount to be strictly above zero, so 0 and any negative amount fail,
 * while CntrvAmount is not checked here.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferTemplateProperties : Cmp
    {
        #region Properties

        [Display(Name = "TrnAmount", ResourceType = typeof(SR))][AmountForCurrency(nameof(TrnCcy))]
        public virtual decimal TrnAmount { get; set; }
        public virtual Currency TrnCcy { get; set; }
        [AmountForCurrency(nameof(CntrvCcy))]
        public virtual decimal CntrvAmount { get; set; }
        [Display(Name = "TrnDate", ResourceType = typeof(SR))]
        public virtual DateTime? TrnDate { get; set; }
        public virtual Currency CntrvCcy { get; set; }
        public virtual string Reasons { get; set; }
        public virtual EconomicType EconomicType { get; set; }
        public virtual Country Country { get; set; }
        public virtual TreasuryPurposeType Purpose { get; set; }

        public virtual bool InstructionPriority { get; set; }

        #endregion

    }
    public class BalancingTransferTemplatePropertiesNHibMap : ComponentMapping<BalancingTransferTemplateProperties>
    {
        public BalancingTransferTemplatePropertiesNHibMap()
        {
            this.BasePropName(x => x.CntrvCcy, "CNTVCCY");
            this.BasePropName(x => x.EconomicType, "ECOTYPE");
        }
    }
    public class BalancingTransferTemplatePropertiesValidator : ValidationDefEx<BalancingTransferTemplateProperties>
    {
        public BalancingTransferTemplatePropertiesValidator()
        {
            Define(e => e.Reasons).MaxLength(140);
            DefineComparison(x => x.TrnAmount).Compare(Relation.GreaterThan, decimal.Zero);
        }
    }
}
