using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Not mapped to a table; this is a computed view over rates for each quotation place and
    /// direction.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.CurrencyRateQuote), typeof(SR))]
    [ClassId("020642AD-F4F2-4310-99A8-48428C32EDEB")]
    [LookupEntity(false)]
    [NonMapped]
    [EntityCategory(typeof(MarketDataCategoryStp),
        EntityUsage.AllPossible, false, 31)]
    public class CurrencyRateQuote : EntityVersioned<int>
    {
        public virtual string qpCode { get; set; }
        public virtual string qpDescription { get; set; }
        public virtual int qpId { get; set; }

        public virtual string CurrFromId { get; set; }
        public virtual string CurrToId { get; set; }

        public virtual DateTime? CurrRateDate { get; set; }

        public virtual RateDirection Direction { get; set; }

        /// <summary>
        /// The rate in Direction from CurrFromId to CurrToId.
        /// </summary>
        public virtual decimal CalcRate { get; set; }

        /// <summary>
        /// curs from CurrTo to CurrFrom. Researcher may be interested almost in 2 currency ratios - direct (USDEUR) and oposite (EURUSD).
        /// </summary>
        public virtual decimal CalcRateOpposite { get; set; }

        /// <summary>
        /// Original rate record (exist in DB) while CalcRate = incverse(CalcRateOpposite)
        /// </summary>
        public virtual CurrencyRate OriginalDirectRate { get; set; }
    }
}
