/*
 * Import error with a level, a description and a property name, the last two also available raw
 * through Get methods.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportError
{
	ImportErrorLevel Level { get; set; }
	string Description { get; set; }
	string GetRawDescription();
	string PropertyName { get; set; }
	string GetRawPropertyName();
}
