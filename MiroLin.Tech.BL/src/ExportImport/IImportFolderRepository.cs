/*
 * Repository of import folders whose LoadFilesToStore returns a sequence of long ids for a folder
 * plus a diagnostic message.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportFolderRepository : IRepositoryExtended<ImportFolder, long>
{
	IEnumerable<long> LoadFilesToStore(ImportFolder fldr, out string diagnosticMessage);
}
