/*
 * Holds a user's CultureInfo and a constant-localization flag, and lists the supported cultures by
 * locale ID.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace MiroLin.BL.Localization
{
	public interface IUserLocalization
	{
		CultureInfo CultureInfo { get; set; }

		bool UseLocalizationConst { get; }
	}

	/// <summary>
	/// Values are Windows locale IDs, for example 1033 is en-US and 2070 is pt-PT, so a member cast
	/// to int can be passed to new CultureInfo(int).
	/// </summary>
	public enum LocalCultureEnum
	{
		[Display(Name = "Catalan", ResourceType = typeof(SR))]
		Catalan = 1027,
		[Display(Name = "English", ResourceType = typeof(SR))]
		English = 1033,
		[Display(Name = "Spanish", ResourceType = typeof(SR))]
		Spanish = 1034,
		[Display(Name = "French", ResourceType = typeof(SR))]
		French = 1036,
		[Display(Name = "Italian", ResourceType = typeof(SR))]
		Italian = 1040,
		[Display(Name = "Portuguese", ResourceType = typeof(SR))]
		Portuguese = 2070
	}
}
