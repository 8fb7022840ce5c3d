/*
 * Extends maturity dates with two day-count bases, reusing the base NHibernate mapping and
 * validator through generic subclasses that add no members of their own.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using NHibernate.Mapping.ByCode.Conformist;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR))]
    public class TrnInterestMaturityDates : TrnMaturityDates
    {
        public virtual DayCountBasis CalcBasis { get; set; }
        public virtual DayCountBasis AccrIntBasis { get; set; }
    }

    public class TrnInterestMaturityDatesNHibMap : TrnMaturityDatesNHibMap<TrnInterestMaturityDates> {}

    public class TrnInterestMaturityDatesValidator : TrnMaturityDatesValidator<TrnInterestMaturityDates> {}
}
