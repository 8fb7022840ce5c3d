/*
 * Maps entry-link import errors for NHibernate: registers them for auditing and allows up to 8000
 * characters for description and property name.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileEntryLink2RecImportErrorNhibMap : ClassMapping<BnkFileEntryLink2RecImportError>
	{
		public BnkFileEntryLink2RecImportErrorNhibMap()
		{
			MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileEntryLink2RecImportError), false);

			// Both text columns get the same length limit of 8000.
			Property(ie => ie.Description, map => map.Length(8000));
			Property(ie => ie.PropertyName, map => map.Length(8000));
		}
	}
}
