/*
 * Base of file statements: the parent IncomingFile, source type and import log.
 */
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IFileStatementBase
{
	IncomingFile ParentFile { get; set; }

	string SourceType { get; set; }

	string ImportLog { get; set; }
}
