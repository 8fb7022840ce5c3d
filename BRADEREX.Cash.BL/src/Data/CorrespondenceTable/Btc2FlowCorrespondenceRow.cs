/*
 * Defines one row of a Btc2FlowCorrespondence, which links a bank statement type to a flow code.
 * The row also carries flags for where it applies, whether a fee is generated, and a discrepancy
 * tolerance given as an amount, a currency and a percentage flag. The mapping extends the base
 * single-correspondence map with a read-write cache. The validator limits the group capacity and
 * checks that a nonzero tolerance is usable.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    [ClassId("0CAC5570-EAEB-44DB-BD3B-BBBA7CA36B3F")]
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(Cash.BL.SR))]
    [DisplayEntityName("Btc2FlowSingleCorrespondence", typeof(Cash.BL.SR))]
    public class Btc2FlowCorrespondenceRow : BaseSingleCorrespondenceTable<Btc2FlowCorrespondence, BnkStatementType, BRADEREX.Cash.BL.Setup.FlowCode>, BRADEREX.Cash.BL.Setup.IIntCashDiscrLimWithCur
    {
        #region Properties

        /// <summary>
        /// Applicability in reconciliation and in generation, plus the row's correspondence type.
        /// Btc2FlowCorrespondenceValidator only checks the flow codes of rows whose type is
        /// Generation.
        /// </summary>
        public virtual CorrespondenceApplicabilityRec ApplicableInRec { get; set; }
        public virtual CorrespondenceApplicabilityGen ApplicableInGen { get; set; }
        public virtual CorrespondenceType CorrespondenceType { get; set; }

        /// <summary>
        /// Whether the fee should be generated during the reconciliation process 
        /// </summary>
        public virtual bool GenerateFee { get; set; }

        /// <summary>
        /// Difference tolerance currency
        /// </summary>
        public virtual BRADEREX.GeneralSetup.BL.Currency DiscrCurrency { get; set; }

        /// <summary>
        /// Difference tolerance amount
        /// </summary>
        [AmountForCurrencyAttribute("DiscrCurrency")]
        public virtual decimal DiscrAmount { get; set; }

        /// <summary>
        /// Whether the difference tolerance is a percentage
        /// </summary>
        public virtual bool DiscrIsPercentage { get; set; }

        #endregion Properties
    }

    public class Btc2FlowCorrespondenceRowNhibMap : BaseSingleCorrespondenceTableNhibMap<Btc2FlowCorrespondenceRow, Btc2FlowCorrespondence, BRADEREX.GeneralSetup.BL.BnkStatementType, BRADEREX.Cash.BL.Setup.FlowCode>
    {
        public Btc2FlowCorrespondenceRowNhibMap()
            : base()
        {
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

    public class Btc2FlowCorrespondenceRowValidator : ValidationDefEx<Btc2FlowCorrespondenceRow>
    {
        public Btc2FlowCorrespondenceRowValidator()
        {
            // Caps each correspondence group at 10 right-hand rows; the upper bound is passed as
            // maxGrCapacity + 1, while the message shows 10.
            byte maxGrCapacity = 10;//Max 10 right DB rows in 1 Corr group!!!
            Define(x => x.MaxGroupCapacity)
                .Whitih(1, maxGrCapacity + 1)
                .WithMessage(string.Format(MiroLin.Tech.BL.SR.ValidationErrGroupCapacityShouldBeBetween, maxGrCapacity));
            ValidateInstance.By((row, validationContext) =>
            {
                var isValid = true;

                // A zero tolerance means no tolerance, so neither the currency nor the sign check
                // runs. Example: DiscrAmount 0 with no currency passes.
                if (row.DiscrAmount != decimal.Zero)
                {
                    // A fixed-amount tolerance needs a currency, but a percentage does not.
                    // Example: amount 5, no currency, not a percentage, fails on DiscrCurrency.
                    if (row.DiscrCurrency == null && !row.DiscrIsPercentage)
                    {
                        isValid = false;

                        validationContext.AddInvalid<Btc2FlowCorrespondenceRow, BRADEREX.GeneralSetup.BL.Currency>(
                            SR.Val_CurShouldBeDefined, r => r.DiscrCurrency);
                    }
                    // This runs separately from the currency check, so amount -3 with no currency
                    // and no percentage reports both errors.
                    if (row.DiscrAmount < decimal.Zero)
                    {
                        isValid = false;

                        validationContext.AddInvalid<Btc2FlowCorrespondenceRow, decimal>(
                            SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
                    }
                }

                return isValid;
            });
        }
    }
}
