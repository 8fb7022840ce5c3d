/*
 * Predefined view contract bound to one index model type, supplying a prefixed view code and its
 * view parameters.
 */
using System;

namespace MiroLin.Tech.BL.EntityProjectionSettings;

public interface IBasePredefinedView : IBaseEntityProjectionSetting
{
	Type IndexModelType { get; }

	string GetPrefixedViewCode();

	BaseEntityViewParameters GetView();
}
