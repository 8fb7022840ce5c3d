/*
 * Validates Bank entities purely through PartyBaseValidator, instantiated with Bank's identifier,
 * address and net-address types.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Localization;

namespace BRADEREX.GeneralSetup.BL
{
    public class BankValidator : PartyBaseValidator<Bank, OrganizationIdentifierB, OrganizationAddressB, NetAddressB>
    {
    }
}
