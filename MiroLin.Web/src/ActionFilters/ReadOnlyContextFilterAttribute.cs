using System;
using System.Web.Mvc;
using MiroLin.BL;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Opens a read-only session context only for actions marked with ReadOnlyContextAttribute.
	/// Other actions pass through untouched.
	/// </summary>
	public sealed class ReadOnlyContextFilterAttribute : ActionFilterAttribute
	{
		/// <summary>
		/// Called before the action method is invoked.
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public override void OnActionExecuting( ActionExecutingContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}

			// The inherit flag is true, so a marker declared on an overridden action in a base
			// class also counts.
			if( filterContext.ActionDescriptor.GetCustomAttributes( typeof(ReadOnlyContextAttribute), true ).Length > 0 )
			{
				IocContainer.Get<IOprnContext>().AddContext<SesionContext>( 0, false );
			}
		}
	}
}
