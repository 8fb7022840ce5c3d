/*
 * Configures AutoMapper conversions between the spot exchange entity and its flat view model, in
 * both directions. Entity to view model lifts fields out of the entity's GeneralInfo, Participants
 * and Properties parts, then derives the debit flags and directions of the two legs once all
 * members are mapped. View model to entity skips audit stamps and child collections in the member
 * maps and writes the nested parts by hand in an after-map step, ending with a merge of the
 * attached files. A file store to file store map that leaves the owner untouched is registered
 * alongside.
 */
using System;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using Castle.Core;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Exchange;
using MiroLin.Web.Automapper;
using NHibernate.Proxy;

namespace BRADEREX.Cash.Web.Models.Exchange
{
    /// <summary>
    /// Builds on the generic cash flows generator profile, whose MapEntitytoVM and MapVMtoEntity
    /// expressions are extended here with the spot exchange specific member rules.
    /// </summary>
    public class SpotExchangeVMProfile : CashFlowsGeneratorProfile<SpotExchange, SpotExchangeVM>
    {
        /// <summary>
        /// All maps are registered in the constructor, so they exist as soon as AutoMapper loads
        /// the profile.
        /// </summary>
        public SpotExchangeVMProfile()
        {

            // Copying one file store onto another keeps the destination's Owner, so a copied file
            // stays attached to the transaction it already belongs to.
            CreateMap<SpotExchangeFileStore, SpotExchangeFileStore>()
                .ForMember((e) => e.Owner, op => op.Ignore());

            // Each flat view model member is read from one of the entity's nested parts; the four
            // debit and direction members are ignored here because they are computed in the
            // after-map step from the transaction type.
            MapEntitytoVM
               .ForMember(dest => dest.TrnAmount, opts => opts.MapFrom(e => e.Properties.TrnAmount))
               .ForMember(dest => dest.CntrvAmount, opts => opts.MapFrom(e => e.Properties.CntrvAmount))
               .ForMember(dest => dest.TrnIsDebit, opts => opts.Ignore())
               .ForMember(dest => dest.CntrvIsDebit, opts => opts.Ignore())
               .ForMember(dest => dest.TrnDirection, opts => opts.Ignore())
               .ForMember(dest => dest.CntrvDirection, opts => opts.Ignore())
               .ForMember(dest => dest.TrnNumber, opts => opts.MapFrom(e => e.GeneralInfo.TrnNumber))
               .ForMember(dest => dest.Type, opts => opts.MapFrom(e => e.GeneralInfo.Type))
               .ForMember(dest => dest.Folder, opts => opts.MapFrom(e => e.GeneralInfo.Folder))
               .ForMember(dest => dest.Portfolio, opts => opts.MapFrom(e => e.GeneralInfo.Portfolio))
               .ForMember(dest => dest.Description, opts => opts.MapFrom(e => e.GeneralInfo.Description))
               .ForMember(dest => dest.Reference, opts => opts.MapFrom(e => e.GeneralInfo.Reference))
               .ForMember(dest => dest.Company, opts => opts.MapFrom(e => e.Participants.Company))
               .ForMember(dest => dest.Counterparty, opts => opts.MapFrom(e => e.Participants.Counterparty))
               .ForMember(dest => dest.InitialAccount, opts => opts.MapFrom(e => e.Participants.InitialAccount))
               .ForMember(dest => dest.CntrvAccount, opts => opts.MapFrom(e => e.Participants.CntrvAccount))
               .ForMember(dest => dest.MirrorInitialAccount, opts => opts.MapFrom(e => e.Participants.MirrorInitialAccount))
               .ForMember(dest => dest.MirrorCntrvAccount, opts => opts.MapFrom(e => e.Participants.MirrorCntrvAccount))
               .ForMember(dest => dest.TrnDate, opts => opts.MapFrom(e => e.Properties.TrnDate))
               .ForMember(dest => dest.DeliveryDate, opts => opts.MapFrom(e => e.Properties.DeliveryDate))
               .ForMember(dest => dest.TrnCcy, opts => opts.MapFrom(e => e.Properties.TrnCcy))
               .ForMember(dest => dest.AppliedRate, opts => opts.MapFrom(e => e.Properties.AppliedRate))
               .ForMember(dest => dest.QP, opts => opts.MapFrom(e => e.Properties.QP))
               .ForMember(dest => dest.RateDate, opts => opts.MapFrom(e => e.Properties.RateDate))
               .ForMember(dest => dest.Margin, opts => opts.MapFrom(e => e.Properties.Margin))
               .ForMember(dest => dest.Mirror, opts => opts.MapFrom(e => e.Properties.Mirror))
               .ForMember(dest => dest.IntercoAccounts, opts => opts.MapFrom(e => e.Properties.IntercoAccounts))
               .ForMember(dest => dest.IntercoFlowsType, opts => opts.MapFrom(e => e.Properties.IntercoFlowsType))
               .ForMember(dest => dest.IntercoCcyType, opts => opts.MapFrom(e => e.Properties.IntercoCcyType))
               .ForMember(dest => dest.IntercoInitialAccountCmp, opts => opts.MapFrom(e => e.Properties.IntercoInitialAccountCmp))
               .ForMember(dest => dest.IntercoInitialAccountCntrp, opts => opts.MapFrom(e => e.Properties.IntercoInitialAccountCntrp))
               .ForMember(dest => dest.IntercoCntrvAccountCmp, opts => opts.MapFrom(e => e.Properties.IntercoCntrvAccountCmp))
               .ForMember(dest => dest.IntercoCntrvAccountCntrp, opts => opts.MapFrom(e => e.Properties.IntercoCntrvAccountCntrp))
               .ForMember(dest => dest.Transactions, opts => opts.Ignore())
               .ForMember(dest => dest.Category, opts => opts.MapFrom(e => e.GeneralInfo.Type.SubCategory.ToString()))
               .ForMember(dest => dest.SideBPartyType, opts => opts.MapFrom(e => e.Participants.Counterparty.PartyType.ToString()))
               .ForMember(dest => dest.CntrvCcy, opts => opts.MapFrom(e => e.Participants.CntrvAccount.Master.Currency.Id))
               .AfterMap((e, vm) =>
               {
                   // The counter-value leg is the debit side when no type is chosen or the type's
                   // subcategory is Buy; any other subcategory makes it the credit side. For
                   // example, a Buy gives CntrvIsDebit true, TrnIsDebit false, TrnDirection Credit
                   // and CntrvDirection Debit.
                   vm.CntrvIsDebit = e.GeneralInfo.Type == null || e.GeneralInfo.Type.SubCategory == CashTransactionSubCategory.Buy;
                   // The transaction leg is always the opposite of the counter-value leg, so
                   // exactly one of the two sides is a debit.
                   vm.TrnIsDebit = !vm.CntrvIsDebit;
                   // Directions mirror the boolean flags, so the flags and directions are set
                   // together and cannot disagree.
                   vm.TrnDirection = vm.TrnIsDebit ? TrxDirection.Debit : TrxDirection.Credit;
                   vm.CntrvDirection = vm.CntrvIsDebit ? TrxDirection.Debit : TrxDirection.Credit;
               });

            // Audit stamps, files, child transactions and the parent link are kept out of the
            // member maps so that a form post cannot overwrite them; files are merged separately
            // at the end of the after-map step.
            MapVMtoEntity
                .ForMember(dest => dest.CreationDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.ModificationDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.ModifiedBy, opt => opt.Ignore())
                .ForMember(dest => dest.Files, opts => opts.Ignore())
                .ForMember(dest => dest.Transactions, opts => opts.Ignore())
                .ForMember(dest => dest.ParentTransaction, opts => opts.Ignore())
                .AfterMap((vm, e) =>
                {
                    // A type loaded lazily by NHibernate arrives as a proxy. The real object is
                    // stored on the entity instead, so the entity never holds the proxy wrapper.
                    // Non-proxy values are copied as they are (no member maps the flat field).
                    e.GeneralInfo.Type = vm.Type is INHibernateProxy ? (vm.Type.GetUnproxied() as CashTransactionType) : vm.Type;
                    // The quotation place follows the same rule as the type: a proxied value is
                    // replaced with its real object.
                    e.Properties.QP = vm.QP is INHibernateProxy ? (vm.QP.GetUnproxied() as QuotationPlace) : vm.QP;
                    // The view model is flat while the entity splits its data into GeneralInfo,
                    // Participants and Properties, so each field is written into its nested part
                    // by hand.
                    e.GeneralInfo.TrnNumber = vm.TrnNumber;
                    e.GeneralInfo.Folder = vm.Folder;
                    e.GeneralInfo.Portfolio = vm.Portfolio;
                    e.GeneralInfo.Description = vm.Description;
                    e.GeneralInfo.Reference = vm.Reference;
                    e.Participants.Company = vm.Company;
                    e.Participants.Counterparty = vm.Counterparty;
                    e.Participants.InitialAccount = vm.InitialAccount;
                    e.Participants.CntrvAccount = vm.CntrvAccount;
                    e.Participants.MirrorInitialAccount = vm.MirrorInitialAccount;
                    e.Participants.MirrorCntrvAccount = vm.MirrorCntrvAccount;
                    e.Properties.TrnCcy = vm.Participants.InitialAccount?.Master.Currency;
                    e.Properties.TrnAmount = vm.TrnAmount;
                    e.Properties.CntrvAmount = vm.CntrvAmount;
                    e.Properties.TrnDate = vm.TrnDate;
                    e.Properties.DeliveryDate = vm.DeliveryDate;
                    e.Properties.TrnCcy = vm.TrnCcy;
                    e.Properties.AppliedRate = vm.AppliedRate;
                    e.Properties.RateDate = vm.RateDate;
                    e.Properties.Margin = vm.Margin;
                    e.Properties.Mirror = vm.Mirror;
                    e.Properties.IntercoAccounts = vm.IntercoAccounts;
                    e.Properties.IntercoFlowsType = vm.IntercoFlowsType;
                    e.Properties.IntercoCcyType = vm.IntercoCcyType;
                    e.Properties.IntercoInitialAccountCmp = vm.IntercoInitialAccountCmp;
                    e.Properties.IntercoInitialAccountCntrp = vm.IntercoInitialAccountCntrp;
                    e.Properties.IntercoCntrvAccountCmp = vm.IntercoCntrvAccountCmp;
                    e.Properties.IntercoCntrvAccountCntrp = vm.IntercoCntrvAccountCntrp;
                    // The entity's Files collection, skipped by the member maps, is updated from
                    // vm.Files through the mapper helper taken from the container each time this
                    // mapping runs; the generic arguments give the file store type, a long key and
                    // SpotExchange as owner.
                    IocContainer.Get<IMapperHelper>().GlobalMapper.MapCmpPseudoOwned<SpotExchangeFileStore, long, SpotExchange>(vm.Files, e.Files);
                });
        }
    }
}
