/*
 * Defines a versioned billing-statement compensation record with nullable energy and interchange
 * totals and a free-text comment, plus an AutoMapper profile that copies a
 * DTSBillingStatementCompensation onto it. The profile leaves Id, Ver and both timestamps
 * untouched, so mapping onto an existing entity keeps its identity and stored times. The
 * TABLE_NAME constant is what the companion NHibernate map passes as the table name.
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

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BillingStatementCompensationProfile : Profile
    {
        public BillingStatementCompensationProfile()
        {
            // Members not listed here are filled by AutoMapper's same-name convention, and the
            // four Ignore calls keep whatever values the destination already holds.
            CreateMap<DTSBillingStatementCompensation, BillingStatementCompensation>()
                .ForMember(m => m.Id, m => m.Ignore())
                .ForMember(m => m.Ver, m => m.Ignore())
                .ForMember(m => m.CreationDateTime, m => m.Ignore())
                .ForMember(m => m.ModificationDateTime, m => m.Ignore());
        }
    }


    [DisplayResource(typeof(SR))]
    [ClassId("A003573C-6B1B-4FF1-B900-FA361CD2C7CD")]
    [EntityCategory(typeof(BankAreaCategoryStp), EntityUsage.AllPossible)]
    public partial class BillingStatementCompensation : MiroLin.BL.EntityVersioned<long>, IModificationTimeStamps
    {
        public const string TABLE_NAME = "BLNGST_CMPN";
    


        public virtual int? TotalNumberOfEnergyTransactions { get; set; }
        public virtual decimal? TotalNetEnergyAmount { get; set; }
        public virtual decimal? TotalInterchangeReceivablex { get; set; }
        public virtual decimal? TotalInterchangePayables { get; set; }
        public virtual string Comments { get; set; }

        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

    }
}
