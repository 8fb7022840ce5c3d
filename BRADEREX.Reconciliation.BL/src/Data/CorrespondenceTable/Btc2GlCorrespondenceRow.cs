/*
 * Defines a correspondence row linking bank statement types to GL types, extended with a
 * discrepancy amount that is either a percentage or an amount in a currency. The NHibernate
 * mapping enables read-write caching for rows. The validator bounds group capacity and checks the
 * discrepancy fields. The tree comparer adds the discrepancy fields to the main sort group after
 * the base properties.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using BSR = BRADEREX.GeneralSetup.BL.SR;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Engine;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    [ClassId("3E1D548D-9375-5E18-86C7-3B01D1B69F84")]
    [DisplayResource(typeof(BSR), typeof(SR))]
    [DisplayEntityName("Btc2GlSingleCorrespondence", typeof(SR))]
    public class Btc2GlCorrespondenceRow : BaseSingleCorrespondenceTable<Btc2GlCorrespondence, BnkStatementType, GlType>
    {
        /// <summary>
        /// The amount is tied to the currency held in DiscrCurrency.
        /// </summary>
        [AmountForCurrency("DiscrCurrency")]
        public virtual Decimal DiscrAmount { get; set; }
        public virtual bool DiscrIsPercentage { get; set; }
        public virtual Currency DiscrCurrency { get; set; }
    }

    public class Btc2GlCorrespondenceRowNhibMap : BaseSingleCorrespondenceTableNhibMap<Btc2GlCorrespondenceRow, Btc2GlCorrespondence, BnkStatementType, GlType>
    {
        public Btc2GlCorrespondenceRowNhibMap()
        {
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    public class Btc2GLCorrespondenceRowValidator : ValidationDefEx<Btc2GlCorrespondenceRow>
    {
        public Btc2GLCorrespondenceRowValidator()
        {
            // The bounds passed are 1 and mgc + 1, which is 11, while the message is formatted
            // with 10.
            byte mgc = 10;
            Define(x => x.MaxGroupCapacity).Whitih(1, mgc + 1).WithMessage(string.Format(MiroLin.Tech.BL.SR.ValidationErrGroupCapacityShouldBeBetween
                , mgc.ToStringInvariant()));

            // Checks run only when DiscrAmount is nonzero, so a zero amount passes whatever the
            // currency. A currency is required unless the amount is a percentage. Both errors can
            // be reported at once: an amount of -5 with no currency and no percentage flag adds
            // two entries.
            ValidateInstance.By((row, validationContext) =>
            {
                bool isValid = true;
                if (row.DiscrAmount != decimal.Zero)
                {
                    if (row.DiscrCurrency == null && !row.DiscrIsPercentage)
                    {
                        isValid = false;
                        validationContext.AddInvalid<Btc2GlCorrespondenceRow, Currency>(SR.Val_CurShouldBeDefined, r => r.DiscrCurrency);
                    }

                    if (row.DiscrAmount < decimal.Zero)
                    {
                        isValid = false;
                        validationContext.AddInvalid<Btc2GlCorrespondenceRow, decimal>(SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
                    }
                }

                return isValid;
            });
        }
    }

    public class Btc2GlCorrespondenceRowTreeComparer : BaseSingleCorrespondenceTableTreeComparer<Btc2GlCorrespondenceRow, Btc2GlCorrespondence, BnkStatementType, GlType>
    {
        protected override void ConfigureMainGrp(EntityTreeSortGroup<Btc2GlCorrespondenceRow> mainGrp)
        {
            // The null check runs before the base configuration touches the group.
            if (mainGrp == null) throw new ArgumentNullException(nameof(mainGrp));
            base.ConfigureMainGrp(mainGrp);
            mainGrp.AddProperty(e => e.DiscrCurrency);
            mainGrp.AddProperty(e => e.DiscrAmount);
            mainGrp.AddProperty(e => e.DiscrIsPercentage);
        }
    }
}
