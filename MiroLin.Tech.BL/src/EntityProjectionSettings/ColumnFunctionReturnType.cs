/*
 * Byte-backed return types numbered by declaration order, String 0 to Long 5, so reordering
 * changes the stored numbers.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum ColumnFunctionReturnType : byte
{
	String,
	Integer,
	Decimal,
	Bool,
	Date,
	Long
}
