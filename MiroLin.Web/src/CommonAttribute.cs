using System;

namespace MiroLin.Web
{
	/// <summary>Marks a member shared by all web modules (called from any module's code).</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Class)]
	public sealed class CommonAttribute : Attribute { }
}
