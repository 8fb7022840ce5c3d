/*
 * Base for converters that turn a debit flag or a signed amount into a direction symbol and build
 * display strings from amount, symbol and currency. Subclasses supply the two symbols and the
 * decimal formatting; the public methods here combine them, with a debit mapped to the expense
 * symbol and a credit to the income symbol.
 */
using System;
using MiroLin.BL.EntityConfiguration;

namespace MiroLin.BL.Direction
{
    public abstract class BaseDirectionConverter: IDirectionConverter
    {
        public abstract string GetDirectionIncomeSymbol();

        public abstract string GetDirectionExpenseSymbol();

        public abstract string GetTrxDirectionEnumValue(byte value);

        protected abstract string GetDecimalString(decimal? amount, byte? currencyNumAfterComma = null);

        protected abstract IEntity<long> GetPublicUserProfileImpl();

        public string BoolToSymbol(bool isDebit) => isDebit ? GetDirectionExpenseSymbol() : GetDirectionIncomeSymbol();

        /// <summary>
        /// Only property names ending in IsDebit are rewritten, and the match is culture-sensitive
        /// with the invariant culture rather than ordinal. On success isDebit becomes "false" for
        /// the income symbol or "true" for the expense symbol; otherwise it is left unchanged and
        /// false is returned. If both symbols were equal, the income branch would win.
        /// </summary>
        public bool TryConvertSymbolToDirection(string propertyName, ref string isDebit)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            if (isDebit == null)
            {
                throw new ArgumentNullException(nameof(isDebit));
            }

            if (propertyName.EndsWith("IsDebit", StringComparison.InvariantCulture) &&
                isDebit.Equals(this.GetDirectionIncomeSymbol(), StringComparison.InvariantCulture))
            {
                isDebit = false.ToString().ToLowerInvariant();
                return true;
            }

            if (propertyName.EndsWith("IsDebit", StringComparison.InvariantCulture) &&
                isDebit.Equals(this.GetDirectionExpenseSymbol(), StringComparison.InvariantCulture))
            {
                isDebit = true.ToString().ToLowerInvariant();
                return true;
            }

            return false;
        }

        private static string FormattedAmountWithDirectionAndCurrency(
            string decimalString, string directionSymbol, string currencyCode) =>
            decimalString + " " + directionSymbol + " " + currencyCode;

        public string GetFormattedAmountWithDirectionSymbolJSON(decimal? amount, bool isDebit, string currId,
            byte? currDec)
        {
            // A blank currency becomes three spaces, so the output still has a currency slot.
            string currValue = string.IsNullOrWhiteSpace(currId) ? "   " : currId;
            // Debit amounts report order "first" and others "last"; the value text itself is
            // always amount, symbol, currency.
            string directionOrder = isDebit ? "first" : "last";

            string decimalString = GetDecimalString(amount, currDec);
            string directionSymbol = BoolToSymbol(isDebit);

            return "{ \"value\":\"" +
                   FormattedAmountWithDirectionAndCurrency(decimalString, directionSymbol, currValue) +
                   "\", \"direction\":\"" + directionSymbol + "\",\"amount\":\"" + decimalString +
                   "\", \"currency\":\"" + currValue + "\", \"order\":\"" + directionOrder + "\" }";
        }

        public string GetFormattedAmountWithDirectionSymbol(
            decimal? amount, bool isDebit, string currId, byte? currDec)
        {
            string currValue = string.IsNullOrWhiteSpace(currId) ? "   " : currId;

            string decimalString = GetDecimalString(amount, currDec);
            string directionSymbol = BoolToSymbol(isDebit);

            return FormattedAmountWithDirectionAndCurrency(decimalString, directionSymbol, currValue);
        }

        /// <summary>
        /// The number is formatted from the absolute value, and the sign picks the symbol: -5 gives
        /// expense, +5 gives income, and isOpposite swaps them, so -5 with isOpposite gives income.
        /// Zero returns the bare number with no symbol.
        /// </summary>
        public string GetAmountWithDirectionSymbol(decimal amount, bool isOpposite = false)
        {
            string decimalString = GetDecimalString(Math.Abs(amount));

            if (amount == decimal.Zero)
            {
                return decimalString;
            }

            decimal val = amount * (isOpposite ? -1 : 1);

            return decimalString + " " + (val > decimal.Zero ? this.GetDirectionIncomeSymbol() : this.GetDirectionExpenseSymbol());
        }
    }
}
