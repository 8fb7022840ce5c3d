/*
 * Maps a bank account from the bank account service reference onto the external general-setup
 * account entity. The constructor registers that single map. Related branch, company and currency
 * become stub objects carrying only an Id looked up through EntityMappingHelper from the source
 * codes. The three helpers below fill contact, format and identifiers by querying sync
 * repositories resolved from IocContainer or by walking the account's id records. Audit, status,
 * grouping and lock members are ignored, so the source never sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using AlreDor.BL.BankAccountServiceReference;
using static AlreDor.BL.Mapping.EntityMappingHelper;
using BraderexExternalAccessSetup = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account;
using BraderexExternalAccessBankBranch = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch;
using BraderexExternalAccessCompany = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company;
using BraderexExternalAccessCurrency = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency;
using BraderexExternalAccessBankBranchContact = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContact;
using BraderexExternalAccessBankAccountIdentifierC = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC;
using AccountIdType = AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType;

namespace AlreDor.BL.Mapping
{
    public class AccountAutoMapperProfile : Profile
    {
        public AccountAutoMapperProfile()
        {
            CreateMap<BankAccountServiceReference.BankAccount, BraderexExternalAccessSetup>()
                .AddStandardMappingOptions<BankAccountServiceReference.BankAccount, BraderexExternalAccessSetup, long>()
                .ForMember(dest => dest.Id, opt =>
                {
                    // Id is ignored, so an existing destination keeps its own key instead of
                    // receiving one derived from the source.
                    opt.Ignore();
                })
                .ForMember(dest => dest.Code, opt =>
                {
                    opt.MapFrom(s => s.AccountCode);
                })
                .ForMember(dest => dest.Description, opt =>
                {
                    // Falls back to the account code when the description is null, empty or
                    // whitespace, so "  " with AccountCode "ACC1" maps to "ACC1".
                    opt.MapFrom(s => !String.IsNullOrWhiteSpace(s.Description) ? s.Description : s.AccountCode);
                })
                .ForMember(dest => dest.Notes, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.CloseDate, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.Active, opt =>
                {
                    // Every mapped account is marked active whatever state the source account is
                    // in.
                    opt.MapFrom(_ => true);
                })
                .ForMember(d => d.Branch, o => o.MapFrom(s => new BraderexExternalAccessBankBranch()
                {
                    Id = EntityMappingHelper.GetBraderexEntityId<BankBranchSync, int>(s.BranchCode)
                }))
                .ForMember(d => d.AccOwner, o => o.MapFrom(s => new BraderexExternalAccessCompany()
                {
                    Id = EntityMappingHelper.GetBraderexEntityId<CompanySync, int>(s.CompanyCode)
                }))
                .ForMember(d => d.Contact, o => o.MapFrom(s => GetAccountContact(s)))
                .ForMember(d => d.Currency, o => o.MapFrom(s => new BraderexExternalAccessCurrency()
                {
                    Id = EntityMappingHelper.GetBraderexEntityId<CurrencySync, string>(s.CurrencyCode)
                }))
                .ForMember(d => d.Format, o => o.MapFrom(s => GetAccountFormat(s)))
                .ForMember(dest => dest.Identifiers, opt =>
                {
                    // The helper returns an array, empty when nothing qualifies, so the member is
                    // never left null by this map.
                    opt.MapFrom(s => GetAccountIdentifiers(s));
                })
                .ForMember(dest => dest.LockState, opt =>
                {
                    // The members ignored from here on are left untouched on the destination.
                    opt.Ignore();
                })
                .ForMember(dest => dest.IdentifiersGroups, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.CreationDateTime, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.ModificationDateTime, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.Groups, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.ApprovalStatus, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.LifecycleStatus, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.ApprovalRule, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.CreatedBy, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.ModifiedBy, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.IsWithWarnings, opt =>
                {
                    opt.Ignore();
                });
        }

        private static ODataService.BRADEREX.GeneralSetup.BL.BankBranchContact GetAccountContact(BankAccountServiceReference.BankAccount account)
        {
            // Matches the sync record whose IxnedorEntityId equals the account's branch code and
            // takes the first hit; with no match the contact is null rather than an error.
            var counterparty = IocContainer.Get<IRepository<BranchContactSync, long>>().Queryable
                .FirstOrDefault(idType => idType.IxnedorEntityId == account.BranchCode);
            return counterparty == null ? null : new ODataService.BRADEREX.GeneralSetup.BL.BankBranchContact
            {
                Id = counterparty.BraderexEntityId
            };
        }

        /// <summary>The format the run synchronized from the account's default account id (its version record), or null.</summary>
        private static ODataService.BRADEREX.GeneralSetup.BL.AccountFormat GetAccountFormat(BankAccountServiceReference.BankAccount account)
        {
            // The null-conditional yields null only when the account has no default account id,
            // which leaves Format null.
            var formatId = account.GetDefaultAccountId()?.BafFormat.ID;
            // Unlike the contact lookup, First demands a matching format sync record and throws
            // InvalidOperationException when none exists, which aborts the whole map.
            return formatId == null ? null : new ODataService.BRADEREX.GeneralSetup.BL.AccountFormat
            {
                Id = IocContainer.Get<IRepository<AccountFormatSync, long>>().Queryable.First(f => f.IxnedorEntityId == formatId).BraderexEntityId
            };
        }

        private static BraderexExternalAccessBankAccountIdentifierC[] GetAccountIdentifiers(BankAccountServiceReference.BankAccount account)
        {
            var identifiers = new List<BraderexExternalAccessBankAccountIdentifierC>();

            foreach (var accountId in account.BankAccountIDs)
            {
                // A new Guid per account id record ties together every identifier taken from that
                // record. For example, two records each holding an IBAN and a local item give four
                // identifiers sharing two group values.
                var identifierGroup = Guid.NewGuid();

                foreach (var item in accountId.Items)
                {
                    // Only IBAN, local and free items become identifiers, and any other item type
                    // in a record is skipped.
                    if (item.ItemType == BafItemType.Iban || item.ItemType == BafItemType.Local || item.ItemType == BafItemType.Free)
                    {
                        // Main copies the record's IsDefault flag, so each identifier from the
                        // default record is marked main. The type maps IBAN to Iban, Local to
                        // Local and Free to FreeForm, and the value is the item's electronic form.
                        var identifier = new ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC()
                        {
                            Main = accountId.IsDefault,
                            IdentifierGroup = identifierGroup,
                            IdentifierType = item.ItemType == BafItemType.Iban ? AccountIdType.Iban : item.ItemType == BafItemType.Local ? AccountIdType.Local : AccountIdType.FreeForm,
                            Value = item.ElectronicValue
                        };
                        identifiers.Add(identifier);
                    }
                }
            }
            // An account with no id records, or only skipped item types, yields an empty array.
            return identifiers.ToArray();
        }
    }
}
