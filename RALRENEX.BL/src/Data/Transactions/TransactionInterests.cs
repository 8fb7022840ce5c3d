/*
 * Holds a transaction's interest settings as a component: calculation mode, flags, maturity dates
 * and three rate sets for the main, broken-beginning and broken-end periods. The getters for the
 * maturity dates and the rate sets create an empty instance on first read when the backing field
 * is null. Callers therefore never read null from them, although a setter can store null until the
 * next read replaces it.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR))]
    public class TransactionInterests : Cmp
    {
        private TrnInterestMaturityDates _maturityDates;
        private TrnRates _rates, _brokenBeginningRates, _brokenEndRates;

        public virtual InterestsCalculationMode CalculationMode
        {
            get;
            set;
        }
        public virtual bool OPMinusAmort
        {
            get;
            set;
        }
        public virtual bool IsCapitalized
        {
            get;
            set;
        }
        public virtual bool IsGlobal
        {
            get;
            set;
        }
        public virtual TrnInterestMaturityDates MaturityDates
        {
            get
            {
                return _maturityDates ?? (_maturityDates = new TrnInterestMaturityDates());
            }
            set
            {
                _maturityDates = value;
            }
        }
        public virtual TrnRates Rates
        {
            get
            {
                return _rates ?? (_rates = new TrnRates());
            }
            set
            {
                _rates = value;
            }
        }

        /// <summary>
        /// BrokenAtBeginning and BrokenAtEnd are independent flags; the matching rate objects still
        /// exist and are compared whatever these flags hold.
        /// </summary>
        public virtual bool BrokenAtBeginning
        {
            get;
            set;
        }

        public virtual bool BrokenAtEnd
        {
            get;
            set;
        }

        public virtual TrnRates BrokenBeginningRates
        {
            get
            {
                return _brokenBeginningRates ?? (_brokenBeginningRates = new TrnRates());
            }
            set
            {
                _brokenBeginningRates = value;
            }
        }

        public virtual TrnRates BrokenEndRates
        {
            get
            {
                return _brokenEndRates ?? (_brokenEndRates = new TrnRates());
            }
            set
            {
                _brokenEndRates = value;
            }
        }
    }
}
