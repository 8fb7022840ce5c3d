/*
 * Persisted record that ties an alert definition id to one entity, identified by class id, string
 * entity id and entity version.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Alerts
{
	[ClassId("BB3F4D68-BD87-49C5-9465-E415D51007E8")]
	[EntityCategory(typeof(UndefinedCategory), EntityUsage.None)]
	public class AlertEntry : Entity<long>, IEntityIndirectReference
	{
		public virtual int AlertDefinitionId { get; set; }
		public virtual Guid ClassId { get; set; }
		public virtual string EntityId { get; set; }
		public virtual int EntityVer { get; set; }
	}
}
