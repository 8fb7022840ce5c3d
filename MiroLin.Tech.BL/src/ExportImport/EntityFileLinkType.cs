/*
 * Byte-backed direction of an entity file link: Import (0, the default) or Export (1), each named
 * from SR.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum EntityFileLinkType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.StrctUsgTpImport, ResourceType = typeof(SR))]
	Import = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.StrctUsgTpExport, ResourceType = typeof(SR))]
	Export = 1
}
