/*
 * Gives an object a single read-write boolean flag, IsDebit.
 */
namespace MiroLin.BL.Direction
{
	public interface IDirection
	{
		bool IsDebit { get; set; }
	}
}
