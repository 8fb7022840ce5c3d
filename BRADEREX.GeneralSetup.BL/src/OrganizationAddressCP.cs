/*
 * Ties the generic organization address entity to CounterParty as its owner with an int key, and
 * supplies its NHibernate mapping and validator for that pairing. The mapping hands the table name
 * CTRP_ADDR to the shared address map, which also derives the key column from it, while the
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
    ///Класс "Адрес контрагента"
    ///</summary>
    [DisplayEntityName("Address", typeof(SR))]
    [ClassId("C840994C-1159-4BD7-8AE2-CD4682B15322")]
    public class OrganizationAddressCP : OrganizationAddress<int, CounterParty>
    {
        public OrganizationAddressCP()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationAddressCP</c>
    ///</summary>
    public class OrganizationAddressCPNhibMap : OrganizationAddressNhibMap<OrganizationAddressCP>
    {
        /// <summary>
        /// Changing this table name also changes the derived key column, CTRP_ADDR_ID.
        /// </summary>
        public OrganizationAddressCPNhibMap()
            : base("CTRP_ADDR")
        { }
    }

    [DisplayEntityName("Address", typeof(SR))]
    public class OrganizationAddressCPValidator : OrganizationAddressValidator<OrganizationAddressCP, int, CounterParty>
    {
        public OrganizationAddressCPValidator()
            : base()
        { }
    }
}
