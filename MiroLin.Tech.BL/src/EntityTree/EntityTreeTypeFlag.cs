/*
 * Byte flags choosing which kinds of tree items to include; All is 127, the sum of the seven flags
 * 1 through 64.
 */
namespace MiroLin.Tech.BL.EntityTree;

[System.Flags]
public enum EntityTreeTypeFlag : byte
{
	Properties = 1,
	Collections = 2,
	DetailCollections = 4,
	Udfs = 8,
	NotMapped = 16,
	Extenders = 32,
	FirstLevelProperties = 64,
	All = 127
}
