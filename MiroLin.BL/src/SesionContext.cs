/*
 * Enum with a single member, ReadOnly, at zero.
 */
namespace MiroLin.BL
{
	public enum SesionContext
	{
		ReadOnly = 0
	}
}
