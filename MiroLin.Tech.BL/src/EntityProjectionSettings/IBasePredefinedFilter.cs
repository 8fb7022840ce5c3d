/*
 * Predefined filter contract: which index models it applies to, a disabled switch, and GetFilter
 * returning its parameters.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IBasePredefinedFilter : IBaseEntityProjectionSetting
{
	ISet<string> ApplicableIndexModels { get; }
	bool IsDisabled { get; }

	BaseEntityFilterParameters GetFilter();
}
