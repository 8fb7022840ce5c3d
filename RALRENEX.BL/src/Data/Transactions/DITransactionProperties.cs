/*
 * Defines the extra properties of a term transaction: a start and end date window plus optional
 * FinLine currency-conversion settings. The mapping class gives two properties fixed column names
 * and stores the rate at six decimals. The validator rejects a start date before the transaction
 * date. The tree comparer puts the dates in the main group and gathers the four FinLine fields
 * into their own group, placed ahead of the base class's other group.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace RALRENEX.BL.Data.Transactions
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.Transaction;
    using MiroLin.BL;
    using SR = RALRENEX.BL.SR;
    using MiroLin.BL.Localization;

    [MiroLin.BL.Localization.DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class DITransactionProperties : TransactionProperties
    {
        /// <summary>
        /// Start date of transation
        /// </summary>
        public virtual DateTime StartDate { get; set; } = DateTimeHelper.UtcNow;

        /// <summary>
        /// End date of transaction
        /// </summary>
        public virtual DateTime EndDate { get; set; } = DateTimeHelper.UtcNow.AddMonths(1);

        /// <summary>
        /// Transaction has FinLine Contract.
        /// </summary>
        public virtual bool HasFinLine { get; set; } = false;
        /// <summary>
        /// Converts from one currency to another using FLConversionRate
        /// </summary>
        public virtual bool FinLineConversion { get; set; } = false;
        /// <summary>
        /// Quotation Place of currency to convert from.
        /// </summary>
        public virtual QuotationPlace FinLineQP { get; set; }
        /// <summary>
        /// FinLineQP/FinLineCurrency2
        /// </summary>
        public virtual decimal FinLineRate { get; set; } = 1;
    }

    #region NHibernate Map
    public class DITransactionPropertiesNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<DITransactionProperties>
    {
        public DITransactionPropertiesNHibMap()
        {
            // Only these two properties get explicit column names here.
            this.BasePropName(t => t.FinLineQP, "FNLINEQP");
            this.BasePropName(t => t.FinLineConversion, "FNLN_CNVRSN");
            // The rate column has scale 6, so the stored value keeps six decimal places.
            Property(entity => entity.FinLineRate, map => map.Scale(6));
        }
    }
    #endregion

    #region Validation
    public class DITransactionPropertiesValidator : TransactionPropertiesValidator<DITransactionProperties>
    {
        public DITransactionPropertiesValidator()
        {
            // Fails only when StartDate is strictly earlier than TrnDate, so equal dates pass. For
            // example, with TrnDate 10 March, a StartDate of 10 March is valid, while 9 March adds
            // the error against StartDate. EndDate is not checked.
            ValidateInstance.By((props, validationContext) =>
            {
                var valid = true;
                if (props.StartDate < props.TrnDate)
                {
                    valid = false;
                    validationContext.AddInvalid<DITransactionProperties, DateTime>(SR.ErrorStartDateLessThanTrnDate, a => a.StartDate);
                }
                return valid;
            });
        }
    }

    #endregion

    #region Tree Comparers

    public class DITransactionPropertiesTreeComparer : TransactionPropertiesTreeComparer<DITransactionProperties>
    {
        protected override void Init()
        {
            // The base groups are built first so the FinLine group can then be positioned relative
            // to them.
            base.Init();

            var currFinLineGrp = new MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<DITransactionProperties>();
            AddPropsToFinLineGrp(currFinLineGrp);
            // Places the FinLine group ahead of the other group in comparison order.
            AddBeforeOtherGroup(currFinLineGrp);
        }

        protected override void AddPropsToMainGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<DITransactionProperties> mainAmtGrp)
        {
            if (mainAmtGrp == null)
                throw new ArgumentNullException(nameof(mainAmtGrp));

            // The start and end dates are added before the base main-group properties, so they
            // come first within that group.
            mainAmtGrp.AddProperty(e => e.StartDate);
            mainAmtGrp.AddProperty(e => e.EndDate);
            base.AddPropsToMainGrp(mainAmtGrp);
        }

        /// <summary>
        /// Static and separate from the main group so that all four FinLine fields compare together
        /// as one block.
        /// </summary>
        protected static void AddPropsToFinLineGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<DITransactionProperties> finLineGrp)
        {
            if (finLineGrp == null)
                throw new ArgumentNullException(nameof(finLineGrp));

            finLineGrp.AddProperty(e => e.HasFinLine);
            finLineGrp.AddProperty(e => e.FinLineConversion);
            finLineGrp.AddProperty(e => e.FinLineRate);
            finLineGrp.AddProperty(e => e.FinLineQP);
        }
    }

    #endregion

}
