/*
 * NHibernate by-code mapping of AlertEntry onto table ALRT_ENT.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Alerts
{
	public class AlertEntryNhibMap : ClassMapping<AlertEntry>
	{
		public AlertEntryNhibMap()
		{
			MappingConvention.TableName(this, "ALRT_ENT");
			// Class id, entity id and definition id together form an immutable natural id, so each
			// entity is recorded at most once per definition.
			NaturalId(x =>
			{
				x.Property(y => y.ClassId);
				x.Property(y => y.EntityId);
				x.Property(y => y.AlertDefinitionId);
			}, m => { m.Mutable(false); });
			// All three columns name the same index, I_ALRT_ENT.
			Property(x => x.ClassId, m => m.Index("I_ALRT_ENT"));
			Property(x => x.EntityId, m => m.Index("I_ALRT_ENT"));
			Property(x => x.AlertDefinitionId, m => m.Index("I_ALRT_ENT"));

			MappingConvention.ModuleRegisterToAuditEntity(typeof(AlertEntry), true);
		}
	}
}
