using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Logging;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Writes debug lines around each action and result, and drives the controller logger's timing
	/// and logging.
	/// </summary>
	public sealed class LogActionFilterAttribute : ActionFilterAttribute
	{
		private static ILogger _log;

		/// <summary>
		/// Called before the action method is invoked.
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		[SuppressMessage( "Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Pattern" )]
		public override void OnActionExecuting( ActionExecutingContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}

			Log( "OnActionExecuting", filterContext );

			// The countdown starts after the entry log line, so the time spent writing that line
			// is not part of the measured span.
			IocContainer.Get<IControllerLogger>().StartCountdown();
		}

		/// <summary>
		/// Called after the action method is invoked.
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action result.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public override void OnActionExecuted( ActionExecutedContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}

			// The controller logger records the action's outcome first, and the session may be
			// cleared afterwards.
			IocContainer.Get<IControllerLogger>().Log( filterContext );

			// A functional-rights denial that no one handled leaves the session to be cleared, but
			// only when no transaction is open, so work in progress is not discarded.
			if( filterContext.Exception is NoFunctionalRightException && !filterContext.ExceptionHandled )
			{
				var helper = IocContainer.Get<ISessionHelper>();
				if( !helper.IsInTransaction )
				{
					helper.Clear();
				}
			}

			Log( "OnActionExecuted", filterContext );
		}

		/// <summary>
		/// Called before the action result executes.
		/// </summary>
		/// <param name="filterContext">
		/// The filter context.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public override void OnResultExecuting( ResultExecutingContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}
			Log( "OnResultExecuting", filterContext );
		}

		/// <summary>
		/// Called after the action result executes.
		/// </summary>
		/// <param name="filterContext">
		/// The filter context.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public override void OnResultExecuted( ResultExecutedContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}

			// This records the result phase, matching the countdown started in OnActionExecuting.
			IocContainer.Get<IControllerLogger>().Log( filterContext );
			Log( "OnResultExecuted", filterContext );
		}

		/// <summary>
		/// The message has the form "&lt;method&gt; - area: 'x', controller: 'y', action: 'z'".
		/// Area comes from DataTokens and not from the route values.
		/// </summary>
		private static void Log( string methodName, ControllerContext filterContext )
		{
			var controller = filterContext.RouteData.Values[ "controller" ];
			var area = filterContext.RouteData.DataTokens[ "area" ];
			var action = filterContext.RouteData.Values[ "action" ];
			var msg = string.Format(
				"{0} - area: '{1}', controller: '{2}', action: '{3}'",
				methodName,
				area,
				controller,
				action );

			var writeLog = filterContext.HttpContext.Application[ "WriteDebugLog" ];
			if( writeLog != null )
			{
				// The cast throws if the application entry is set to something that is not a bool.
				var log = (bool)writeLog;
			}

			// A null User counts as not authenticated, so the user name is bound to the log
			// context only for signed-in requests.
			if( filterContext.HttpContext.User?.Identity.IsAuthenticated ?? false )
			{
				// Writing and binding the log context is serialized on the session storage's
				// SyncRoot.
				lock( IocContainer.Get<IMvcSessionStorage>().SyncRoot )
				{
					var logcontext = IocContainer.Get<ILogContextAppSes>();
					logcontext[ "user" ] = filterContext.HttpContext.User.Identity.Name;
					logcontext.BindToContext();
				}
			}

			// The logger is created lazily and cached in a static field, so every instance and
			// every request share one logger.
			if( _log == null )
			{
				_log = LogTools.GetLogger(typeof(LogActionFilterAttribute));
			}
			if( writeLog == null || (bool)writeLog )
			{
				_log.Debug( msg );
			}
		}
	}
}
