/*
 * Marker attribute with no members, for classes and structs.
 */
using System;

namespace MiroLin.BL
{
	[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
	public sealed class CompositeIdAttribute : Attribute
	{
	}
}
