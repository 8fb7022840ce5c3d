namespace MiroLin.Tech.BL.EntityTree.Legend;

/// <summary>
/// The property tree's legend item of one relation type (registered one per type, WindsorIocInstaller): its icon class
/// ("ep-icon-" and the type, as the tree's nodes show it), its description ("&lt;type&gt;LegendDescription") and the type's order.
/// </summary>
public class LegendItem : ILegendItem
{
	public LegendItem(EntityTreeItemRelationType relationType) => RelationType = relationType;
	public string Name => RelationType.ToString();
	public string Description => SR.Keys_SR.GetString(Name + "LegendDescription");
	public EntityTreeItemRelationType RelationType { get; }
	public string IconCssClass => "ep-icon-" + Name.ToLowerInvariant();
	public int Order => (int)RelationType;
	public bool IsShownInLegend() => true;
}
