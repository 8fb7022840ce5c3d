/*
 * Holds an owned organization address with a main flag, a comment and a lazily created Address,
 * and imports such addresses from JSON by dropping their id and resolving their address type and
 * country against the target data. Four processors fix the id type to int for Bank, BankBranch,
 * Company and CounterParty owners.
 */
using System;
using System.Linq.Expressions;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("Address", typeof(SR))]
	public class OrganizationAddress<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>, IOrganizationAddress, ICanBeMain
		where TId : IEquatable<TId>
	{
		private Address _addr;

		public virtual bool Main { get; set; }
		public virtual string Comment { get; set; }
		/// <summary>
		/// Reading Addr never yields null: a missing or null-set value is replaced by a new empty
		/// Address on the first read.
		/// </summary>
		public virtual Address Addr { get { return _addr ?? (_addr = new Address()); } set { _addr = value; } }
	}

	public class OrganizationAddressJSONImportExportProcessor<TId, TAddress, TOwner>
		: JSONImportExportProcessor<TAddress, TId>
		where TId : IEquatable<TId>
		where TAddress : OrganizationAddress<TId, TOwner>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImportEntity(TAddress entity, ImportContext importContext)
		{
			if (importContext == null)
			    throw new ArgumentNullException("importContext");

			if (entity == null)
			    throw new ArgumentNullException("entity");

			// The id is reset (0 for the int processors), so the imported row carries no id from
			// its source.
			entity.Id = default(TId);
			// The address type is matched by its Code, the country by its Id.
			entity.Addr.Type = importContext.ResolveEntity<AddressType>(entity.Addr.Type, e => e.Code);
			entity.Addr.Country = importContext.ResolveEntity<Country>(entity.Addr.Country, e => e.Id);
		}
	}

    public class OrganizationAddressBJSONImportExportProcessor : OrganizationAddressJSONImportExportProcessor<int, OrganizationAddressB, Bank>
    {
    }

    public class OrganizationAddressBBJSONImportExportProcessor : OrganizationAddressJSONImportExportProcessor<int, OrganizationAddressBB, BankBranch>
    {
    }

    public class OrganizationAddressCJSONImportExportProcessor : OrganizationAddressJSONImportExportProcessor<int, OrganizationAddressC, Company>
    {
    }

    public class OrganizationAddressCPJSONImportExportProcessor : OrganizationAddressJSONImportExportProcessor<int, OrganizationAddressCP, CounterParty>
    {
    }
}
