using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.UI;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.Controllers;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class CustomOutputCacheFilterAttribute : OutputCacheAttribute
	{
		private const string CACHE_ID_KEY = "__OutputCacheKey";

		public const string CACHE_BY_USER = "user";
		public const string CACHE_BY_CONTROLLER = "controllername";
		public const string CACHE_BY_USER_AND_CONTROLLER = "user;controllername";

		/// <summary>
		/// The duration comes from a setting; zero or less turns the per-user cache handling off.
		/// </summary>
		public CustomOutputCacheFilterAttribute()
		{
			Duration = IocContainer.Get<OutputCacheDurationSetting>().Value;
		}

		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			base.OnActionExecuting(filterContext);

			// Base runs first so the standard output-cache setup still happens when the duration
			// is zero.
			if (Duration <= 0)
				return;

			var context = filterContext.RequestContext.HttpContext.ApplicationInstance.Context;

			// cache id
			var userName = context.User.Identity.Name;
			// The key joins area, controller and action, so identical names in different areas get
			// distinct entries.
			var controllerName = $"{(filterContext.Controller as MiroLin.Web.Controllers.BaseController.IxnedorBaseController)?.ControllerArea}_{filterContext.ActionDescriptor.ControllerDescriptor.ControllerName}_{filterContext.ActionDescriptor.ActionName}";
			// Parameters are joined as "[name, value]" pairs, so every distinct argument set gets
			// its own cache id.
			var actionParameters = string.Join<KeyValuePair<string, object>>("_", filterContext.ActionParameters);
			// Example: user "ann", area "R", controller "Sales", action "List", id 5 gives
			// "ann_R_Sales_List_[id, 5]".
			var cacheId = $"{userName}_{controllerName}_{actionParameters}";

			// invalidate this cache id
			CacheDependencyManager.Instance.InvalidateDependency(userName, cacheId);

			// reset cache id (register this action execution - because you request resource this way)
			context.Items[CACHE_ID_KEY] = cacheId;
		}

		public override void OnActionExecuted(ActionExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			var context = filterContext.RequestContext.HttpContext.ApplicationInstance.Context;

			// The key exists only when caching is active, so zero-duration requests add no
			// dependency.
			if (context.Items.Contains(CACHE_ID_KEY))
			{
				var userName = context.User.Identity.Name;
				var cacheId = (string)context.Items[CACHE_ID_KEY];
				var dependency = CacheDependencyManager.Instance.GetCacheDependency(userName, cacheId);

				// Tying the output to this dependency lets invalidation evict the cached page.
				context.Response.AddCacheDependency(dependency);
			}

			base.OnActionExecuted(filterContext);
		}
	}

	/// <summary>
	/// Dependency with no files, changed only when Invalidate is called; its unique id is the cache
	/// id.
	/// </summary>
	public class ExplicitCacheDependency : CacheDependency
	{
		private readonly string _uniqueId;

		public ExplicitCacheDependency(string uniqueId) : base(new string[0])
		{
			_uniqueId = uniqueId;
		}

		public override string GetUniqueID()
		{
			return _uniqueId;
		}

		public void Invalidate()
		{
			// Notifying the change evicts every cached entry that depends on it.
			NotifyDependencyChanged(this, EventArgs.Empty);
		}
	}

	public sealed class CacheDependencyManager
	{
		#region Instance

		/// <summary>
		/// Single process-wide registry; its own instance is the lock object.
		/// </summary>
		public static CacheDependencyManager Instance { get; } = new CacheDependencyManager();

		#endregion Instance

		/// <summary>
		/// Keyed by user, then by cache id. A null user name makes the dictionary throw.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, ExplicitCacheDependency>> _dependenciesByUser = new Dictionary<string, Dictionary<string, ExplicitCacheDependency>>();

		private CacheDependencyManager()
		{
		}

		/// <summary>
		/// Creates new ExplicitCacheDependencies if dependency with the key doesn't exists yet.
		/// If it exists, old dependency is returned.
		/// </summary>
		/// <param name="user">User to whom the dependency belongs to</param>
		/// <param name="key">Dependency's key</param>
		/// <returns>Dependency that corresponds to the passed parameters</returns>
		public CacheDependency GetCacheDependency(string user, string key)
		{
			ExplicitCacheDependency dep;

			lock (Instance)
			{
				if (!_dependenciesByUser.TryGetValue(user, out var dependencies))
				{
					dependencies = new Dictionary<string, ExplicitCacheDependency>();
					_dependenciesByUser.Add(user, dependencies);
				}

				if (!dependencies.TryGetValue(key, out dep))
				{
					dep = new ExplicitCacheDependency(key);
					dependencies.Add(key, dep);
				}
			}

			return dep;
		}

		/// <summary>
		/// Invalidates and removes the dependency identified by the key. Does nothing if the key doesn't exist.
		/// </summary>
		/// <param name="user">User to whom the dependency belongs to</param>
		/// <param name="key">Dependency's key</param>
		public void InvalidateDependency(string user, string key)
		{
			lock (Instance)
			{
				if (!_dependenciesByUser.TryGetValue(user, out var dependencies))
					return;

				if (!dependencies.TryGetValue(key, out var dependency))
					return;

				dependency.Invalidate();
				// Once invalidated the dependency cannot be reused, so it is disposed and dropped;
				// the next request creates a new one.
				dependency.Dispose();

				dependencies.Remove(key);
			}
		}

		/// <summary>
		/// Invalidates all user's related cache
		/// </summary>
		/// <param name="user">User to whom the dependency belongs to</param>
		public void InvalidateUserCache(string user)
		{
			lock (Instance)
			{
				if (!_dependenciesByUser.TryGetValue(user, out var dependencies))
					return;

				// The dependencies are invalidated but not disposed before the dictionary is
				// cleared.
				foreach (var kvp in dependencies)
					kvp.Value.Invalidate();

				dependencies.Clear();
			}
		}

		/// <summary>
		/// WARNING: use only when certain that it won't hit performance hard - iterates over all users and all their dependencies
		/// </summary>
		public void InvalidateAllUsersCache()
		{
			// The user keys are enumerated while holding the lock.
			lock (Instance)
			{
				foreach (var user in _dependenciesByUser.Keys)
					InvalidateUserCache(user);
			}
		}
	}
}
