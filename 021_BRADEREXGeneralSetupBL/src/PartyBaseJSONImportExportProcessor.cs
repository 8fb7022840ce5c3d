/*
 * Prepares a party read from JSON for saving by linking its child rows to data that already
 * exists. Identifiers and net addresses lose their imported keys and have their type looked up by
 * Code through the import context. Addresses and each extender value go through the context's
 * general JSON property resolution.
 */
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
		protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<TParty, int> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			// Only a missing context is an error; a null wrapper, or a wrapper without an entity,
			// is skipped silently.
			if (importContext == null)
				throw new ArgumentNullException(nameof(importContext));
			var party = entityWithExtenders?.Entity;
			if (party == null)
				return;

			party.Addresses.ForEach(a => importContext.ResolveEntityPropsForJsonImport(a));
			party.Identifiers.ForEach(a =>
			{
				// Sets the key that came from the JSON back to 0, then replaces the type with the
				// entity the context finds for the same Code.
				a.Id = default(int);
				a.Identifier.Type = importContext.ResolveEntity(a.Identifier.Type, e => e.Code, true);
			});
			party.NetAddresses.ForEach(a =>
			{
				a.Id = default(long);
				a.Type = importContext.ResolveEntity(a.Type, e => e.Code, true);
			});
			entityWithExtenders.Extenders.ForEach(ext => importContext.ResolveEntityPropsForJsonImport(ext.Value));
		}
	}
}
