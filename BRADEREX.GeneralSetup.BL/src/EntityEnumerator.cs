/*
 * Stores one counter row per entity class id and optional code prefix: the UTC date of the last
 * number issued and that day's running Number.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.GeneralSetup.BL
{
	[EntityCategory(typeof(UndefinedCategory), EntityUsage.None)]
	public class EntityEnumerator : Entity<long>
	{
		public virtual System.Guid Entity { get; set; }
		public virtual System.String NumCode { get; set; }
		public virtual System.DateTime CurrentDate { get; set; }
		public virtual System.Int32 Number { get; set; }
	}
}
