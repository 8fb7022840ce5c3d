namespace MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;

public interface IDTSImportHelper
{
	/// <summary>
	/// Returns a long count; batchSize sets rows per batch and structRev picks the structure
	/// revision.
	/// </summary>
	long Import1stLevelDTSEntity(IncomingFile inFile, DTSRootObject dtsRoot, int dtsEntityNmbr, int batchSize, OperationRegistry run, int structRev);
	/// <summary>
	/// Null when the count cannot be found.
	/// </summary>
	int? Get1stLevelDTSEntitiesCount(DTSRootObject dtsRoot);
}

/// <summary>The DTS import helper of entities of T.</summary>
public interface IDTSImportHelper<T> : IDTSImportHelper
{
}
