using System;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Use to skip authentication check for action. Applicable indirectly with ActionFilterAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SkipAuthCheckAttribute: Attribute
	{
	}
}
