/*
 * Ties the generic organization address entity to BankBranch as its owner with an int key, and
 * supplies its NHibernate mapping and validator for that pairing. The mapping hands the table name
 * BNKBR_ADDR to the shared address map, which also derives the key column from it, while the
 * validator adds no rules beyond its base.
 */
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator;
using NHibernate.Validator.Cfg.Loquacious;
using System.Diagnostics.Contracts;

namespace BRADEREX.GeneralSetup.BL
{
    ///<summary>
    ///Класс "Адрес филиала банка"
    ///</summary>
    [DisplayEntityName("Address", typeof(SR))]
    [ClassId("CFADD312-56C7-45F7-A011-E22E1E2FCEAA")]
    public class OrganizationAddressBB : OrganizationAddress<int, BankBranch>
    {
        public OrganizationAddressBB()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationAddressBB</c>
    ///</summary>
    public class OrganizationAddressBBNhibMap : OrganizationAddressNhibMap<OrganizationAddressBB>
    {
        /// <summary>
        /// Changing this table name also changes the derived key column, BNKBR_ADDR_ID.
        /// </summary>
        public OrganizationAddressBBNhibMap()
            : base("BNKBR_ADDR")
        { }
    }

    [DisplayEntityName("Address", typeof(SR))]
    public class OrganizationAddressBBValidator : OrganizationAddressValidator<OrganizationAddressBB, int, BankBranch>
    {
        public OrganizationAddressBBValidator()
            : base()
        { }
    }
}
