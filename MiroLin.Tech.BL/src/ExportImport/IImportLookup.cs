/*
 * Import lookups turn field values and string parameters into a processed value of ReturnType,
 * reporting errors through an out list.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportLookup
{
	string Name { get; }
	bool IsRequired { get; }

	IReadOnlyList<LookupDependentField> UsedEntityFields { get; }
	IReadOnlyList<LookupGeneratedField> GeneratedFields { get; }

	string Description { get; }

	IDictionary<string, LookupParam> GetParameters();
	System.Type ReturnType { get; }
    /// <summary>
    /// Untyped form taking fieldValues as object, together with the path of the lookup entity and
    /// the imported master.
    /// </summary>
    object GetProcessedValue(object fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors);
}

/// <summary>
/// The generic form fixes the input type TPar and the result TRes; TRes is covariant.
/// </summary>
public interface IImportLookup<TPar, out TRes> : IImportLookup
{
	TRes GetProcessedValue(TPar fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors);
}
