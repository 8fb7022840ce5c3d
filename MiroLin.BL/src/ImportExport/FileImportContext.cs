/*
 * Lists contexts for file operations, with Import as zero.
 */
namespace MiroLin.BL.ImportExport
{
	public enum FileImportContext
	{
		Import = 0,
		Export = 1,
		RejectReImport = 2,
		Unreconcile = 3,
		UndoImport = 4,
		ImportFormats = 5
	}
}
