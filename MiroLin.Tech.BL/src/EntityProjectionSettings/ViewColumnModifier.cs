/*
 * Byte-backed column modifier flags; None is 0 and each of the eight others takes one bit, so
 * every combination fits in the byte.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

[System.Flags]
public enum ViewColumnModifier : byte
{
	None = 0,
	IsHidden = 0b00000001,
	IsNotApplied = 0b00000010,
	IsRow = 0b00000100,
	IsDecimalReversed = 0b00001000,
	SplitAmountFormattedColumn = 0b00010000,
	IsVertical = 0b00100000,
	IsHiddenWhenEmpty = 0b01000000,
	ShortenDecimal = 0b10000000
}
