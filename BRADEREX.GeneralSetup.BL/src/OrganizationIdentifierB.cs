/*
 * Ties the generic organization identifier to Bank as its owner with an int key and marks it as a
 * child entity of Bank. The mapping stores it in table BNK_IDNT, whose key column the base map
 * names BNK_IDNT_ID, and the validator inherits the base rule that Identifier must be present and
 * itself valid.
 */
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using System.Diagnostics.Contracts;

namespace BRADEREX.GeneralSetup.BL
{
    ///<summary>
    ///Класс "Идентификатор банка"
    ///</summary>
    [DisplayEntityName("Identifier", typeof(SR))]
    [ClassId("10F9ACCA-B93A-4BCD-80FC-101E318C9009")]
    public class OrganizationIdentifierB : OrganizationIdentifier<int, Bank>, IChildEntity<Bank, int>
    {
        public OrganizationIdentifierB()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationIdentifierB</c>
    ///</summary>
    public class OrganizationIdentifierBNhibMap : OrganizationIdentifierNhibMap<OrganizationIdentifierB>
    {
        public OrganizationIdentifierBNhibMap()
            : base("BNK_IDNT")
        { }
    }

    public class OrganizationIdentifierBValidator : OrganizationIdentifierValidator<OrganizationIdentifierB, int, Bank>
    {
        public OrganizationIdentifierBValidator()
            : base()
        { }
    }
}
