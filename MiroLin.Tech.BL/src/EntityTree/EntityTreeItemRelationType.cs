namespace MiroLin.Tech.BL.EntityTree;

/// <summary>
/// Explicit values run contiguously from 0 to 16; add new kinds at the end to keep stored values.
/// </summary>
public enum EntityTreeItemRelationType
{
	Entity = 0,
	Extender = 1,
	Comment = 2,
	UDF = 3,

	ManyToOne = 4,
	OneToOne = 5,
	OneToMany = 6,
	ManyToMany = 7,
	Property = 8,
	PropertyFunc = 9,
	OneToManyUDF = 10,
	OneToManyExt = 11,
	Component = 12,
	Inheritance = 13,
	AttachedNode = 14,
	Warnings = 15,
	GeneratedLookupParam = 16,
	/// <summary>A node grouping other nodes (e.g. the fields of an import structure), no property itself.</summary>
	FilterGroup = 17
}
