/*
 * Byte-backed sort groups for tree items, numbered 0 to 4 in declared order.
 */
namespace MiroLin.Tech.BL.EntityTree;

public enum EntityTreeSortGroupType : byte
{
	Default = 0,
	BeforeOther = 1,
	Other = 2,
	AfterOther = 3,
	System = 4
}
