using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Runs before each action it decorates and resets the cached trees for the current user when
	/// the request is a POST, so a form post never leaves a stale tree behind.
	/// </summary>
	public sealed class ClearTreeOnPostActionAttribute : FilterAttribute, IActionFilter
	{
		#region IActionFilter Members

		/// <summary>
		/// Called after the action method is invoked.
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action result.
		/// </param>
		public void OnActionExecuted( ActionExecutedContext filterContext )
		{
		}

		/// <summary>
		/// Called before the action method is invoked.
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public void OnActionExecuting( ActionExecutingContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( "filterContext" );
			}

			// The comparison is ordinal and case-sensitive, so only an exact "POST" request type
			// triggers the reset.
			if( String.CompareOrdinal(filterContext.HttpContext.Request.RequestType, "POST") == 0 )
			{
					// The reset is keyed by the user's identity name, so only that user's cached
					// trees are cleared.
					TreeCacheReseter.ResetCacheForUser(filterContext.HttpContext.User.Identity.Name);
			}
		}

		#endregion
	}
}
