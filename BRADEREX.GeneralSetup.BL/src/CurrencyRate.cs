using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.CurrencyRate), typeof(SR))]
    [ClassId("E3C6F970-71D9-46D9-8FDD-62E8E10B8A23")]
    [EntityCategory(typeof(MarketDataCategoryStp),
        EntityUsage.AllPossible, false, 30)]
    public class CurrencyRate : EntityVersioned<int>
    {
        /// <summary>
        /// Six decimal places, shared by the column mapping, the displayed decimals and the
        /// rounding of Avg.
        /// </summary>
        public const byte SCALE = 6;

        /// <summary>
        /// Null until Avg is assigned; while null, Avg is computed from Ask and Bid.
        /// </summary>
        private decimal? _avgCalc;

        public virtual Currency CurrFrom { get; set; }
        public virtual Currency CurrTo { get; set; }
        public virtual DateTime RateDate { get; set; }
        public virtual QuotationPlace QuotationPlace { get; set; }

        /// <summary>
        /// Ask rate is the amount that the seller of the currency will accept to exchange it for.
        /// When you buy a foreign currency from your bank it offers you the ask rate. 
        /// This is the rate that the customer asks the bank for when they are buying currency.
        /// </summary>
        /// <value>
        /// The ask.
        /// </value>
        public virtual decimal Ask { get; set; }
        /// <summary>
        /// Bid rate is the amount the bank will offer to buy a currency from you.
        /// When you sell foreign currency that you have, you will receive the bid rate.
        /// This is the rate that the customer bids to get from the bank when selling currency.
        /// </summary>
        /// <value>
        /// The bid.
        /// </value>
        public virtual decimal Bid { get; set; }

        /// <summary>
        /// Avg rate 
        /// </summary>
        public virtual decimal Avg
        {
            // Example: Ask 1.1000005 and Bid 1.1000000 average to 1.10000025, which rounds away
            // from zero to 1.100000 at six places.
            get
            {
                if (!_avgCalc.HasValue)
                    return decimal.Round((Ask + Bid) / 2, SCALE, MidpointRounding.AwayFromZero);
                else
                    return _avgCalc.GetValueOrDefault();
            }
            // Once set, the stored value wins over the Ask/Bid midpoint, even if Ask or Bid change
            // later.
            set
            {
                _avgCalc = value;
            }
        }
    }
}
