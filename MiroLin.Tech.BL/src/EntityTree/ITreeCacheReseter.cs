/*
 * Clears cached tree data either for one user code or for one entity type.
 */
using System;

namespace MiroLin.Tech.BL.EntityTree;

public interface ITreeCacheReseter
{
	void ResetCacheForUser(string userCode);
	void ResetCacheForEntity(Type entityType);
}
