/*
 * Ties the generic organization identifier to Company as its owner with an int key and marks it as
 * a child entity of Company. The mapping stores it in table CMP_IDNT, whose key column the base
 * map names CMP_IDNT_ID, and the validator inherits the base rule that Identifier must be present
 * and itself valid.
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
    ///Класс "Идентификатор организации"
    ///</summary>
    [DisplayEntityName("Identifier", typeof(SR))]
    [ClassId("72C38DC9-9DFA-4A1B-BDEC-93592ACC0FB3")]
    public class OrganizationIdentifierC : OrganizationIdentifier<int, Company>, IChildEntity<Company, int>
    {
        public OrganizationIdentifierC()
            : base()
        { }
    }

    ///<summary>
    ///Маппинг для <c>OrganizationIdentifierC</c>
    ///</summary>
    public class OrganizationIdentifierCNhibMap : OrganizationIdentifierNhibMap<OrganizationIdentifierC>
    {
        public OrganizationIdentifierCNhibMap()
            : base("CMP_IDNT")
        { }
    }

    public class OrganizationIdentifierCValidator : OrganizationIdentifierValidator<OrganizationIdentifierC, int, Company>
    {
        public OrganizationIdentifierCValidator()
            : base()
        { }
    }
}
