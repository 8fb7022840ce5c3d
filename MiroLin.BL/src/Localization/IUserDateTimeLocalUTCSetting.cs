/*
 * Exposes a single read-only flag, ShowAsUTC, for how a user sees date-time values.
 */
namespace MiroLin.BL.Localization
{
	public interface IUserDateTimeLocalUTCSetting
	{
		bool ShowAsUTC { get; }
	}
}
