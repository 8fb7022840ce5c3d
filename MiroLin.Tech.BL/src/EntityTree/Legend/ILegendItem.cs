/*
 * One legend entry: name, description, relation type, icon CSS class, order, and whether it is
 * shown.
 */
namespace MiroLin.Tech.BL.EntityTree.Legend;

public interface ILegendItem
{
	string Name { get; }
	string Description { get; }
	EntityTreeItemRelationType RelationType { get; }
	string IconCssClass { get; }
	int Order { get; }
	bool IsShownInLegend();
}
