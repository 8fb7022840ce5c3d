/*
 * Builds a filter string for a single property path and value; the operator defaults to Equal and
 * isNot defaults to false.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Filtering;
using MiroLin.BL.Localization;

namespace MiroLin.BL.Filtering
{
	public interface IConfigurationFilterItemHelper
	{
		string GenerateFilterForAttribute(PropertyPathInfo propPath, string filterValue, FilterOperator oprtr = FilterOperator.Equal, bool isNot = false);
	}
}
