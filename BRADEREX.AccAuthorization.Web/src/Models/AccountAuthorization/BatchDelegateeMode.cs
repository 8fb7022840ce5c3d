/*
 * Batch target choice, one delegatee or a group, with captions from SR resources.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	public enum BatchDelegateeMode
	{
		[Display(Name = "Delegatee", ResourceType = typeof(SR))]
		Delegatee,
		[Display(Name = "Group", ResourceType = typeof(SR))]
		Group
	}
}
