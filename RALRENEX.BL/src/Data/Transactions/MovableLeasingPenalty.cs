/*
 * Declares the penalty entity of a movable leasing deal, along with its NHibernate mapping and its
 * validator, all of which take their behaviour from generic penalty bases; the mapping only passes
 * the prefix "ML" to its base.
 */
using NHibernate.Mapping.ByCode.Impl;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
    [ClassId("DA1E7287-C1D4-4D09-8770-1CB14FB7069F")]
    [DisplayResource(typeof(SR))]
    public class MovableLeasingPenalty : PenaltyBase<MovableLeasing>
    {

    }

    public class MovableLeasingPenaltyNhibMap : PenaltyBaseNhibMap<MovableLeasingPenalty, MovableLeasing>
    {
        public MovableLeasingPenaltyNhibMap() : base("ML")
        {
        }
    }

    public class MovableLeasingPenaltyValidator : PenaltyBaseValidator<MovableLeasingPenalty, MovableLeasing>
    {

    }
}
