/*
 * Enumerates decimal-place choices stored in a byte: 0 and the values 254 and 255 are modes
 * labelled through resource keys, and 1 to 9 are fixed counts labelled with literal digits.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;

namespace MiroLin.BL.Attributes
{	
	public enum StructDecimalNumbers : byte
	{
		/// <summary>
		/// Entries that set ResourceType have Name read by DataAnnotations as a resource key, while
		/// the digit entries below carry their display text directly.
		/// </summary>
		[Display(Name = "StructDecimalNumbers_AllSignificant", ResourceType = typeof(SR))]
		All = 0,
		[Display(Name = "1")]
		_01 = 1,
		[Display(Name = "2")]
		_02 = 2,
		[Display(Name = "3")]
		_03 = 3,
		[Display(Name = "4")]
		_04 = 4,
		[Display(Name = "5")]
		_05 = 5,
		[Display(Name = "6")]
		_06 = 6,
		[Display(Name = "7")]
		_07 = 7,
		[Display(Name = "8")]
		_08 = 8,
		[Display(Name = "9")]
		_09 = 9,
		/// <summary>
		/// ByCurrency and AsDecimal take 254 and 255, the top of the byte range, so no member uses
		/// 10 to 253.
		/// </summary>
		[Display(Name = "StructDecimalNumbers_ByCurrency", ResourceType = typeof(SR))]
		ByCurrency = 254,
		[Display(Name = "StructDecimalNumbers_AsDecimal", ResourceType = typeof(SR))]
		AsDecimal = 255
	}
}
