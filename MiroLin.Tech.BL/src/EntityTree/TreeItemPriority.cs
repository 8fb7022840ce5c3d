/*
 * Two priorities starting at 1, so default(0) matches neither.
 */
namespace MiroLin.Tech.BL.EntityTree;

public enum TreeItemPriority
{
	High = 1,
	Low = 2
}
