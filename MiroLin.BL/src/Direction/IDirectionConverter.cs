/*
 * Converts between the boolean debit flag and text symbols, and formats amounts with those symbols
 * as plain text or JSON.
 */
namespace MiroLin.BL.Direction
{
	public interface IDirectionConverter
	{
		string BoolToSymbol(bool isDebit);
		string GetAmountWithDirectionSymbol(decimal amount, bool isOpposite = false);
		/// <summary>
		/// isDebit is a string passed by ref, so the caller's text can be replaced in place while
		/// the bool return reports success.
		/// </summary>
		bool TryConvertSymbolToDirection(string propertyName, ref string isDebit);
		/// <summary>
		/// Nullable amount and currDec let callers pass missing values, and the plain formatting
		/// method takes the same parameters.
		/// </summary>
		string GetFormattedAmountWithDirectionSymbolJSON(decimal? amount, bool isDebit, string currId, byte? currDec);
		string GetFormattedAmountWithDirectionSymbol(decimal? amount, bool isDebit, string currId, byte? currDec);
		string GetDirectionIncomeSymbol();
		string GetDirectionExpenseSymbol();
		string GetTrxDirectionEnumValue(byte value);
	}
}

namespace MiroLin.BL.Direction
{
	/// <summary>Entity whose debit/credit flag is shown and filtered through TConverter.</summary>
	public interface IDirectionConverter<TConverter> where TConverter : IDirectionConverter, new()
	{
	}
}
