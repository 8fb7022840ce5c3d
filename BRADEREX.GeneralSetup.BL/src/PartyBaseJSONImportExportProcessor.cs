using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class PartyBaseJSONImportExportProcessor<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress> : JSONImportExportProcessor<TParty, int>
		where TParty : PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
		where TOrganizationIdentifier : OrganizationIdentifier<int, TParty>
		where TOrganizationAddress : OrganizationAddress<int, TParty>
		where TNetAddress : NetAddress<long, TParty>
	{
		/// <summary>
		/// Prepares a deserialized party before it is saved: its detail rows are reset to new ones
		/// and their lookups are bound to existing records by Code.
		/// </summary>
		protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<TParty, int> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (importContext == null)
				throw new ArgumentNullException(nameof(importContext));
			// A missing wrapper or entity leaves nothing to resolve, so this returns quietly, but
			// a missing context is an error.
			var party = entityWithExtenders?.Entity;
			if (party == null)
				return;

			party.Addresses.ForEach(a =>
			{
				// As an address imported on its own (OrganizationAddressJSONImportExportProcessor): a new row, its type by Code, its country by Id.
				a.Id = default(int);
				a.Addr.Type = importContext.ResolveEntity(a.Addr.Type, e => e.Code, true);
				a.Addr.Country = importContext.ResolveEntity(a.Addr.Country, e => e.Id, true);
			});
			party.Identifiers.ForEach(a =>
			{
				// Resetting the key to 0 makes the identifier insert as a new row instead of
				// overwriting the Id that came from the exported data.
				a.Id = default(int);
				// The type is matched by Code. The true flag is passed through to ResolveEntity.
				a.Identifier.Type = importContext.ResolveEntity(a.Identifier.Type, e => e.Code, true);
			});
			party.NetAddresses.ForEach(a =>
			{
				// NetAddress keys are long, so the reset value is 0L.
				a.Id = default(long);
				a.Type = importContext.ResolveEntity(a.Type, e => e.Code, true);
			});
			// The party's own references (a company's country) and its extender values are resolved by their keys.
			base.ResolveOrCreateReferencedEntitiesForImport(entityWithExtenders, importConfigItem, storage, importModel, importContext);
		}
	}

	/// <summary>A company's rows, its contact's phones and net addresses too, are imported as new rows.</summary>
	public class CompanyJSONImportExportProcessor : PartyBaseJSONImportExportProcessor<Company, OrganizationIdentifierC, OrganizationAddressC, NetAddressC>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImportEntity(Company entity, ImportContext importContext)
		{
			entity.Contact.Phones.ForEach(p =>
			{
				p.Id = default(long);
				p.Type = importContext.ResolveEntity(p.Type, e => e.Code, true);
			});
			entity.Contact.NetAddresses.ForEach(a =>
			{
				a.Id = default(long);
				a.Type = importContext.ResolveEntity(a.Type, e => e.Code, true);
			});
		}
	}
}
