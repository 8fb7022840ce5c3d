/*
 * Contract for repositories offering DeleteWithException on an entity keyed by TId.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL
{
	public interface IRepositoryWithExceptionalDelete<T, TId> where T : IEntity<TId>
	{
		void DeleteWithException(T entity);
	}
}
