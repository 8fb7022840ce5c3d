/*
 * Typed file entry whose parent statement is a versioned long-keyed entity that is also an
 * IFileStatement.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IFileEntry<TFileStatement> : IFileEntry
	where TFileStatement : EntityVersioned<long>, IFileStatement
{
	TFileStatement ParentStatement { get; set; }
}
