/*
 * Gives an object a single settable boolean flag, IsForFilter.
 */
namespace MiroLin.BL
{
	public interface IServiceColumn
	{
		bool IsForFilter { get; set; }
	}
}
