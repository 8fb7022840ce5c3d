namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Web;
	using System.Web.Mvc;
	using FluentSecurity;
	using JetBrains.Annotations;
	using MiroLin.Tools;
	using MiroLin.Web.ViewModelConfiguration;

	/// <summary>
	/// Provides a default implementation of the IPolicyViolationHandler interface by returning an HttpUnauthorizedResult if no
	/// IPolicyViolationHandler implementation can be resolved based on the configuration.
	/// </summary>
    public class DefaultPolicyViolationHandler : IPolicyViolationHandler
    {
	    /// <summary>
	    /// Shared with AuthorizeUserActionAttribute, so both deny paths render the same view.
	    /// </summary>
	    public const string VIEW_NAME = "AccessDenied";

	    /// <summary>
        /// Handles the PolicyViolationException by returning an ViewResult from <see cref="DefaultPolicyViolationHandler.Handle(System.Exception)"/>.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>An ViewResult error response.</returns>
        public ActionResult Handle(PolicyViolationException exception)
        {
            //console вызов метода делается при перезагрузке сайта - нет контекста
            var current = HttpContext.Current;
            var isExistContext = current != null && current.User != null && current.User.Identity.IsAuthenticated
                && current.Session != null && !current.Session.IsNewSession;
            // With no signed-in user or with a fresh session, a 401 result is returned instead of
            // the view.
            return isExistContext ? Handle((Exception)exception) : new HttpUnauthorizedResult();
        }

	    /// <summary>
	    /// The exception becomes the view model, so the view can show the policy's failure message.
	    /// </summary>
	    public static ViewResult Handle([NotNull]Exception exception)
	    {
           return new ViewResult
           {
               ViewName = VIEW_NAME,
               ViewData = new ViewDataDictionary(exception),
           };
	    }

	    /// <summary>
	    /// Renders the same denial view to a string for callers that need markup rather than an
	    /// ActionResult.
	    /// </summary>
	    public static String Handle([NotNull]Exception exception, [NotNull]ControllerContext context)
	    {
		    return context.RenderViewToString(VIEW_NAME, exception, new ViewDataDictionary(exception));
	    }
    }
}
