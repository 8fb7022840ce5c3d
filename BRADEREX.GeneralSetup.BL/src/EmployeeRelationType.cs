/*
 * Versioned list entity for employee relation types, keyed by int and holding Code, Description
 * and Notes text. Its class attributes attach the display resources, a fixed class id, the
 * type-category usage and exclusion from batch update.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("EmployeeRelationType", typeof(SR))]
	[ClassId("75705889-C9AD-4EA7-839A-E53B1854B060")]
	[EntityCategory(typeof(TypeCategoryStp), EntityUsage.AllPossible)]
	[ExcludeFromBatchUpdate]
	public class EmployeeRelationType : EntityVersioned<int>, IListEntity
	{
		/// <summary>
		/// Must be non-empty and unique, as EmployeeRelationTypeValidator requires.
		/// </summary>
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual string Notes { get; set; }
		public EmployeeRelationType()
			: base()
		{
		}
	}
}
