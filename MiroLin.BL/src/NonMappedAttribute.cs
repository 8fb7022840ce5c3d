using System;

namespace MiroLin.BL
{
	/// <summary>
	/// For classes and interfaces
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class NonMappedAttribute : Attribute
	{
	}
}
