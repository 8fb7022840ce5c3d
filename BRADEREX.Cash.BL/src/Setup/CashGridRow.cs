/*
 * Defines four kinds of child record owned by a CashGridStructure: display rows, groupings,
 * accounts groupings and balance rows. Each has an Order and a Type, and rows also carry a Value,
 * a caption, a hint, a debit flag and a system code. Each type has an NHibernate by-code mapping.
 * Each mapping turns on read-write second-level caching and calls
 * MappingConvention.ModuleRegisterToAuditEntity with false. The JSON import processor reads a
 * row's Value according to its Type, and the structure validator limits how many groupings of each
 * Type may exist.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    [ClassId("5D46C826-7910-4B64-8AE1-496CE75AE429")]
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    public class CashGridRow : CmpPsevdoOwned<long, CashGridStructure>
    {
        public virtual int Order { get; set; }
        public virtual CashGridRowType Type { get; set; }
        /// <summary>
        /// On import, this is read according to Type: a flow or budget category code, a flow or
        /// budget code, or the Id of a CashGridCode for System rows.
        /// </summary>
        public virtual string Value { get; set; }
        public virtual string Caption { get; set; }
        public virtual string Hint { get; set; }
        public virtual bool IsDebit { get; set; }
        /// <summary>
        /// During JSON import this is re-resolved by Id, but only on System rows and only when it
        /// is not null.
        /// </summary>
        public virtual CashGridCode SystemCode { get; set; }

        public CashGridRow() { }
    }

    public class CashGridRowNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CashGridRow> 
    {
        public CashGridRowNhibMap()
        { 
            // Read-write caching keeps the second-level cache consistent when instances are
            // updated, which matters because these children are loaded and cached together with
            // their structure.
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
            // The registration runs each time this mapping is constructed, not when the class is
            // first used.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashGridRow), false);
        }
    }

    [ClassId("C51047C7-F4FA-4860-B2A2-F639D67E3A69")]
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    public class CashGridGrouping : CmpPsevdoOwned<long, CashGridStructure>
    {
        /// <summary>
        /// The validator compares this value between groupings: a SubCategory grouping must have a
        /// lower Order than the Code grouping. For example, 1 and 2 passes, while 2 and 2 fails.
        /// </summary>
        public virtual int Order { get; set; }
        /// <summary>
        /// A structure may hold at most one grouping each of SubCategory, Status and Code.
        /// </summary>
        public virtual CashGridGroupingType Type { get; set; }

        public CashGridGrouping() { }
    }

    public class CashGridGroupingNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CashGridGrouping> 
    {
        public CashGridGroupingNhibMap()
        { 
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashGridGrouping), false);
        }
    }

    [ClassId("20176D23-35F4-42B4-BA65-17C527EC0964")]
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    public class CashGridAccountsGrouping : CmpPsevdoOwned<long, CashGridStructure>
    {
        public virtual int Order { get; set; }
        /// <summary>
        /// A structure may hold at most one accounts grouping each of Company, Bank, Currency,
        /// BankGroup, AccountGroup and CompanyGroup.
        /// </summary>
        public virtual CashGridAccountsGroupingType Type { get; set; }

        public CashGridAccountsGrouping() { }
    }

    public class CashGridAccountsGroupingNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CashGridAccountsGrouping> 
    {
        public CashGridAccountsGroupingNhibMap()
        { 
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashGridAccountsGrouping), false);
        }
    }

    [ClassId("31372BD6-3E34-4CE9-B4C0-3401F6773A6F")]
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    public class CashGridBalanceRow : CmpPsevdoOwned<long, CashGridStructure>
    {
        public virtual int Order { get; set; }
        public virtual CashGridBalanceType Type { get; set; }
        /// <summary>
        /// AFType is shown under the same "Type" label as Type.
        /// </summary>
        [Display(Name ="Type",ResourceType =typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual CashGridAFBalanceType AFType { get; set; }

        public CashGridBalanceRow() { }
    }
    
    public class CashGridBalanceRowNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CashGridBalanceRow> 
    {
        public CashGridBalanceRowNhibMap()
        { 
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashGridBalanceRow), false);
        }
    }
}
