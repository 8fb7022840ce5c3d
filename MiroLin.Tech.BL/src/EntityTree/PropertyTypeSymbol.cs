/*
 * Symbols marking the kind of a tree property, numbered 0 to 4.
 */
namespace MiroLin.Tech.BL.EntityTree;

public enum PropertyTypeSymbol
{
	Property = 0,
	CalculatedProperty = 1,
	Aggregate = 2,
	UDF = 3,
	Lookup = 4
}
