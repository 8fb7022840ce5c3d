/*
 * Defines an AutoMapper profile that builds a treasury transfer JSON from a balancing transfer.
 * Every automatic member mapping is ignored in both directions, so all JSON values come from the
 * AfterMap step, and mapping JSON back to a transfer sets nothing. The credited account's owner
 * supplies both the beneficiary and the creditor fields, with the same identifier, name, postal
 * code and country written into each.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using System.Linq;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public class TreasuryTransferJSONProfile : PaymentTransferBaseJSONProfile<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties, TreasuryTransferJson>
    {
        public TreasuryTransferJSONProfile()
        {
            this.MapTrnToJSON.ForAllMembers(opt => opt.Ignore());
            this.MapTrnToJSON.AfterMap((trn, json) =>
            {
                // The cast throws if the credited account's master is not an Account, and .Value
                // throws if CreID is null.
                var acc = (Account)trn.Participants.AccToCr.Master;
                var creAccId = trn.Participants.CreID.Value;

                var creditor = acc.AccOwner;
                // Uses the first address marked as main. When there is none, every address field
                // gets GetJsonString of null.
                var creditorMainAddress = creditor.Addresses.FirstOrDefault(a => a.Main)?.Addr;
                // Unlike the branch country, this is not null-conditional, so a creditor without a
                // country throws here.
                var creditorCountry = creditor.Country.Id;
                // Takes the code of the first branch identifier whose type code is "BIC".
                var agentBic = acc.Branch.Identifiers.FirstOrDefault(b => b.Identifier.Type.Code == "BIC")?.Identifier.IdentifierCode;
                var agentCountry = acc.Branch.Country?.Id;
                // The account id type comes from the account identifier whose value equals CreID,
                // and is null-based when none matches.
                var creAccType = TransactionJsonHelper.GetAccountIdType(acc.Identifiers.FirstOrDefault(acc => acc.Value == creAccId)?.IdentifierType);

                var mainCreditorIdentifier = creditor.Identifiers.FirstOrDefault(i => i.Main)?.Identifier;
                var creditIdType = TransactionJsonHelper.GetJsonString(TransactionJsonHelper.GetDtsIdentifierCode(mainCreditorIdentifier?.Type?.Id));
                var creditNatId = TransactionJsonHelper.GetJsonString(mainCreditorIdentifier?.IdentifierCode);
                
                json.TransactionType = "TREA";
                // Code and names are cut to 35 characters.
                json.BeneficiaryCode = TransactionJsonHelper.TruncateJsonString(creditor.Code, 35);
                json.BeneficiaryName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(creditor.Description), 35);
                json.BeneficiaryCountryCode = creditorCountry;
                json.BeneficiaryNationalId = creditNatId;
                json.BeneficiaryTypeId = creditIdType;
                json.BeneficiaryId = creditNatId;
                json.CreditorName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(creditor.Description), 35);
                json.CreditorIdType = creditIdType;
                json.CreditorId = creditNatId;
                json.CreditorAdressLine1 = TransactionJsonHelper.GetJsonString(creditorMainAddress?.Line1);
                json.CreditorAdressLine2 = TransactionJsonHelper.GetJsonString(creditorMainAddress?.Line2);
                json.CreditorTown = TransactionJsonHelper.GetJsonString(creditorMainAddress?.City);
                json.BeneficiaryPostalCode = TransactionJsonHelper.GetJsonString(creditorMainAddress?.Zip);
                json.CreditorPostalCode = TransactionJsonHelper.GetJsonString(creditorMainAddress?.Zip);
                json.CreditorCountryCode = creditorCountry;
                // The boolean becomes the string flag "1" for non-resident and "0" otherwise.
                json.CreditorNonResidentIndicator = creditor.NonResident ? "1" : "0";
                json.CreditorAgtBIC = TransactionJsonHelper.GetJsonString(agentBic);
                json.CreditorAgtCountryCode = agentCountry;
                json.CreditorAcctId = creAccId;
                json.CreditorAcctType = creAccType;
                // PadLeft adds zeros to reach three characters but never shortens the string; a
                // value "7" becomes "007", and "1234" stays as it is.
                json.TransactionFinality = trn.Properties.Purpose.ToStringEnumVal().PadLeft(3, '0');
            });

            // With every member ignored, the reverse map produces a transfer whose members are
            // left as created.
            this.MapJSONToTrn.ForAllMembers(opt => opt.Ignore());
        }
    }
}
