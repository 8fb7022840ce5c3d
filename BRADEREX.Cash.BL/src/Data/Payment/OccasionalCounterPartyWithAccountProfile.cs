/*
 * Configures two-way AutoMapper maps, inherited from the base profile as MappSetupToOcp and
 * MappOcpToSetup, between a setup object and an occasional counterparty with account. Each map
 * first ignores every member, so only the assignments in its AfterMap callback copy data. Going to
 * the counterparty, the creditor account type and id become a new main identifier attached to it.
 * Going back, the id is read from AccountIdValue.
 */
using AutoMapper;
using System;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class OccasionalCounterPartyWithAccountProfile : OccasionalCounterPartyProfileBase<OccasionalCounterPartyWithAccount>
    {
        public OccasionalCounterPartyWithAccountProfile()
        {
            MappSetupToOcp.ForAllMembers(opt => opt.Ignore());

            MappSetupToOcp.AfterMap((setup, ocp) =>
            {
                ocp.AccDescription = setup.AccDescription;
                ocp.Format = setup.Format;
                ocp.AccountIdentifierType = setup.CreditorAcctType;
                OccasionalCounterpartyAccountIdentifier ocpAccIdentifer = new OccasionalCounterpartyAccountIdentifier
                {
                    Owner = ocp,
                    Main = true,
                    IdentifierGroup = Guid.Empty,
                    IdentifierType = setup.CreditorAcctType,
                    Value = setup.CreditorAcctId
                };
                ocp.Identifiers.Add(ocpAccIdentifer);
                ocp.Currency = setup.AccCurrency;
                ocp.BIC = setup.CreditorAgtBIC;
                ocp.AccBranchCountry = setup.AccBranchCountry;
            });


            MappOcpToSetup.ForAllMembers(opt => opt.Ignore());

            MappOcpToSetup.AfterMap((ocp, setup) =>
            {
                setup.AccDescription = ocp.AccDescription;
                setup.Format = ocp.Format;
                setup.CreditorAcctType = ocp.AccountIdentifierType;
                setup.CreditorAcctId = ocp.AccountIdValue;
                setup.AccCurrency = ocp.Currency;
                setup.CreditorAgtBIC = ocp.BIC;
                setup.AccBranchCountry = ocp.AccBranchCountry;
                // AccBranchCountry must be non-null here, otherwise reading Id throws; the country
                // code comes from the same branch country object assigned on the line above.
                setup.CreditorCountryCode = ocp.AccBranchCountry!.Id;
            });
        }
    }
}
