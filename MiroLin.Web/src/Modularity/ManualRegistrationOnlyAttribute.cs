/*
 * Member-less marker attribute, allowed once per class; only its presence carries meaning.
 */
using System;

namespace MiroLin.Web.Modularity
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ManualRegistrationOnlyAttribute : Attribute
	{
	}
}
