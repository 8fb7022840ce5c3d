/*
 * Ties the generic organization identifier to CounterParty as its owner with an int key and marks
 * it as a child entity of CounterParty. The mapping stores it in table CTRP_IDNT, whose key column
 * the base map names CTRP_IDNT_ID, and the validator inherits the base rule that Identifier must
 * be present and itself valid.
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
    ///Класс "Идентификатор контрагента"
    ///</summary>
    [DisplayEntityName("Identifier", typeof(SR))]
    [ClassId("42A57A24-B12C-48B3-9486-B534C807A275")]
    public class OrganizationIdentifierCP : OrganizationIdentifier<int, CounterParty>, IChildEntity<CounterParty, int>
    {
        public OrganizationIdentifierCP() : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationIdentifierCP</c>
    ///</summary>
    public class OrganizationIdentifierCPNhibMap : OrganizationIdentifierNhibMap<OrganizationIdentifierCP>
    {
        public OrganizationIdentifierCPNhibMap()
            : base("CTRP_IDNT")
        { }
    }

    public class OrganizationIdentifierCPValidator : OrganizationIdentifierValidator<OrganizationIdentifierCP, int, CounterParty>
    {
        public OrganizationIdentifierCPValidator()
            : base()
        { }
    }
}
