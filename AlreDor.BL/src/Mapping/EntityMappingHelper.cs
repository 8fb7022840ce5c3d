/*
 * Converts source address, contact and identifier objects into DTOs and merges one account's
 * identifiers into another. GetBraderexEntityId is the shared lookup that turns an external code
 * into an entity id through a sync repository resolved from the IoC container. Identifier, branch
 * and contact mapping all use it. GetBankBranchContact builds the branch contact and hands it to
 * GetContact to fill in the person, email and phones. SetAccIds pairs identifier groups between
 * two accounts, renames the destination groups, copies ids, appends unmatched source identifiers
 * and then recomputes Main.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreDor.BL.IxnedorEntitiesProxies;
using IdentifierType = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.IdentifierType;
using NetAddressType = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType;
using PhoneType = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType;
using AlreDor.BL.ODataService;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO;
using MiroLin.BL;

namespace AlreDor.BL.Mapping
{
	public static class EntityMappingHelper
	{
		/// <summary>
		/// Adds nothing when sourceIdent is null or empty. The first identifier added to an empty
		/// list becomes Main, so call order decides the main one: adding "123" then "456" gives
		/// Main true, then false. The type lookup throws if no sync row matches the code.
		/// </summary>
		public static void AddIdentifierToListC(IList<OrganizationIdentifierCDto> list, string sourceIdent, string ixnedorIdentCode)
		{
			if (list == null)throw new ArgumentNullException("list");
			if (!string.IsNullOrEmpty(sourceIdent))
				list.Add(new OrganizationIdentifierCDto
				         {
					         Main = (list.Count == 0),
					         IdentifierCode = sourceIdent,
					         Type = new IdentifierType
					                {
						                Id = EntityMappingHelper.GetBraderexEntityId<IdentifierTypeSync, short>(ixnedorIdentCode)
					                }
				         });
		}

		/// <summary>
		/// Same rules as AddIdentifierToListC, for the BB identifier DTO.
		/// </summary>
		public static void AddIdentifierToListBB(IList<OrganizationIdentifierBBDto> list, string sourceIdent, string ixnedorIdentCode)
		{
			if (list == null)throw new ArgumentNullException("list");
			if (!string.IsNullOrEmpty(sourceIdent))
				list.Add(new OrganizationIdentifierBBDto
				         {
					         Main = (list.Count == 0),
					         IdentifierCode = sourceIdent,
					         Type = new IdentifierType
					                {
						                Id = EntityMappingHelper.GetBraderexEntityId<IdentifierTypeSync, short>(ixnedorIdentCode)
					                }
				         });
		}

		/// <summary>
		/// Always returns a single-element array marked Main. StreetAddress2 maps to Line1 and Area
		/// maps to Province. CountryCode is used directly as the country id, without a sync lookup.
		/// </summary>
		public static OrganizationAddressBBDto[] GetAddressesBB(IAddress sourceAddress)
		{
			if (sourceAddress == null)throw new ArgumentNullException("sourceAddress");
			return new []
			       {
				       new OrganizationAddressBBDto
				       {
					       Main = true,
					       Addr = new AddressDto
					              {
						              Street = sourceAddress.StreetAddress1,
						              Line1 = sourceAddress.StreetAddress2,
						              City = sourceAddress.City,
						              Zip = sourceAddress.ZipCode,
						              Province = sourceAddress.Area
					              },
					       Country = new Country
					                 {
						                 Id = sourceAddress.CountryCode
					                 }
				       }
			       };
		}

		/// <summary>
		/// Same mapping as GetAddressesBB, for the C address DTO.
		/// </summary>
		public static OrganizationAddressCDto[] GetAddressesC(IAddress sourceAddress)
		{
			if (sourceAddress == null)throw new ArgumentNullException("sourceAddress");
			return new[]
			       {
				       new OrganizationAddressCDto
				       {
					       Main = true,
					       Addr = new AddressDto
					              {
						              Street = sourceAddress.StreetAddress1,
						              Line1 = sourceAddress.StreetAddress2,
						              City = sourceAddress.City,
						              Zip = sourceAddress.ZipCode,
						              Province = sourceAddress.Area
					              },
					       Country = new Country
					                 {
						                 Id = sourceAddress.CountryCode
					                 }
				       }
			       };
		}

		/// <summary>
		/// Each contact field is trimmed, so a null field throws NullReferenceException. When every
		/// trimmed field is empty the method returns null instead of a DTO. Otherwise the branch
		/// code is resolved to an id first.
		/// </summary>
		public static BankBranchContactDto GetBankBranchContact(IContact sourceContact, string branchCode, bool mainContact = true)
		{
			if (sourceContact == null)throw new ArgumentNullException("sourceContact");
	        //no contact. possible if param @BANK_BRANCH is null
            if (string.IsNullOrEmpty(sourceContact.Department.Trim()
                    + sourceContact.Email.Trim()
                    + sourceContact.Fax.Trim()
                    + sourceContact.Name.Trim()
                    + sourceContact.Phone.Trim()))
                return null;
			var result = new BankBranchContactDto
			             {
				             Branch = new BankBranch
				                      {
					                      Id = GetBraderexEntityId<BankBranchSync, int>(branchCode)
				                      },
				             Main = mainContact
			             };
			// GetContact repeats the blank check, which already passed here, so it always fills
			// the result.
			GetContact(result, sourceContact);
			return result;
		}

		/// <summary>
		/// Fills an existing DTO and leaves it unchanged when every contact field is blank.
		/// ContactNetAddresses and ContactPhones must already be non-null, because items are added
		/// to them.
		/// </summary>
		public static void GetContact(BankBranchContactDto destContact, IContact sourceContact)
		{
            if (destContact == null)throw new ArgumentNullException("destContact");
			if (sourceContact == null)throw new ArgumentNullException("sourceContact");
            //no contact. possible if param @BANK_BRANCH is null
            if (string.IsNullOrEmpty(sourceContact.Department.Trim()
                    + sourceContact.Email.Trim()
                    + sourceContact.Fax.Trim()
                    + sourceContact.Name.Trim()
                    + sourceContact.Phone.Trim()))
                return;
			destContact.ContactDepartment = sourceContact.Department;
			destContact.ContactPerson = new PersonName
			                            {
				                            Last = sourceContact.Name
			                            };
			// The email is stored as the Main net address, with the type id resolved from the
			// "EMAIL" code.
			if (!string.IsNullOrEmpty(sourceContact.Email))
				destContact.ContactNetAddresses.Add(new NetAddressBBC
				                                    {
					                                    Address = sourceContact.Email,
														Main = true,
					                                    Type = new NetAddressType
					                                           {
						                                           Id = EntityMappingHelper.GetBraderexEntityId<NetAddressTypeSync, short>("EMAIL")
					                                           }
				                                    });
            //phones
            if (string.IsNullOrEmpty(sourceContact.Fax.Trim() + sourceContact.Phone.Trim()))
                return;
            // Counts the phones already added, so the fax is Main only when no work phone was
            // added. With both a phone and a fax, the phone is Main; with only a fax, the fax is
            // Main.
            byte order = 0;
            if(!string.IsNullOrEmpty(sourceContact.Phone.Trim()))
            {
                destContact.ContactPhones.Add(new ContactPhoneBBC
						                {
							                Main = true,
							                Phone = sourceContact.Phone,
							                Type = new PhoneType
							                {
								                Id = EntityMappingHelper.GetBraderexEntityId<PhoneTypeSync, short>("WORK")
							                }
						                }); order++;
            }
            if(!string.IsNullOrEmpty(sourceContact.Fax.Trim()))
            {
                destContact.ContactPhones.Add(new ContactPhoneBBC
						                {
							                Main = (order == 0),
							                Phone = sourceContact.Fax,
							                Type = new PhoneType
							                {
								                Id = EntityMappingHelper.GetBraderexEntityId<PhoneTypeSync, short>("FAX")
							                }
						                });
            }
		}

		/// <summary>
		/// Filters the sync repository on IxnedorEntityId and returns the BraderexEntityId of the
		/// first match. First throws InvalidOperationException when nothing matches. The query runs
		/// on every call, with no caching.
		/// </summary>
		public static TBraderexEntityId GetBraderexEntityId<TSyncEntity, TBraderexEntityId>(string ixnedorEntityId)
			where TSyncEntity : SyncEntity<string, TBraderexEntityId>
		{
			return (from idType in IocContainer.Get<IRepository<TSyncEntity, long>>().Queryable 
					where idType.IxnedorEntityId == ixnedorEntityId
					select idType).First().BraderexEntityId;
		}

        public static void SetAccIds(Account source, Account dest, ODataService.Default.Container container)
        {
            // Maps each destination group to the source group it is paired with.
            var groupMatches = new Dictionary<Guid, Guid>();
            if (source == null) throw new ArgumentNullException("source");
            if (dest == null) throw new ArgumentNullException("dest");
            // An empty identifier list is taken to mean the identifiers were not loaded, so the
            // source account is fetched again from the repository.
            if (source.Identifiers.Count == 0)
                source = new ClientRepository<Account, long>(container, null).Get(source.Id, true);
            // The default group starts as the group of the destination's Main identifier. First
            // throws if the destination has no Main identifier.
            var defG = dest.Identifiers.First(i => i.Main).IdentifierGroup;
            foreach (var ident in source.Identifiers)
            {
                // SingleOrDefault throws if the destination holds two identifiers with the same
                // value and type.
                var destIdent = dest.Identifiers.SingleOrDefault(e => e.Value == ident.Value &&
                                                               e.IdentifierType == ident.IdentifierType);
                if (destIdent == null) continue;
                // Only the first matching identifier in a destination group sets its pairing.
                // Later matches in that group are ignored, even when they point to another source
                // group.
                if (groupMatches.ContainsKey(destIdent.IdentifierGroup)) continue;
                // A match on the destination's Main identifier moves the default group to the
                // paired source group.
                if (destIdent.Main) defG = ident.IdentifierGroup;
                groupMatches.Add(destIdent.IdentifierGroup, ident.IdentifierGroup);
            }
            // When exactly one group stays unpaired on each side, those two groups are paired.
            // Example: destination groups {A,B} and source groups {X,Y} with A→X matched gives 2
            // == 1+1 on both sides, so B→Y is added.
            if (dest.Identifiers.GroupBy(e => e.IdentifierGroup).Count() == groupMatches.Count + 1
                && source.Identifiers.GroupBy(e => e.IdentifierGroup).Count() == groupMatches.Count + 1)
            {
                var all = dest.Identifiers.GroupBy(e => e.IdentifierGroup).Select(g => g.Key).Except(groupMatches.Keys).ToList();
                var allSource = source.Identifiers.GroupBy(e => e.IdentifierGroup).Select(g => g.Key).Except(groupMatches.Values).ToList();
                if (all.Count == 1 && allSource.Count == 1)
                {
                    groupMatches.Add(all[0], allSource[0]);
                    if (defG == all[0])
                        defG = allSource[0];
                }
            }
            else if (source.Identifiers.GroupBy(e => e.IdentifierGroup).Count() == 1 && groupMatches.Count == 0)
            {
                if (dest.Identifiers.GroupBy(e => e.IdentifierGroup).Any())
                {
                    var addG = source.Identifiers[0].IdentifierGroup;
                    groupMatches.Add(defG, addG);
                    defG = addG;
                }
            }

            // Renames the paired destination groups to their source group ids, so both sides share
            // group keys from here on.
            foreach (var bic in dest.Identifiers.Where(e => groupMatches.ContainsKey(e.IdentifierGroup)))
                bic.IdentifierGroup = groupMatches[bic.IdentifierGroup];
            
                // Builds an IdentifierType → Id table for each paired source group. ToDictionary
                // throws if a group holds two identifiers of the same type.
                var srcIdsByGroups = (from e in source.Identifiers
                           where groupMatches.ContainsValue(e.IdentifierGroup)
                           group e by e.IdentifierGroup
                               into g
                               select new {G = g.Key,
                                           Gs = g.ToDictionary(v => v.IdentifierType, v => v.Id)
                               }).ToDictionary(v=>v.G, v=>v.Gs);

               //8. matched identifiers must copy ids
               foreach (var dIdents in dest.Identifiers.Where(
                (BankAccountIdentifierC e) => srcIdsByGroups.ContainsKey(e.IdentifierGroup)))
               {
                   // Gives each destination identifier the Id of the source identifier with the
                   // same group and type.
                   foreach (var ident in srcIdsByGroups[dIdents.IdentifierGroup]
                       .Where(e => e.Key == dIdents.IdentifierType))
                   {
                       dIdents.Id = ident.Value;
                   }
               }

            //7. unmatched source identifiers must be added to destination
            foreach (var ident in source.Identifiers.Where(e => !groupMatches.ContainsValue(e.IdentifierGroup)
                || !dest.Identifiers.Any(i => i.IdentifierGroup == e.IdentifierGroup && i.IdentifierType == e.IdentifierType)).ToList())
            {
                // The ToList fixes the candidate set before any additions, so identifiers added
                // here do not change the checks for later source identifiers. The same source
                // objects end up in the destination collection.
                dest.Identifiers.Add(ident);
            }
            // Main ends up true for every identifier in the default group and false for all
            // others, so Main marks a whole group, not a single identifier.
            foreach (var ident in dest.Identifiers)
            {
                ident.Main = (ident.IdentifierGroup == defG);
            }
        }
	}
}
