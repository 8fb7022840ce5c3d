/*
 * Runs a one-way sync from IXNEDOR services into a BRADEREX OData service and returns the text of
 * the sync log. The public Synchronize builds one OData container with basic credentials and calls
 * the private generic Synchronize once per entity group, in a fixed order. For each IXNEDOR item,
 * that method skips it when its stored version record still matches, updates the linked BRADEREX
 * entity directly, or hands it to the linking tool, which matches by unique code and then updates
 * or creates. BraderexODataHelper performs and logs every BRADEREX write, and UpdateEntitySyncInfo
 * saves the version record afterwards. A single SyncLogging instance is shared by every step and
 * is closed only at the end of the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using AlreDor.BL.CompanyServiceReference;
using AlreDor.BL.CountryServiceReference;
using AlreDor.BL.CurrencyServiceReference;
using AlreDor.BL.IxnedorEntitiesProxies;
using AlreDor.BL.ODataService;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO;
using AlreDor.BL.ODataService.Default;
using AlreDor.BL.Mapping;
using AlreDor.BL.Tools;
using Microsoft.OData.Client;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BaseEntity = AlreDor.BL.CountryServiceReference.BaseEntity;

namespace AlreDor.BL.SyncManagement
{
    /// <summary>
    /// The class has no fields, so everything a run needs lives in locals of the public Synchronize
    /// and is passed down as arguments. Runs share data only through the repositories obtained from
    /// IocContainer and through the BRADEREX service itself.
    /// </summary>
    public static class Synchronizer
    {
        /// <summary>
        /// Runs every group in order and returns the whole log text. An exception that escapes a
        /// group is logged in the catch block, and the groups after it are not run. With throwError
        /// false the exception is swallowed and the log is still returned. With true it is
        /// rethrown, the finally block still stamps the sync time and closes the log, and no text
        /// is returned.
        /// </summary>
        public static string Synchronize(bool throwError = false)
        {
            // This one log instance is passed to every group, helper and linking tool. Every
            // message of the run therefore lands in one text, which is read back once at the very
            // end.
            var syncLog = new SyncLogging();

            try
            {
                // The finally block writes a record to this repository on every run. An empty
                // repository therefore marks the first launch, and the only effect of that is a
                // different opening message.
                var syncLogExist =
                    IocContainer.Get<IRepository<SyncLogInfo, long>>().Queryable
                                .Any();
                // When a record exists, the start message is followed by two newlines. On the
                // first launch the FirstLaunch text is added in parentheses and closed with a
                // period instead.
                syncLog.WriteToLog(syncLogExist ? SR.SyncStarted + "\n\n" : $@"{SR.SyncStarted}({SR.FirstLaunch}).");

                // The same URI is both the service root and the key in the credential cache.
                // CredentialCache matches credentials by URI prefix and scheme, so the basic
                // credentials apply to requests under this root.
                var uri = new Uri(AppConfigHelper.ODataServiceUriHost);
                // Every ClientRepository created in this run shares this container. With
                // MergeOption.NoTracking the context does not track the entities its queries
                // return, so each read brings back the server's current values rather than objects
                // cached from an earlier query.
                var container =
                    new Container(uri)
                    {
                        Credentials = new CredentialCache
                                      {
                                          {
                                              uri, @"Basic", new NetworkCredential(AppConfigHelper.ODataServiceUserCode, AppConfigHelper.ODataServiceUserPassword)
                                          }
                                      },
                        MergeOption = MergeOption.NoTracking
                    };

                #region Currency

                // Each call takes, in order: the IXNEDOR id used as the key of the version record, the
                // unique code used to find a BRADEREX match, the IXNEDOR source, and a predicate that
                // matches BRADEREX entities by that code. Currencies and countries match on the BRADEREX Id
                // itself; the other groups match on a Code property.
                Synchronize<CurrencyServiceReference.Currency, string, ODataService.BRADEREX.GeneralSetup.BL.Currency, string, CurrencySync>(
                                                                                                               cur => cur.Code,
                                                                                                               cur => cur.Code,
                                                                                                               () => GetIxnedorEntities<CurrencyServiceReference.Currency, string, CurrencyServiceClient>(),
                                                                                                               e => braderexE => braderexE.Id == e,
                                                                                                               syncLog,
                                                                                                               container
                                                                                                              );

                #endregion

                #region Country

                // Groups run strictly one after another in the order written here. Each group
                // finishes and writes its created and updated counts to the log before the next
                // group loads any data.
                Synchronize<CountryServiceReference.Country, string, ODataService.BRADEREX.GeneralSetup.BL.Country, string, CountrySync>(
                                                                                                             c => c.Code,
                                                                                                             c => c.Code,
                                                                                                             () => GetIxnedorEntities<CountryServiceReference.Country, string, CountryServiceClient>(),
                                                                                                             e => braderexE => braderexE.Id == e,
                                                                                                             syncLog,
                                                                                                             container
                                                                                                            );

                #endregion

                #region Bank

                // In each after-mapping action the first argument is the BRADEREX entity already stored
                // and the second is the one freshly mapped from IXNEDOR. Copying from the first into
                // the second keeps the BRADEREX values of those properties, so IXNEDOR never overwrites
                // them. On create the first argument is null and nothing is copied.
                Synchronize<BankServiceReference.Bank, string, ODataService.BRADEREX.GeneralSetup.BL.Bank, int, BankSync>(
                                                                                                 b => b.Code,
                                                                                                 b => b.Code,
                                                                                                 () => GetIxnedorEntities<BankServiceReference.Bank, string, BankServiceReference.BankServiceClient>(),
                                                                                                 e => braderexE => braderexE.Code == e,
                                                                                                 syncLog,
                                                                                                 container,
                                                                                                 (source, dest) =>
                                                                                                 {
                                                                                                     // Banks whose IsIntercompany is true are filtered
                                                                                                     // out by the last argument of this call, so the
                                                                                                     // action never sees them. dest is never null here,
                                                                                                     // because every caller invokes the action only after
                                                                                                     // rejecting a null mapping result. The guard that
                                                                                                     // matters is the one on source, which is null on
                                                                                                     // create.
                                                                                                     if (source == null
                                                                                                         || dest == null)
                                                                                                     {
                                                                                                         return;
                                                                                                     }

                                                                                                     // These six assignments replace whole references.
                                                                                                     // The stored Groups, Identifiers, Addresses and
                                                                                                     // NetAddresses objects are taken over as they are,
                                                                                                     // with no item-by-item merge with the mapped values.
                                                                                                     // Every other bank property follows IXNEDOR.
                                                                                                     dest.Notes = source.Notes;
                                                                                                     dest.Country = source.Country;
                                                                                                     dest.Groups = source.Groups;
                                                                                                     dest.Identifiers = source.Identifiers;
                                                                                                     dest.Addresses = source.Addresses;
                                                                                                     dest.NetAddresses = source.NetAddresses;
                                                                                                 },
                                                                                                 b => b.IsIntercompany
                                                                                                );

                #endregion

                #region IdentifierType

                // Identifier types come from a provider method rather than a service client, but
                // they go through the same loop. The BRADEREX match is on Code, and the BRADEREX
                // id type is short.
                Synchronize<IxnedorEntitiesProxies.IdentifierType, string, ODataService.BRADEREX.GeneralSetup.BL.IdentifierType, short, IdentifierTypeSync>(
                                                                                                                                idT => idT.Code,
                                                                                                                                idT => idT.Code,
                                                                                                                                IdentifierTypesProvider.GetIxnedorIdentifierTypes,
                                                                                                                                (e) => braderexE => braderexE.Code == e,
                                                                                                                                syncLog,
                                                                                                                                container,
                                                                                                                                (source, dest) =>
                                                                                                                                {
                                                                                                                                    if (source == null || dest == null)
                                                                                                                                    {
                                                                                                                                        return;
                                                                                                                                    }

                                                                                                                                    // On update, Mask and MaxLength stay as they are in
                                                                                                                                    // BRADEREX. Every other property follows the mapped
                                                                                                                                    // IXNEDOR value.
                                                                                                                                    dest.Mask = source.Mask;
                                                                                                                                    dest.MaxLength = source.MaxLength;
                                                                                                                                }
                                                                                                                               );

                #endregion

                #region NetAddressType

                // Net address types follow the same pattern as identifier types, with the same
                // Code matching. Only Mask is held from BRADEREX.
                Synchronize<IxnedorEntitiesProxies.NetAddressType, string, ODataService.BRADEREX.GeneralSetup.BL.NetAddressType, short, NetAddressTypeSync>(
                                                                                                                                 nAT => nAT.Code,
                                                                                                                                 nAT => nAT.Code,
                                                                                                                                 NetAddressTypesProvider.GetIxnedorNetAddressTypes,
                                                                                                                                 (e) => braderexE => braderexE.Code == e,
                                                                                                                                 syncLog,
                                                                                                                                 container,
                                                                                                                                 (source, dest) =>
                                                                                                                                 {
                                                                                                                                     if (source == null || dest == null)
                                                                                                                                     {
                                                                                                                                         return;
                                                                                                                                     }

                                                                                                                                     dest.Mask = source.Mask;
                                                                                                                                 }
                                                                                                                                );

                #endregion

                #region PhoneType

                // Phone types pass no after-mapping action. On any update, every mapped property,
                // including any value edited on the BRADEREX side, takes the IXNEDOR value.
                Synchronize<IxnedorEntitiesProxies.PhoneType, string, ODataService.BRADEREX.GeneralSetup.BL.PhoneType, short, PhoneTypeSync>(
                                                                                                                  pT => pT.Code,
                                                                                                                  pT => pT.Code,
                                                                                                                  PhoneTypesProvider.GetIxnedorPhoneTypes,
                                                                                                                  (e) => braderexE => braderexE.Code == e,
                                                                                                                  syncLog,
                                                                                                                  container
                                                                                                                 );

                #endregion

                // The branches are loaded once here and shared by the next two groups. Bank
                // branches and branch contacts therefore work from the same snapshot, and the
                // branch service is loaded only once for both.
                var ixnedorBranches = GetIxnedorEntities<BranchServiceReference.Branch, string, BranchServiceReference.BranchServiceClient>();

                #region BankBranch

                // Each IXNEDOR branch becomes a BankBranchDto matched by Code, and intercompany
                // branches are skipped. On update only NetAddresses is held from BRADEREX. On
                // create, source is null and the mapped value stands.
                Synchronize<BranchServiceReference.Branch, string, BankBranchDto, int, BankBranchSync>(
                                                                                bb => bb.Code,
                                                                                bb => bb.Code,
                                                                                () => ixnedorBranches,
                                                                                (e) => braderexE => braderexE.Code == e,
                                                                                syncLog,
                                                                                container,
                                                                                (source, dest) => { if (source != null && dest != null) dest.NetAddresses = source.NetAddresses; },
                                                                                br => br.IsIntercompany
                                                                               );

                #endregion

                #region BankBranchContact

                // The same branches are synced again, this time into contact entities, with a
                // version record type of their own. Each branch therefore has two independent
                // records, one per group. The predicate tests Branch for null before it reads
                // Code, so contacts without a branch never match. The last argument passes the
                // same Branch navigation property to the repository.
                Synchronize<BranchServiceReference.Branch, string, BankBranchContactDto, long, BranchContactSync>(
                                                                                           bbc => bbc.Code,
                                                                                           bbc => bbc.Code,
                                                                                           () => ixnedorBranches,
                                                                                           (e) => braderexE => braderexE.Branch != null
                                                                                                          && braderexE.Branch.Code == e,
                                                                                           syncLog,
                                                                                           container,
                                                                                           (source, dest) =>
                                                                                           {
                                                                                               if (source == null
                                                                                                   || dest == null)
                                                                                               {
                                                                                                   return;
                                                                                               }

                                                                                               // The job title stays as set in BRADEREX even when
                                                                                               // the person check below returns early.
                                                                                               dest.ContactJobTitle = source.ContactJobTitle;

                                                                                               // Name parts are copied only when both sides have a
                                                                                               // ContactPerson. If the mapped contact has none,
                                                                                               // nothing is created for it. If the stored one has
                                                                                               // none, the mapped names stand unchanged.
                                                                                               if (dest.ContactPerson == null
                                                                                                   || source.ContactPerson == null)
                                                                                               {
                                                                                                   return;
                                                                                               }

                                                                                               // Only these four name parts are held from BRADEREX.
                                                                                               // Any other property of the mapped person keeps its
                                                                                               // IXNEDOR value.
                                                                                               dest.ContactPerson.First = source.ContactPerson.First;
                                                                                               dest.ContactPerson.Middle = source.ContactPerson.Middle;
                                                                                               dest.ContactPerson.Suffix = source.ContactPerson.Suffix;
                                                                                               dest.ContactPerson.Title = source.ContactPerson.Title;
                                                                                           },
                                                                                           br => br.IsIntercompany,
                                                                                           braderexE => braderexE.Branch
                                                                                          );

                #endregion

                // This repository gets no navigation property. The default region is read once,
                // before the company group starts, so every company in this run uses the same
                // lookup result.
                var cr =
                    new ClientRepository<ODataService.BRADEREX.GeneralSetup.BL.CountryRegion, short>(container, null);
                // SingleOrDefault gives null when no region has the default code, and mapped
                // companies then keep whatever region Id the mapping produced. If more than one
                // region has that code, it throws, and the outer catch ends the run before
                // companies and accounts are synced.
                var defaultCountryRegion =
                    cr.Queryable.Where(e => e.Code == CompanyAutoMapperProfile.DEFAULT_COUNTRYREGION_CODE).AsEnumerable().SingleOrDefault();

                #region Company

                // Companies pass no skip filter, so every IXNEDOR company returned by the service
                // is processed.
                Synchronize<CompanyServiceReference.Company, string, CompanyDto, int, CompanySync>(
                                                                           c => c.Code,
                                                                           c => c.Code,
                                                                           () => GetIxnedorEntities<CompanyServiceReference.Company, string, CompanyServiceClient>(),
                                                                           (e) => braderexE => braderexE.Code == e,
                                                                           syncLog,
                                                                           container,
                                                                           (source, dest) =>
                                                                           {
                                                                               // This runs before the null check on source, so it
                                                                               // also applies on create. A mapped company whose
                                                                               // region code is DEFAULT takes the Id of the BRADEREX
                                                                               // region with that code.
                                                                               if (dest.CountryRegion.Code == CompanyAutoMapperProfile.DEFAULT_COUNTRYREGION_CODE
                                                                                   && defaultCountryRegion != null)
                                                                               {
                                                                                   // Only the Id is replaced. The Code already equals
                                                                                   // the default code, and the region was looked up by
                                                                                   // that code, so the mapped Id and Code now agree
                                                                                   // with the BRADEREX row.
                                                                                   dest.CountryRegion.Id = defaultCountryRegion.Id;
                                                                               }

                                                                               // On create the action ends here, so a new company
                                                                               // keeps only the default-region fix applied above.
                                                                               if (source == null)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               // On update, legal status and capital stay as they
                                                                               // are in BRADEREX rather than taking the IXNEDOR
                                                                               // values.
                                                                               dest.LegalStatus = source.LegalStatus;
                                                                               dest.Capital = source.Capital;

                                                                               #region Address

                                                                               // An existing region code on the BRADEREX company wins
                                                                               // over the mapped region, Id and Code together.
                                                                               if (source.CountryRegion?.Code != null)
                                                                               {
                                                                                   // For example, take a mapped company with the
                                                                                   // DEFAULT code, which has just received the default
                                                                                   // Id. If the stored company has region code X, both
                                                                                   // Id and Code are replaced by X's values. For such
                                                                                   // companies the default-region fix above is
                                                                                   // overridden.
                                                                                   dest.CountryRegion.Id = source.CountryRegion.Id;
                                                                                   dest.CountryRegion.Code = source.CountryRegion.Code;
                                                                               }
                                                                               
                                                                               #endregion

                                                                               #region Company Identifiers

                                                                               // With no stored identifiers, the mapped list stands
                                                                               // exactly as mapped, and no Main flag is moved.
                                                                               if (source.Identifiers == null || source.Identifiers.Count == 0 )
                                                                               {
                                                                                   return;
                                                                               }

                                                                               // Stored identifiers are added only when the mapped
                                                                               // list is non-empty and shorter than the stored one.
                                                                               // For example, mapped has 1 and stored has 3: each
                                                                               // stored identifier whose Type.Id is not in the
                                                                               // mapped list is appended. If both have 3, nothing
                                                                               // is appended. A null or empty mapped list also gets
                                                                               // nothing.
                                                                               if (dest.Identifiers?.Count > 0 && source.Identifiers.Count > dest.Identifiers.Count)
                                                                               {
                                                                                   foreach (var sourceIdent in source.Identifiers)
                                                                                   {
                                                                                       // The match is on identifier type Id only. If a
                                                                                       // stored identifier's type is already in the mapped
                                                                                       // list, the mapped identifier and its code are kept.
                                                                                       if (!dest.Identifiers.Any(x => x.Type.Id.Equals(sourceIdent.Type.Id)))
                                                                                       {
                                                                                           // The appended identifier is a new object that
                                                                                           // copies Main and IdentifierCode from the stored
                                                                                           // one. Its type is a stub that carries only the type
                                                                                           // Id.
                                                                                           dest.Identifiers.Add(new OrganizationIdentifierCDto {
                                                                                                                                                   Main = sourceIdent.Main,
                                                                                                                                                   IdentifierCode = sourceIdent.IdentifierCode,
                                                                                                                                                   Type = new ODataService.BRADEREX.GeneralSetup.BL.IdentifierType
                                                                                                                                                          {
                                                                                                                                                              Id = sourceIdent.Type.Id
                                                                                                                                                          }
                                                                                                                                               });
                                                                                       }
                                                                                   }
                                                                               }

                                                                               // BRADEREX decides which identifier is main. The
                                                                               // type of the first stored identifier marked Main is
                                                                               // looked up in the mapped list. If several stored
                                                                               // identifiers are marked Main, only the first
                                                                               // counts.
                                                                               var srcMainIdentList = source.Identifiers.Where( ident => ident.Main ).ToList();

                                                                               // With no stored main identifier, the mapped Main
                                                                               // flags are left exactly as mapped.
                                                                               if (srcMainIdentList.Count == 0)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               var srcMainIdent = srcMainIdentList[0];

                                                                               // If the mapped list is null or empty, there is
                                                                               // nothing to flag, so the action stops.
                                                                               if (srcMainIdent == null || dest.Identifiers == null || dest.Identifiers.Count == 0)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               // For example, say the stored main identifier has
                                                                               // type 5, and the mapped list holds type 3 marked
                                                                               // Main and type 5 unmarked. The mapped type 5 entry
                                                                               // is selected here.
                                                                               var destMainIdent = dest.Identifiers.Where( ident => ident.Type.Id.Equals(srcMainIdent.Type.Id) ).ToList();

                                                                               // If the mapped list has no identifier of the stored
                                                                               // main type, the mapped Main flags stay as they are.
                                                                               if (destMainIdent.Count == 0)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               var destMainIdentCurrent = destMainIdent[0];

                                                                               if (destMainIdentCurrent == null)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               // Only the first mapped identifier marked Main is
                                                                               // cleared. If two are marked, the second keeps its
                                                                               // flag.
                                                                               var currentMain = dest.Identifiers.FirstOrDefault(ident => ident.Main);

                                                                               if (currentMain != null)
                                                                               {
                                                                                   currentMain.Main = false;
                                                                               }

                                                                               // Continuing the example, type 3 loses Main and type
                                                                               // 5 gains it. If the selected identifier was already
                                                                               // the main one, it is cleared and then set again, so
                                                                               // nothing changes.
                                                                               destMainIdentCurrent.Main = true;

                                                                               #endregion
                                                                           }
                                                                          );

                #endregion

                // Accounts are loaded with refresh, so the client calls Load and then ReLoad
                // before it returns. This one list feeds both the format group and the account
                // group below.
                var ixnedorAccounts = GetIxnedorEntities<BankAccountServiceReference.BankAccount, string, BankAccountServiceReference.BankAccountServiceClient>(true);
                // Formats are keyed by their numeric ID. Each format is then synced once, even
                // when many accounts share it.
                var accFormats = new Dictionary<int, BankAccountServiceReference.BafFormatN>();

                foreach (var ixnedorAcc in ixnedorAccounts)
                {
                    // Accounts without a default account id contribute no format. They are still
                    // synced in the account group.
                    var defaultAccId = ixnedorAcc.GetDefaultAccountId();

                    if (defaultAccId == null)
                    {
                        continue;
                    }

                    var format = defaultAccId.BafFormat;

                    // The first account seen with a given format ID supplies the format object.
                    // Later accounts with the same ID are ignored here.
                    if (!accFormats.ContainsKey(format.ID))
                    {
                        accFormats.Add(format.ID, format);
                    }
                }

                #region Account Format

                // For formats the version record is keyed by the numeric ID, while the BRADEREX match
                // uses the format Code.
                Synchronize<BankAccountServiceReference.BafFormatN, int, ODataService.BRADEREX.GeneralSetup.BL.AccountFormat, short, AccountFormatSync>(
                                                                                                                                                 bafF => bafF.ID,
                                                                                                                                                 bafF => bafF.Code,
                                                                                                                                                 () => accFormats.Values,
                                                                                                                                                 (e) => braderexE => braderexE.Code == e,
                                                                                                                                                 syncLog,
                                                                                                                                                 container,
                                                                                                                                                 (source, dest) =>
                                                                                                                                                 {
                                                                                                                                                     // dest is never null here, because the caller checks
                                                                                                                                                     // the mapping result before invoking the action. On
                                                                                                                                                     // create, source is null, so a new format keeps
                                                                                                                                                     // every mapped value.
                                                                                                                                                     if (source == null
                                                                                                                                                         || dest == null)
                                                                                                                                                     {
                                                                                                                                                         return;
                                                                                                                                                     }

                                                                                                                                                     // These seven format properties are held from
                                                                                                                                                     // BRADEREX on update. Any other mapped property
                                                                                                                                                     // follows the IXNEDOR format.
                                                                                                                                                     dest.Notes = source.Notes;
                                                                                                                                                     dest.IBANFormat = source.IBANFormat;
                                                                                                                                                     dest.BBANFormat = source.BBANFormat;
                                                                                                                                                     dest.FreeFormat = source.FreeFormat;
                                                                                                                                                     dest.IbanIndependent = source.IbanIndependent;
                                                                                                                                                     dest.FreeFormSupported = source.FreeFormSupported;
                                                                                                                                                     dest.Priority = source.Priority;
                                                                                                                                                 }
                                                                                                                                                );

                #endregion

                #region Account

                // Accounts are keyed and matched by AccountCode. Accounts whose Interco is true
                // are skipped before any lookup or mapping.
                Synchronize<BankAccountServiceReference.BankAccount, string, ODataService.BRADEREX.GeneralSetup.BL.Account, long, AccountSync>(
                                                                                                                                             ba => ba.AccountCode,
                                                                                                                                             ba => ba.AccountCode,
                                                                                                                                             () => ixnedorAccounts,
                                                                                                                                             (e) => braderexE => braderexE.Code == e,
                                                                                                                                             syncLog,
                                                                                                                                             container,
                                                                                                                                             (source, dest) =>
                                                                                                                                             {
                                                                                                                                                 // On create, source is null and the action returns
                                                                                                                                                 // at once, so SetAccIds below runs only on update.
                                                                                                                                                 if (source == null
                                                                                                                                                     || dest == null)
                                                                                                                                                 {
                                                                                                                                                     return;
                                                                                                                                                 }

                                                                                                                                                 // These seven account properties keep their BRADEREX
                                                                                                                                                 // values on update, replacing the mapped ones by
                                                                                                                                                 // reference.
                                                                                                                                                 dest.Notes = source.Notes;
                                                                                                                                                 dest.CloseDate = source.CloseDate;
                                                                                                                                                 dest.Active = source.Active;
                                                                                                                                                 dest.Groups = source.Groups;
                                                                                                                                                 dest.ApprovalStatus = source.ApprovalStatus;
                                                                                                                                                 dest.LifecycleStatus = source.LifecycleStatus;
                                                                                                                                                 dest.ApprovalRule = source.ApprovalRule;

                                                                                                                                                 // Runs last, after the copies, and receives both
                                                                                                                                                 // entities and the shared container.
                                                                                                                                                 EntityMappingHelper.SetAccIds(source, dest, container);
                                                                                                                                             },
                                                                                                                                             a => a.Interco
                                                                                                                                            );

                #endregion

            }
            catch (Exception ex)
            {
                // Errors inside a single item are caught and logged per item by
                // SyncIxnedorEntities, so they never reach this block. What reaches it are
                // failures while connecting, loading IXNEDOR data, reading the default region, or
                // building a group's record dictionary.
                syncLog.WriteToLog($@"{SR.Error}: {ex.Message}, {SR.StackTrace}: {ex.StackTrace}");

                if (throwError)
                {
                    // A bare throw keeps the original stack trace, and the finally block runs
                    // before the exception leaves the method.
                    throw;
                }
            }
            finally
            {
                // The sync time is stored after a failure as well, so the next run is not reported
                // as a first launch. The value comes from DateTimeHelper.UtcNow.
                IocContainer.Get<IRepository<SyncLogInfo, long>>().Update(new SyncLogInfo {SyncDateTime = DateTimeHelper.UtcNow});
                // The completed message is written after the error message when there was one.
                // Every log therefore ends with it.
                syncLog.WriteToLog(SR.SyncCompleted);
                // The log is closed before its text is read below, and this order is kept on every
                // path through the method.
                syncLog.CloseLog();
            }

            // The returned text covers the whole run, including per-item errors and per-group
            // counts.
            return syncLog.GetTextContent();
        }

        /// <summary>
        /// Loads all entities of one IXNEDOR type through a fresh service client each time. The result
        /// is whatever the client holds after loading.
        /// </summary>
        private static IReadOnlyCollection<TIxnedorEntity> GetIxnedorEntities<TIxnedorEntity, TIxnedorEntityId, TEntityServiceClient>(bool doRefresh = false)
            where TIxnedorEntity : BaseEntity
            where TIxnedorEntityId : IEquatable<TIxnedorEntityId>
            where TEntityServiceClient : IIxnedorEntityService<TIxnedorEntity, TIxnedorEntityId>, new()
        {
            // A new client is created on every call, so nothing loaded here is kept between calls
            // or between runs by this class.
            var entitySvcCli = new TEntityServiceClient();

            entitySvcCli.Load();

            if (doRefresh)
            {
                // ReLoad runs only after Load, and only when doRefresh is true. The account list
                // is the only call in this class that asks for it.
                entitySvcCli.ReLoad();
            }

            // The collection is read-only to the caller. Callers that reuse it, such as the branch
            // and account lists, pass the same collection to two groups.
            return entitySvcCli.GetAllLoaded();
        }

        /// <summary>
        /// None means nothing was written to BRADEREX, either because the stored entity already matched
        /// or because mapping gave null. It is not counted in the results.
        /// </summary>
        public enum BraderexEntitySyncStatus
        {
            /// <summary>
            /// None is -1, so Created and Updated keep the values 0 and 1. The caller's switch
            /// counts only those two.
            /// </summary>
            None = -1,
            /// <summary>
            /// Created is reported only after the new entity has been read back by its code.
            /// </summary>
            Created = 0,
            Updated = 1
        }

        /// <summary>
        /// Finds a BRADEREX entity for an IXNEDOR entity by unique code, then updates it, leaves it, or
        /// creates it. Used when no usable version record exists.
        /// </summary>
        private class IxnedorBraderexEntitiesLinkingTool<TBraderexEntityId, TBraderexEntity, TIxnedorEntity>
            where TBraderexEntity : class, BraderexEntitiesProxies.IBRMEntity<TBraderexEntityId>
            where TIxnedorEntity : IBaseIxnedorEntity
        {
            /// <summary>
            /// Both fields are set once, by the caller, from the same repository instance. Reads go
            /// through _repository, and writes go through the helper, which logs them.
            /// </summary>
            private readonly BraderexODataHelper<TBraderexEntity, TBraderexEntityId> _braderexODataHelper;
            private readonly IClientRepository<TBraderexEntity, TBraderexEntityId> _repository;

            public IxnedorBraderexEntitiesLinkingTool(BraderexODataHelper<TBraderexEntity, TBraderexEntityId> braderexODataHelper, IClientRepository<TBraderexEntity, TBraderexEntityId> repository)
            {
                _braderexODataHelper = braderexODataHelper;
                _repository = repository;
            }

            /// <summary>
            /// Returns the BRADEREX entity the IXNEDOR entity is now linked to. This is the re-read
            /// entity after an update, the stored one when nothing differs, or the newly created
            /// one. It returns null only when there is no match and mapping gives null. The out
            /// status tells the caller which case happened.
            /// </summary>
            public TBraderexEntity LinkIxnedorToBraderexEntities(
                TIxnedorEntity                              ixnedorEntity,
                string                                  ixnedorEntUniqCode,
                Func<string, Expression<Func<TBraderexEntity, bool>>> braderexEntMatchUniqCodePredicate,
                out BraderexEntitySyncStatus                 braderexEntityStatus,
                Action<TBraderexEntity, TBraderexEntity>          afterMappingAction = null
            )
            {
                // Setting None first means every path that writes nothing reports None.
                braderexEntityStatus = BraderexEntitySyncStatus.None;

                // Stays null when the query finds nothing or fails with 404, and either case leads
                // to the create path.
                TBraderexEntity ixnedorBraderexMatchedBraderexE = null;

                try
                {
                    // FirstOrDefault means that when several BRADEREX entities share the code, only the
                    // first one returned is linked.
                    ixnedorBraderexMatchedBraderexE =
                        _repository.Queryable.Where(braderexEntMatchUniqCodePredicate(ixnedorEntUniqCode)).AsEnumerable().FirstOrDefault();
                }
                catch (DataServiceQueryException ex) when (ex.Response.StatusCode == 404) { }

                // A 404 from the code query counts as no match, so the entity is created. Any
                // other query error propagates to the per-item catch, and only this item is lost.
                if (ixnedorBraderexMatchedBraderexE != null)
                {
                    // The match is read again by its Id through Get. The comparison, the copied
                    // properties and the Ver then come from that read rather than from the query
                    // result.
                    var origBraderexE = _repository.Get(ixnedorBraderexMatchedBraderexE.Id);
                    // The mapping runs on the raw IXNEDOR entity. Nothing from BRADEREX is merged
                    // in before the comparison.
                    var ixnedorBraderexMappedBraderexE = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TBraderexEntity>(ixnedorEntity);

                    // The comparison runs before the after-mapping action. Properties the action
                    // would restore are compared in their IXNEDOR form. When the entities are
                    // equal, nothing is written, the stored entity is returned with status None,
                    // and the caller still writes a version record.
                    if (ixnedorBraderexMappedBraderexE != null
                        && !EntitiesComparer.CompareEntities(origBraderexE, ixnedorBraderexMappedBraderexE))
                    {
                        if (afterMappingAction != null)
                        {
                            afterMappingAction(origBraderexE, ixnedorBraderexMappedBraderexE);
                        }

                        // Ver and Id are set after the action, so the action cannot change which
                        // row and version the update targets.
                        ixnedorBraderexMappedBraderexE.Ver = origBraderexE.Ver;
                        ixnedorBraderexMappedBraderexE.Id = origBraderexE.Id;
                        braderexEntityStatus = BraderexEntitySyncStatus.Updated;

                        // The helper re-reads the entity after the update, so the caller receives
                        // the new Ver to store in the version record.
                        return _braderexODataHelper.UpdateBraderexEntity(ixnedorBraderexMappedBraderexE, ixnedorEntUniqCode);
                    }

                    // The entity is returned unchanged, so the caller links to it and records its
                    // current Ver.
                    return origBraderexE;
                }

                TBraderexEntity rBraderexE = null;

                // This is the create path. It runs when there is no match or a 404 from the query.
                var ixnedorBlBraderexE = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TBraderexEntity>(ixnedorEntity);

                if (ixnedorBlBraderexE != null)
                {
                    if (afterMappingAction != null)
                    {
                        // null as the first argument tells the action that there is no stored
                        // entity to copy from.
                        afterMappingAction(null, ixnedorBlBraderexE);
                    }

                    // The create call returns nothing, so the new entity's Id and Ver are not
                    // known at this point.
                    _braderexODataHelper.CreateBraderexEntity(ixnedorBlBraderexE, ixnedorEntUniqCode);
                    // The new entity is found again with the same code predicate. Single throws
                    // when no entity matches or when several do, and that exception ends only this
                    // item, through the per-item catch.
                    rBraderexE = _repository.Queryable.Where(braderexEntMatchUniqCodePredicate(ixnedorEntUniqCode)).AsEnumerable().Single();
                }

                // rBraderexE is null only when mapping gave null, in which case nothing was
                // written.
                braderexEntityStatus = rBraderexE == null ? BraderexEntitySyncStatus.None : BraderexEntitySyncStatus.Created;

                return rBraderexE;
            }
        }

        /// <summary>
        /// Wraps repository writes so that each one is logged with the BRADEREX type name and the IXNEDOR id
        /// first.
        /// </summary>
        private class BraderexODataHelper<TBraderexEntity, TBraderexEntityId> where TBraderexEntity : BraderexEntitiesProxies.IBRMEntity<TBraderexEntityId>
        {
            /// <summary>
            /// The log is the one shared by the whole run. The repository is the same one the
            /// linking tool reads from.
            /// </summary>
            private readonly SyncLogging                            _syncLog;
            private readonly IClientRepository<TBraderexEntity, TBraderexEntityId> _repository;

            public BraderexODataHelper(SyncLogging syncLog, IClientRepository<TBraderexEntity, TBraderexEntityId> repository)
            {
                _syncLog = syncLog;
                _repository = repository;
            }

            /// <summary>
            /// Logs, writes through repository Update, and then reads the entity back by its Id.
            /// The caller gets the state after the write, including the new Ver.
            /// </summary>
            public TBraderexEntity UpdateBraderexEntity(TBraderexEntity braderexEntity, string ixnedorEntityId)
            {
                _syncLog.WriteToLog(SR.UpdatingBRADEREXEntity(typeof(TBraderexEntity).Name, ixnedorEntityId));
                _repository.Update(braderexEntity);

                return _repository.Get(braderexEntity.Id, false);
            }

            /// <summary>
            /// Creation also goes through repository Update, with the entity as mapped. The caller
            /// reads it back by code to learn its Id.
            /// </summary>
            public void CreateBraderexEntity(TBraderexEntity ixnedorMapped, string ixnedorEntityId)
            {
                if (ixnedorMapped == null)
                {
                    // A null entity throws before anything is logged or sent to BRADEREX.
                    throw new ArgumentNullException(nameof(ixnedorMapped));
                }

                _syncLog.WriteToLog(SR.CreateBRADEREXEntity(typeof(TBraderexEntity).Name, ixnedorEntityId));
                _repository.Update(ixnedorMapped);
            }
        }

        /// <summary>
        /// Stores both versions in one record: the BRADEREX Ver after the write and the IXNEDOR RowVersion
        /// at read time. A later run compares both to decide whether to skip.
        /// </summary>
        private static void UpdateEntitySyncInfo<TSyncEntity, TIxnedorEntityId, TBraderexEntityId>(TSyncEntity        syncEntity,
                                                                                          IRepository<TSyncEntity, long> repSyncEntityInfo,
                                                                                          TBraderexEntityId       braderexEntityId,
                                                                                          TIxnedorEntityId       ixnedorEntityId,
                                                                                          int                braderexEntityVer,
                                                                                          byte[]             ixnedorEntityVer,
                                                                                          SyncLogging        syncLog
        ) where TSyncEntity : SyncEntity<TIxnedorEntityId, TBraderexEntityId>, new()
        {
            // The message names the IXNEDOR id, so each record write can be traced back to its
            // item.
            syncLog.WriteToLog(SR.SaveSyncInfo(ixnedorEntityId));

            // All four fields are overwritten every time, even when the ids passed in are the
            // record's own.
            syncEntity.BraderexEntityId = braderexEntityId;
            syncEntity.BraderexEntityVer = braderexEntityVer;
            syncEntity.IxnedorEntityId = ixnedorEntityId;
            syncEntity.IxnedorEntityVer = ixnedorEntityVer;

            // The same Update call saves both new records and reused ones.
            repSyncEntityInfo.Update(syncEntity);
        }

        /// <summary>
        /// Syncs one entity group. An IXNEDOR entity whose version record still matches both versions
        /// is skipped. One with a record and a live BRADEREX entity is updated directly. Any other
        /// entity is linked by unique code, and the BRADEREX entity is created when no match is found.
        /// </summary>
        private static void Synchronize<TIxnedorEntity, TIxnedorEntityId, TBraderexEntity, TBraderexEntityId, TSyncEntity>( 
            Func<TIxnedorEntity, TIxnedorEntityId>                                   getIxnedorEntityId,
            Func<TIxnedorEntity, string>                                         getIxnedorEntityUniqueCode,
            Func<IEnumerable<TIxnedorEntity>>                                    getIxnedorEntities,
            Func<string, Expression<Func<TBraderexEntity, bool>>>                 braderexEntMatchUniqCodePredicate,
            SyncLogging                                                      syncLog,
            Container container,
            Action<TBraderexEntity, TBraderexEntity>                    afterMappingAction = null,
            Func<TIxnedorEntity, bool>                            ifEntityNotProcessed = null,
            Expression<Func<TBraderexEntity, object>> braderexEntNavPropertyForPredicate = null
        ) 
            where TIxnedorEntity : IBaseIxnedorEntity
            where TBraderexEntity : BaseEntityType, BraderexEntitiesProxies.IBRMEntity<TBraderexEntityId>
            where TSyncEntity : SyncEntity<TIxnedorEntityId, TBraderexEntityId>, new()
        {
            // Counters are local to one group. Skipped items, filtered items and items that fail
            // are not counted.
            var createdCount = 0;
            var updatedCount = 0;

            // The IXNEDOR source is called once per group. For branches and accounts it returns a
            // list loaded earlier in the run.
            syncLog.WriteToLog(SR.GettingIXNEDORData(typeof(TIxnedorEntity).Name));
            var ixnedorEntities = getIxnedorEntities();

            // Each group has its own record type, and therefore its own records keyed by IXNEDOR
            // id.
            var repSyncEntityInfo = IocContainer.Get<IRepository<TSyncEntity, long>>();
            var resourceType = typeof(TBraderexEntity);
            // The navigation property is null for every group except branch contacts, where Branch
            // is passed.
            var repository = new ClientRepository<TBraderexEntity, TBraderexEntityId>(container, braderexEntNavPropertyForPredicate);
            var braderexODataHelper = new BraderexODataHelper<TBraderexEntity, TBraderexEntityId>(syncLog, repository);
            // This message is written before any BRADEREX query. BRADEREX is read item by item
            // inside the loop.
            syncLog.WriteToLog(SR.GettingBRADEREXData(resourceType.Name));

            var ixnedorBraderexLinkingTool =
                new IxnedorBraderexEntitiesLinkingTool<TBraderexEntityId, TBraderexEntity, TIxnedorEntity>(braderexODataHelper, repository);

            // Every record of this group is loaded once, before the loop. ToDictionary throws when
            // two records share an IXNEDOR id. That exception is outside the per-item catch, so it
            // ends the run.
            var syncEntities = repSyncEntityInfo.GetAll();
            // Only for better performance.
            var syncEntitiesDic = syncEntities.ToDictionary(syncInfo => syncInfo.IxnedorEntityId);

            // Each item goes through SyncIxnedorEntities. It skips filtered items and catches each
            // item's failure, so later items still run.
            SyncIxnedorEntities(ixnedorEntities, syncLog, ifEntityNotProcessed, ixnedorEntity =>
                                                                           {
                                                                               // The id is the key used both for the version record
                                                                               // dictionary and for log messages.
                                                                               var ixnedorEntId = getIxnedorEntityId(ixnedorEntity);

                                                                               syncLog.WriteToLog(SR.SynchronizationFor(resourceType.Name, ixnedorEntId));

                                                                               // The record is found by IXNEDOR id, while the BRADEREX
                                                                               // entity is read by the stored BRADEREX id.
                                                                               if (syncEntitiesDic.ContainsKey(ixnedorEntId))
                                                                               {
                                                                                   // The stored BRADEREX id is read directly with Get.
                                                                                   // There is no matching by code on this path.
                                                                                   var braderexEntity = repository.Get(syncEntitiesDic[ixnedorEntId].BraderexEntityId, false);
                                                                                   // If the stored BRADEREX entity no longer exists, the
                                                                                   // item falls through to linking by code. The old
                                                                                   // record is then reused with the new BRADEREX id.
                                                                                   if (braderexEntity != null)
                                                                                   {
                                                                                       var syncEntity = syncEntitiesDic[ixnedorEntId];

                                                                                       // The item is skipped only when the IXNEDOR RowVersion
                                                                                       // (if the record has one) and the BRADEREX Ver equal the
                                                                                       // stored ones. A change on either side triggers an update.
                                                                                       if ((syncEntity.IxnedorEntityVer == null
                                                                                            || syncEntity.IxnedorEntityVer.SequenceEqual(ixnedorEntity.RowVersion))
                                                                                           && syncEntity.BraderexEntityVer == braderexEntity.Ver)
                                                                                       {
                                                                                           return;
                                                                                       }

                                                                                       // On this path the linking tool and its comparison
                                                                                       // are bypassed. Any version change leads to an
                                                                                       // update, even if the mapped values equal the stored
                                                                                       // ones.
                                                                                       var ixnedorBraderexNotMergedBraderexE = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TBraderexEntity>(ixnedorEntity);

                                                                                       if (ixnedorBraderexNotMergedBraderexE == null)
                                                                                       {
                                                                                           // A null mapping result leaves the record untouched
                                                                                           // and counts nothing. The next run then sees the
                                                                                           // same versions and returns here again.
                                                                                           return;
                                                                                       }

                                                                                       // The live BRADEREX entity is the source, as in the
                                                                                       // linking tool, so the properties each group keeps
                                                                                       // are restored before the write.
                                                                                       afterMappingAction?.Invoke(braderexEntity, ixnedorBraderexNotMergedBraderexE);

                                                                                       // Id and Ver come from the live BRADEREX entity after the
                                                                                       // action runs, so the update hits that row at its
                                                                                       // current version.
                                                                                       ixnedorBraderexNotMergedBraderexE.Ver = braderexEntity.Ver;
                                                                                       ixnedorBraderexNotMergedBraderexE.Id = braderexEntity.Id;

                                                                                       // The helper returns the entity as re-read after the
                                                                                       // update. Its Ver is the one stored next.
                                                                                       braderexEntity = braderexODataHelper.UpdateBraderexEntity(ixnedorBraderexNotMergedBraderexE, ixnedorEntId.ToString());
                                                                                       // The ids are kept from the record. Only the two
                                                                                       // versions move forward, to the BRADEREX Ver returned by
                                                                                       // the update and the IXNEDOR RowVersion read at the
                                                                                       // start.
                                                                                       UpdateEntitySyncInfo(syncEntity,
                                                                                                            repSyncEntityInfo,
                                                                                                            syncEntity.BraderexEntityId,
                                                                                                            syncEntity.IxnedorEntityId,
                                                                                                            braderexEntity.Ver,
                                                                                                            ixnedorEntity.RowVersion,
                                                                                                            syncLog
                                                                                                           );
                                                                                       // The record path counts only updates. Creation
                                                                                       // happens only through linking.
                                                                                       updatedCount++;

                                                                                       // Returning here keeps the item from also going
                                                                                       // through linking by code.
                                                                                       return;
                                                                                   }
                                                                               }

                                                                               // A unique code exists alongside the id because some
                                                                               // groups use a different key for BRADEREX matching than
                                                                               // for the record. Formats, for instance, are keyed
                                                                               // by ID but matched by Code.
                                                                               var ixnedorEntUniqCode = getIxnedorEntityUniqueCode(ixnedorEntity);

                                                                               // When the record path falls through, the item is
                                                                               // logged a second time, this time by its unique
                                                                               // code.
                                                                               syncLog.WriteToLog(SR.SynchronizationFor(resourceType.Name, ixnedorEntUniqCode));
                                                                               BraderexEntitySyncStatus braderexEntitySyncStatus;
                                                                               // A match or a create gives a non-null entity. A
                                                                               // null mapping result on create gives null.
                                                                               var synchronizedBraderexE = ixnedorBraderexLinkingTool.LinkIxnedorToBraderexEntities(
                                                                                    ixnedorEntity,
                                                                                    ixnedorEntUniqCode,
                                                                                    braderexEntMatchUniqCodePredicate,
                                                                                    out braderexEntitySyncStatus,
                                                                                    afterMappingAction
                                                                                );

                                                                               // None is not counted, so a linked but unchanged
                                                                               // entity adds to neither count.
                                                                               switch (braderexEntitySyncStatus)
                                                                               {
                                                                                   case BraderexEntitySyncStatus.Created: createdCount++; break;
                                                                                   case BraderexEntitySyncStatus.Updated: updatedCount++; break;
                                                                               }

                                                                               // A record is written whenever a BRADEREX entity is
                                                                               // linked, even when nothing changed, so the next run
                                                                               // can skip by version.
                                                                               if (synchronizedBraderexE != null)
                                                                               {
                                                                                   // Reusing an existing record keeps one record per
                                                                                   // IXNEDOR id. This covers the case where the BRADEREX entity
                                                                                   // it pointed to has disappeared.
                                                                                   var syncE = syncEntitiesDic.ContainsKey(ixnedorEntId) ? syncEntitiesDic[ixnedorEntId] : new TSyncEntity();

                                                                                   // For example, a record for IXNEDOR id X points to
                                                                                   // BRADEREX id 10, which no longer exists. Linking
                                                                                   // then matches or creates id 42, and the same record
                                                                                   // now holds 42 with that entity's Ver and the
                                                                                   // current RowVersion.
                                                                                   UpdateEntitySyncInfo(syncE,
                                                                                                        repSyncEntityInfo,
                                                                                                        synchronizedBraderexE.Id,
                                                                                                        ixnedorEntId,
                                                                                                        synchronizedBraderexE.Ver,
                                                                                                        ixnedorEntity.RowVersion,
                                                                                                        syncLog
                                                                                                       );
                                                                               }
                                                                           }
                                                  );

            // The summary is written after every item has been tried, including groups where some
            // items failed.
            syncLog.WriteToLog(SR.SynchronizationResults(resourceType.Name, createdCount, updatedCount) + "\n\n");
        }

        /// <summary>
        /// Runs the action on each item in source order. An item for which ifEntityNotProcessed
        /// returns true is skipped. An exception from the filter or from the action is logged, and
        /// the loop moves on to the next item.
        /// </summary>
        private static void SyncIxnedorEntities<TIxnedorEntity>(IEnumerable<TIxnedorEntity> ixnedorEntities,
                                                        SyncLogging syncLog,
                                                        Func<TIxnedorEntity, bool> ifEntityNotProcessed,
                                                        Action<TIxnedorEntity> syncEntity
        )
        {
            foreach (var ixnedorEntity in ixnedorEntities)
            {
                try
                {
                    // The filter is checked inside the try, so an exception thrown by the filter
                    // is logged like any other item error.
                    if (ifEntityNotProcessed != null && ifEntityNotProcessed(ixnedorEntity))
                    {
                        continue;
                    }

                    syncEntity(ixnedorEntity);
                }
                catch (Exception ex)
                {
                    // The error is written to the shared log. The item leaves no version record
                    // unless one was saved before the exception.
                    syncLog.WriteToLog($@"{SR.Error}: {ex.Message}, {SR.StackTrace}: {ex.StackTrace}");
                }
            }
        }
    }
}
