/*
 * Ties the generic organization address entity to Bank as its owner with an int key, and supplies
 * its NHibernate mapping and validator for that pairing. The mapping hands the table name BNK_ADDR
 * to the shared address map, which also derives the key column from it, while the validator adds
 * no rules beyond its base.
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
    ///Класс "Адрес банка"
    ///</summary>
    [DisplayEntityName("Address", typeof(SR))]
    [ClassId("FC431919-225F-4C33-8337-8F730AAC0E87")]
    public class OrganizationAddressB : OrganizationAddress<int, Bank>
    {
        public OrganizationAddressB()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationAddressB</c>
    ///</summary>
    public class OrganizationAddressBNhibMap : OrganizationAddressNhibMap<OrganizationAddressB>
    {
        /// <summary>
        /// Changing this table name also changes the derived key column, BNK_ADDR_ID.
        /// </summary>
        public OrganizationAddressBNhibMap()
            : base("BNK_ADDR")
        {
        }
    }

    [DisplayEntityName("Address", typeof(SR))]
    public class OrganizationAddressBValidator : OrganizationAddressValidator<OrganizationAddressB, int, Bank>
    {
        public OrganizationAddressBValidator()
            : base()
        { }
    }
}
