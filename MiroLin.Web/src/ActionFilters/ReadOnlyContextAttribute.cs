/*
 * Marks an action method; ReadOnlyContextFilterAttribute adds a SesionContext before any such
 * action runs.
 */
using System;

namespace MiroLin.Web.ActionFilters
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ReadOnlyContextAttribute : Attribute
	{
	}
}
