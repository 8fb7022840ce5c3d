/*
 * Exposes the configured machine identifier as a read-only integer.
 */
namespace MiroLin.BL.Config
{
	public interface IBaseConfig
	{
		int MachineId { get; }
	}
}
