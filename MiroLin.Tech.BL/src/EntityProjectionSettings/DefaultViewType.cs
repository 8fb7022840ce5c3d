/*
 * Byte-backed choice of how a default view is assigned, each member with a display name taken from
 * SR.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum DefaultViewType : byte
{
	/// <summary>
	/// NotSet is 0, so an unassigned field of this type reads as NotSet.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.NotSet, ResourceType = typeof(SR))]
	NotSet = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DefaultPublic, ResourceType = typeof(SR))]
	Public = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DefaultGroup, ResourceType = typeof(SR))]
	Group = 2,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DefaultPrivate, ResourceType = typeof(SR))]
	Private = 3,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Specified, ResourceType = typeof(SR))]
	Specified = 4
}
