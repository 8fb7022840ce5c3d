/*
 * Ties the generic organization identifier to BankBranch as its owner with an int key and marks it
 * as a child entity of BankBranch. The mapping stores it in table BNKBR_IDNT, whose key column the
 * base map names BNKBR_IDNT_ID, and the validator inherits the base rule that Identifier must be
 * present and itself valid.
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
    ///Класс "Идентификатор филиала банка"
    ///</summary>
    [DisplayEntityName("Identifier", typeof(SR))]
    [ClassId("F9607459-E444-4C81-9A6C-CBB905DCF020")]
    public class OrganizationIdentifierBB : OrganizationIdentifier<int, BankBranch>, IChildEntity<BankBranch, int>
    {
        public OrganizationIdentifierBB()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationIdentifierBB</c>
    ///</summary>
    public class OrganizationIdentifierBBNhibMap : OrganizationIdentifierNhibMap<OrganizationIdentifierBB>
    {
        public OrganizationIdentifierBBNhibMap()
            : base("BNKBR_IDNT")
        { }
    }

    public class OrganizationIdentifierBBValidator : OrganizationIdentifierValidator<OrganizationIdentifierBB, int, BankBranch>
    {
        public OrganizationIdentifierBBValidator()
            : base()
        { }
    }
}
