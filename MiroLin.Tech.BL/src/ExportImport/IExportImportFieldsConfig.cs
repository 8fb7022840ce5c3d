/*
 * Lists which property paths import and export should exclude or include, which are required or
 * not required, and which are convertible.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IExportImportFieldsConfig
{
	IReadOnlyList<ExcludedIncludedProp> GetExcludedProperties();

	IReadOnlyList<ExcludedIncludedProp> GetIncludedProperties();

	IReadOnlyList<PropertyPathInfo> GetNotRequiredProperties();

	IReadOnlyList<PropertyPathInfo> GetRequiredProperties();

	IReadOnlyList<PropertyPathInfo> GetConvertableProperties();
}
