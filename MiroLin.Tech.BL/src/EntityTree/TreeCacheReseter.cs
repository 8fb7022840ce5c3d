/*
 * Forwards each per-user or per-entity cache reset to every ITreeCacheReseter the IoC container
 * returns, in the order it returns them.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityTree;

/// <summary>Clears the cached trees through every registered ITreeCacheReseter.</summary>
public static class TreeCacheReseter
{
	public static void ResetCacheForUser(string userCode)
	{
		foreach (var reseter in IocContainer.GetAll<ITreeCacheReseter>()) reseter.ResetCacheForUser(userCode);
	}

	public static void ResetCacheForEntity(Type entityType)
	{
		foreach (var reseter in IocContainer.GetAll<ITreeCacheReseter>()) reseter.ResetCacheForEntity(entityType);
	}
}
