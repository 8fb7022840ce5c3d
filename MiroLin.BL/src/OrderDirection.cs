/*
 * Sort order stored in a byte, where Asc is 0 and so is the default.
 */
namespace MiroLin.BL
{
	public enum OrderDirection : byte
	{
		Asc = 0,
		Desc = 1
	}
}
