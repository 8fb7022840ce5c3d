/*
 * Lets a type act like an enum by listing string key-value pairs and returning its current value.
 */
using System.Collections.Generic;
using MiroLin.Tools;

namespace MiroLin.BL
{
	[TypeAsEnum]
	public interface ITypeAsEnum
	{
		Dictionary<string, string> GetKeyValuePairs();
		object GetCurrentValue();
	}
}
