/*
 * Exposes a single parameterless Configure method.
 */
namespace MiroLin.BL.Modularity
{
	public interface IBLModuleConfigure
	{
		void Configure();
	}
}
