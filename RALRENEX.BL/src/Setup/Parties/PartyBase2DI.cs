/*
 * Adds extra data to the shared party, company, bank and bank branch entities without changing
 * them, with one extender class per entity. Company2DI, Bank2DI and BankBranch2DI each add a
 * free-text Notes field, while PartyBase2DI adds no fields of its own. Attributes on each class
 * set its display resources, class id, entity category and non-lookup status. Each extender has
 * its own NHibernate map that names the table it is stored in.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Setup.Parties
{
    /// <summary>DI extension of a party (company, bank, branch or counterparty), the counterparty of the transactions.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("PartyBase2DI", typeof(SR))]
    [ClassId("3E8B1A70-4C2D-4F9B-A6E5-7D0C2B9F1A83")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class PartyBase2DI : EntityExtender<PartyBase, int>
    {
    }

    /// <summary>DI extension of a company.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("Company2DI", typeof(SR))]
    [ClassId("9C4D2E81-6B3A-4D7F-B1E0-5A8F3C2D7E94")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class Company2DI : EntityExtender<Company, int>
    {
        /// <summary>Free text about the company.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>DI extension of a bank.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("Bank2DI", typeof(SR))]
    [ClassId("D15E3F92-7C4B-4E80-82F1-6B9A4D3E8FA5")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class Bank2DI : EntityExtender<Bank, int>
    {
        /// <summary>Free text about the bank.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>DI extension of a bank branch.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("BankBranch2DI", typeof(SR))]
    [ClassId("E26F4A03-8D5C-4F91-93A2-7CAB5E4F90B6")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class BankBranch2DI : EntityExtender<BankBranch, int>
    {
        /// <summary>Free text about the branch.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>
    /// The type arguments repeat the extender's own EntityExtender&lt;PartyBase, int&gt; base, so
    /// the extender is keyed by the int id of its PartyBase.
    /// </summary>
    public class PartyBase2DINhibMap : EntityExtenderNhibMap<PartyBase2DI, PartyBase, int>
    {
        /// <summary>
        /// The table is named through MappingConvention. Each map below passes a different name, so
        /// no two extenders share a table.
        /// </summary>
        public PartyBase2DINhibMap() { MappingConvention.TableName<PartyBase2DI>(this, "DI2PRT"); }
    }

    /// <summary>
    /// Same pattern as the PartyBase2DI map, keyed by the Company id.
    /// </summary>
    public class Company2DINhibMap : EntityExtenderNhibMap<Company2DI, Company, int>
    {
        public Company2DINhibMap() { MappingConvention.TableName<Company2DI>(this, "DI2CMP"); }
    }

    /// <summary>
    /// Same pattern, keyed by the Bank id.
    /// </summary>
    public class Bank2DINhibMap : EntityExtenderNhibMap<Bank2DI, Bank, int>
    {
        public Bank2DINhibMap() { MappingConvention.TableName<Bank2DI>(this, "DI2BNK"); }
    }

    /// <summary>
    /// Same pattern, keyed by the BankBranch id.
    /// </summary>
    public class BankBranch2DINhibMap : EntityExtenderNhibMap<BankBranch2DI, BankBranch, int>
    {
        public BankBranch2DINhibMap() { MappingConvention.TableName<BankBranch2DI>(this, "DI2BB"); }
    }
}
