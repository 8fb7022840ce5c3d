using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.EntityTree;

/// <summary>A calculated field offered in the entity tree: its path, caption and how it is shown.</summary>
public class EntityCalculatedPropertyInfo
{
	public EntityCalculatedPropertyInfo(PropertyPathInfo propertyPath, string caption, CustomCalcColumnViewType viewType)
	{
		PropertyPath = propertyPath;
		Caption = caption;
		ViewType = viewType;
	}

	public PropertyPathInfo PropertyPath { get; }
	public string Caption { get; }
	public CustomCalcColumnViewType ViewType { get; }
}

public partial class EntityTreeItem
{
	/// <summary>The tree item of a calculated field; customPropText, when given, names the relation it hangs under.</summary>
	public static EntityTreeItem Create(EntityCalculatedPropertyInfo info, string customPropText = null)
	{
		var caption = info.Caption ?? info.PropertyPath.PropertyName;
		var longName = string.IsNullOrEmpty(customPropText) ? caption : customPropText + "." + caption;
		return new EntityTreeItem
		{
			Value = info.PropertyPath.ToString(),
			Type = info.PropertyPath.PropertyType,
			RelationType = EntityTreeItemRelationType.Property,
			IsCalculated = true,
			CustomCalcColumnViewType = info.ViewType,
			HieroglyphName = new HieroglyphName
			{
				UserFriendlyName = caption,
				HieroglyphNameShort = caption,
				HieroglyphNameLong = longName,
				NonHieroglyphName = longName
			}
		};
	}
}
