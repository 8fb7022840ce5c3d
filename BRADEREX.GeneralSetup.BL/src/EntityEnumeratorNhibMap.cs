/*
 * Maps EntityEnumerator to table ENTENUM, with one unique key over Entity and NumCode, and
 * registers the entity as not audited.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public class EntityEnumeratorNhibMap : ClassMapping<EntityEnumerator>
	{
		public EntityEnumeratorNhibMap()
		{

			this.TableName("ENTENUM");
			// Both properties use the ENTITY_IDENT key name, which makes one composite unique key
			// and allows only one counter row per entity and prefix.
			this.Property(x => x.Entity, m => m.UniqueKey("ENTITY_IDENT"));
			this.Property(x => x.NumCode, m => m.UniqueKey("ENTITY_IDENT"));
			MappingConvention.ModuleRegisterToNOTAuditEntity<EntityEnumerator>();
		}
	}
}
