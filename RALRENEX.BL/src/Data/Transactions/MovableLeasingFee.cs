/*
 * Declares the leasing fee entity with its storage mapping, validator and tree comparer, each
 * adding nothing to generic fee base types parameterised by the fee and leasing deal types.
 */
using NHibernate.Mapping.ByCode.Impl;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Cfg.MappingSchema;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Data;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Adds no members; its CashFlow link, used by MovableLeasingBL, comes from the flat fee base
    /// and is cleared there before flows are deleted.
    /// </summary>
    [ClassId("4CD250D1-B52A-4681-9DBB-97284F413E94")]
    [DisplayResource(typeof(SR))]
    public class MovableLeasingFee : FlatFeeBase<MovableLeasing>
    {

    }

    public class MovableLeasingFeeNhibMap : FeeBaseNhibMap<MovableLeasingFee, MovableLeasing>
    {
        /// <summary>
        /// The "ML" prefix is handed to the base mapping for naming this type's storage.
        /// </summary>
        public MovableLeasingFeeNhibMap() : base("ML")
        {
        }
    }

    /// <summary>
    /// Fees are validated by the base fee rules alone.
    /// </summary>
    public class MovableLeasingFeeValidator : FeeBaseValidator<MovableLeasingFee, MovableLeasing>
    {
        public MovableLeasingFeeValidator()
        {
        }
    }

    /// <summary>
    /// Comparison relies entirely on the base flat-fee comparer.
    /// </summary>
    public class MovableLeasingFeeTreeComparer : FlatFeeBaseTreeComparer<MovableLeasingFee, MovableLeasing>
    {
        public MovableLeasingFeeTreeComparer()
        {
        }
    }
}
