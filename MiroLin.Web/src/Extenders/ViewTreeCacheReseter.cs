using System;
using MiroLin.Tech.BL.EntityTree;
using JetBrains.Annotations;

namespace MiroLin.Web.Extenders
{
	/// <summary>
	/// Refreshes cache on entity tree data
	/// </summary>
	[UsedImplicitly]
	public class ViewTreeCacheReseter : ITreeCacheReseter
	{
		/// <inheritdoc/>
		public void ResetCacheForEntity(Type entityType)
		{
			// Entity-type invalidation and per-user invalidation both go to ViewHelper, selected
			// by the argument type.
			ViewHelper.ClearCachedTreeListData(entityType);
		}

		/// <inheritdoc/>
		public void ResetCacheForUser(string userCode)
		{
			ViewHelper.ClearCachedTreeListData(userCode);
		}
	}
}
