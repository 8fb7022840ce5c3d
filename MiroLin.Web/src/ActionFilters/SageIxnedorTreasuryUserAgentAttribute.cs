using System;
using System.Reflection;
using System.Web.Mvc;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Lets an action be chosen only for requests that identify as Sage IXNEDOR Treasury, either by
	/// User-Agent or by query string.
	/// </summary>
	public sealed class SageIxnedorTreasuryUserAgentAttribute : ActionMethodSelectorAttribute
	{
		#region Constants and Fields

		/// <summary>
		/// The value of the 'User-Agent' header for requests originating from Sage IXNEDOR Treasury.
		/// </summary>
		public const string SAGE_IXNEDOR_TREASURY = "Sage IXNEDOR Treasury";

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets a value indicating whether the request to the subject controller
		/// originated from Sage IXNEDOR Treasury.
		/// </summary>
		/// <param name="controllerContext">The controller context.</param>
		/// <param name="methodInfo">Information about the action method.</param>
		/// <returns>
		/// <c>true</c> if the request to the subject controller originated from Sage IXNEDOR Treasury;
		/// otherwise, <c>false</c>.
		/// </returns>
		public override bool IsValidForRequest( ControllerContext controllerContext, MethodInfo methodInfo )
		{
			// The header check uses a substring match that is case-sensitive, so the marker may
			// appear anywhere in a longer agent string.
			if( controllerContext == null ) throw new ArgumentNullException("controllerContext");

			// Get the 'User-Agent' header from the request.
			string userAgentHeader = controllerContext.HttpContext.Request.UserAgent;

			// Determine whether the 'User-Agent' header's value contains 'Sage IXNEDOR Treasury'.
			bool fromSageIxnedorTresury = !String.IsNullOrEmpty( userAgentHeader ) &&
			                          userAgentHeader.Contains( SAGE_IXNEDOR_TREASURY );

			if( !fromSageIxnedorTresury )
			{
				// Fallback for clients that cannot set the header: a "userAgent" query parameter
				// must equal the constant exactly.
				var userAgentParamValue = controllerContext.HttpContext.Request.QueryString[ "userAgent" ];

				// A missing parameter is null and does not match.
				fromSageIxnedorTresury = SAGE_IXNEDOR_TREASURY == userAgentParamValue;
			}

			return fromSageIxnedorTresury;
		}

		#endregion
	}
}
