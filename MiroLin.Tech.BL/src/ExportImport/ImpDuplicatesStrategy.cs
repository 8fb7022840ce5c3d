/*
 * What import does with a duplicate record: reject it, update it, or update it and halt; Reject is
 * 0 and so the default.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum ImpDuplicatesStrategy
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportDuplicatesStrategyEnumReject, ResourceType = typeof(SR))]
	Reject = 0,
    
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportDuplicatesStrategyEnumUpdate, ResourceType = typeof(SR))]
	Update = 1,

	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportDuplicatesStrategyEnumUpdateAndHalt, ResourceType = typeof(SR))]
	UpdateAndHalt = 2
}
