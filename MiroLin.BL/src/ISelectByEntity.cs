/*
 * An entity that exposes a read-only Name.
 */
namespace MiroLin.BL
{
	public interface ISelectByEntity : IEntity
	{
		string Name { get; }
	}
}
