/*
 * Exposes a single integer setting through the read-only Value property.
 */
namespace MiroLin.BL.DB
{
	public interface ISqlInMaxSizeSetting
	{
		int Value { get; }
	}
}
