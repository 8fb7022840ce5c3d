/*
 * Ties the generic organization address entity to Company as its owner with an int key, and
 * supplies its NHibernate mapping and validator for that pairing. The mapping hands the table name
 * CMP_ADDR to the shared address map, which also derives the key column from it, while the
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
    ///Класс "Адрес организации"
    ///</summary>
    [DisplayEntityName("Address", typeof(SR))]
    [ClassId("3659656E-70E7-42BF-85DD-B51C4F84416E")]
    public class OrganizationAddressC : OrganizationAddress<int, Company>
    {
        public OrganizationAddressC()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationAddressC</c>
    ///</summary>
    public class OrganizationAddressCNhibMap : OrganizationAddressNhibMap<OrganizationAddressC>
    {
        /// <summary>
        /// Changing this table name also changes the derived key column, CMP_ADDR_ID.
        /// </summary>
        public OrganizationAddressCNhibMap()
            : base("CMP_ADDR")
        { }
    }

    [DisplayEntityName("Address", typeof(SR))]
    public class OrganizationAddressCValidator : OrganizationAddressValidator<OrganizationAddressC, int, Company>
    {
        public OrganizationAddressCValidator()
            : base()
        { }
    }
}
