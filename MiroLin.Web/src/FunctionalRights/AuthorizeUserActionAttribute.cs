namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Web.Mvc;

	/// <summary>
	/// Performs no authorization of its own; it only chooses between the login challenge and the
	/// denial view.
	/// </summary>
	public sealed class AuthorizeUserActionAttribute : AuthorizeAttribute
	{  
		/// <summary>
		/// Defers to the base check of Users and Roles, so HandleUnauthorizedRequest runs when it fails.
		/// </summary>
		protected override bool AuthorizeCore(System.Web.HttpContextBase httpContext)
		{
			return base.AuthorizeCore(httpContext);
		}
        
		/// <summary>
		/// Anonymous users get the base 401 handling; signed-in users get the AccessDenied view.
		/// </summary>
		protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
		{
			if (filterContext == null) 
				throw new ArgumentNullException(nameof(filterContext));

			if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
			{
				// user isn't logged in
				base.HandleUnauthorizedRequest(filterContext);
			}
			else
			{
				// user is logged in but doesn't have the right role
				filterContext.Result = new ViewResult
				{
					ViewName = DefaultPolicyViolationHandler.VIEW_NAME
				};
			}
		} // method
	}
}
