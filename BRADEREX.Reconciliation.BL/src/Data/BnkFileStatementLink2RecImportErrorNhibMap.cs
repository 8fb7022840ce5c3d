/*
 * Maps statement-link import errors for NHibernate: registers them for auditing and allows up to
 * 8000 characters for description and property name.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileStatementLink2RecImportErrorNhibMap : ClassMapping<BnkFileStatementLink2RecImportError>
	{
		public BnkFileStatementLink2RecImportErrorNhibMap()
		{
			MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileStatementLink2RecImportError), false);

			// Description and property name share the same 8000-character limit.
			Property(ie => ie.Description, map => map.Length(8000));
			Property(ie => ie.PropertyName, map => map.Length(8000));
		}
	}
}
