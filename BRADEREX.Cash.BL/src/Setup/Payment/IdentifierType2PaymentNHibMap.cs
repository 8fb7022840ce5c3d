/*
 * Maps the IdentifierType extension to table PAY2IDNTTP: DtsIdentifierCode is limited to three
 * characters and must be unique, rows use a read-write second-level cache, and the type is
 * registered via ModuleRegisterToAuditEntity.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	public class IdentifierType2PaymentNhibMap : EntityExtenderNhibMap<IdentifierType2Payment, IdentifierType,
		short>
	{
		public IdentifierType2PaymentNhibMap()
		{
			this.TableName("PAY2IDNTTP");
			Property(e => e.DtsIdentifierCode, map => map.Length(3));
			Property(e => e.DtsIdentifierCode, map => map.Unique(true));

			Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });

			MappingConvention.ModuleRegisterToAuditEntity(typeof (IdentifierType2Payment), false);
		}
	}
}
