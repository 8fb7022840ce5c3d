namespace MiroLin.Tech.BL.ExportImport;

/// <summary>
/// Stored as a byte; Import = 0 is the default link direction.
/// </summary>
public enum EntityFileLinkType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.StrctUsgTpImport, ResourceType = typeof(Tech.SR))]
	Import = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.StrctUsgTpExport, ResourceType = typeof(Tech.SR))]
	Export = 1
}
