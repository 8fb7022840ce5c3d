/*
 * Defines a versioned currency-exchange record for billing statements, with source, target and
 * unit currencies stored as strings, a nullable rate and quotation date, and text fields. It comes
 * with an AutoMapper profile that copies a DTSBillingStatementCurrencyExchange onto it. As with
 * the other statement entities, Id, Ver and the two timestamps are left out of the mapping.
 */
using AutoMapper;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BillingStatementCurrencyExchangeProfile : Profile
    {
        public BillingStatementCurrencyExchangeProfile()
        {
            CreateMap<DTSBillingStatementCurrencyExchange, BillingStatementCurrencyExchange>()
                .ForMember(m => m.Id, m => m.Ignore())
                .ForMember(m => m.Ver, m => m.Ignore())
                .ForMember(m => m.CreationDateTime, m => m.Ignore())
                .ForMember(m => m.ModificationDateTime, m => m.Ignore());
        }
    }


    [DisplayResource(typeof(SR))]
    [ClassId("BACDE03D-D041-4A40-B4A3-140BB44CD13C")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class BillingStatementCurrencyExchange : MiroLin.BL.EntityVersioned<long>, IModificationTimeStamps
    {
        public const string TABLE_NAME = "BLNGST_CURREXCH";

        public virtual string SourceCurrency { get; set; }

        public virtual string TargetCurrency { get; set; }

        /// <summary>
        /// The rate is nullable, so code that reads it must handle null rather than assume zero.
        /// </summary>
        public virtual decimal? ExchangeRate { get; set; }

        public virtual string Description { get; set; }

        public virtual string UnitCurrency { get; set; }

        public virtual string Comments { get; set; }

        public virtual DateTime? QuotationDate { get; set; }

        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }
    }
}
