/*
 * Builds a payment transfer's JSON payload through the MapTrnToJSON and MapJSONToTrn maps
 * inherited from PaymentTransferBaseJSONProfile, with convention mapping switched off in both
 * directions. All outbound values are set in one AfterMap callback. It first fills the initiating
 * party from the company participant. It then takes beneficiary and creditor data from one of two
 * sources: the occasional creditor party when IsCreOccPrty is set, otherwise the credited
 * account's master record, that account's owner and the beneficiary party. It ends by setting the
 * purpose code and blanking the intermediary-agent fields.
 */
using AutoMapper;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public class PaymentTransferJSONProfile : PaymentTransferBaseJSONProfile<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, PaymentTransferJson>
    {
        public PaymentTransferJSONProfile()
        {
            // Since every member is ignored, a JSON field not assigned in the callback keeps its
            // default, so a new field must be set explicitly here.
            MapTrnToJSON.ForAllMembers(opt => opt.Ignore());
            MapTrnToJSON.AfterMap((trn, json) =>
            {
                var company = trn.Participants.InPrty;
                // Uses the company identifier flagged Main; with none, its code and type id reach
                // the helpers as null.
                var initiatingPartyIdentifier = company.Identifiers.FirstOrDefault(c => c.Main)?.Identifier;
                var initiatingPartyIdentifierVal = TransactionJsonHelper.GetJsonString(initiatingPartyIdentifier?.IdentifierCode);
                json.TransactionType = "SUPP";
                json.InitiatingPartyName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(company.Description), 140);
                json.InitiatingPartyNationalId = initiatingPartyIdentifierVal;
                json.InitiatingPartyIdType = TransactionJsonHelper.GetJsonString(TransactionJsonHelper.GetDtsIdentifierCode(initiatingPartyIdentifier?.Type?.Id));
                // One identifier value serves as both the national id and the party id.
                json.InitiatingPartyId = initiatingPartyIdentifierVal;
                json.InitiatingPartyPostalCode = TransactionJsonHelper.GetJsonString(company.Addresses.FirstOrDefault(a => a.Main)
                                                                                               ?.Addr.Zip);
                // Country is read without a null guard, so the company must have a country or the
                // mapping throws.
                json.InitiatingPartyCountryCode = company.Country.Id;

                // For an occasional creditor, one description string is used as the code and name
                // of both the beneficiary and the creditor.
                if (trn.IsCreOccPrty)
                {
                    // The description is passed through TruncateJsonString with a limit of 35.
                    var accountId = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(trn.CreOccPrty.Description), 35);
                    var nationalId = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.NationalIdentifier);
                    var idTypeId = TransactionJsonHelper.GetJsonString(TransactionJsonHelper
                                                                      .GetDtsIdentifierCode(trn.CreOccPrty.BeneficiaryIdentifier?.Id));

                    json.BeneficiaryCode = accountId;
                    json.BeneficiaryName = accountId;
                    json.BeneficiaryPostalCode = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.CpZip);
                    json.BeneficiaryCountryCode = trn.CreOccPrty.CpCountry.Id;
                    json.BeneficiaryNationalId = nationalId;
                    json.BeneficiaryTypeId = idTypeId;
                    json.BeneficiaryId = nationalId;

                    json.CreditorCode = accountId;
                    json.CreditorName = accountId;
                    json.CreditorIdType = idTypeId;
                    json.CreditorId = nationalId;
                    json.CreditorAdressLine1 = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.CpAddressLine1);
                    json.CreditorAdressLine2 = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.CpAddressLine2);
                    json.CreditorTown = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.CpCity);
                    json.CreditorPostalCode = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.CpZip);
                    // The creditor country comes from the account branch country, not from
                    // CpCountry, which is used for the beneficiary.
                    json.CreditorCountryCode = trn.CreOccPrty.AccBranchCountry.Id;
                    // Booleans are sent as the strings "1" and "0".
                    json.CreditorNonResidentIndicator = trn.CreOccPrty.NonResident ? "1" : "0";
                    json.CreditorAgtBIC = TransactionJsonHelper.GetJsonString(trn.CreOccPrty.BIC);
                    json.CreditorAgtCountryCode = trn.CreOccPrty.AccBranchCountry.Id;
                    json.CreditorAcctId = trn.CreOccPrty.AccountIdValue;
                    // FreeForm gives "1"; any other account id type gives "0".
                    json.CreditorAcctType = trn.CreOccPrty.AccountIdType == AccountIDType.FreeForm ? "1" : "0";
                }
                else
                {
                    // Otherwise creditor data comes from the master record of the account being
                    // credited.
                    var creAccPrty = trn.Participants.AccToCr.Master;
                    var creAccOwner = creAccPrty.AccOwner;
                    var creAccOwnerAddr = creAccOwner.Addresses.FirstOrDefault(a => a.Main)?.Addr;
                    // Agent BIC fallback order: the branch identifier whose type code is "BIC",
                    // then BranchCode, then an empty string. For example, a null Branch with
                    // BranchCode set yields BranchCode.
                    var creBankIdentifier = creAccPrty.Branch?.Identifiers.FirstOrDefault(b => b.Identifier.Type.Code == "BIC")?.Identifier.IdentifierCode ?? creAccPrty.BranchCode ?? string.Empty;
                    // The country falls back from the branch's country to BranchCountry and can
                    // end up null.
                    var creCountry = creAccPrty.Branch?.Country?.Id ?? creAccPrty.BranchCountry?.Id;
                    var creAccId = trn.Participants.CreID.Value;
                    // The account type comes from the account identifier whose value equals
                    // CreID.Value; with no match, null is passed to GetAccountIdType.
                    var creAccType = TransactionJsonHelper.GetAccountIdType(creAccPrty.Identifiers
                        .FirstOrDefault(acc => acc.Value == creAccId)?.IdentifierType);

                    var benPrty = trn.Participants.BenPrty;
                    var benIdentifier = benPrty.Identifiers.FirstOrDefault(i => i.Main)?.Identifier;
                    var benIdentifierType = TransactionJsonHelper.GetJsonString(TransactionJsonHelper.GetDtsIdentifierCode(benIdentifier?.Type?.Id));
                    var benIdentifierVal = TransactionJsonHelper.GetJsonString(benIdentifier?.IdentifierCode);

                    json.BeneficiaryCode = TransactionJsonHelper.TruncateJsonString(benPrty.Code, 35);
                    json.BeneficiaryName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(benPrty.Description), 35);
                    // The beneficiary postal code takes the first address, whichever is flagged
                    // Main.
                    json.BeneficiaryPostalCode = TransactionJsonHelper.GetJsonString(benPrty.Addresses.FirstOrDefault()?.Addr.Zip);
                    json.BeneficiaryCountryCode = benPrty.Country.Id;
                    json.BeneficiaryNationalId = benIdentifierVal;
                    json.BeneficiaryTypeId = benIdentifierType;
                    json.BeneficiaryId = benIdentifierVal;

                    json.CreditorCode = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(creAccOwner.Code), 35);
                    json.CreditorName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(creAccOwner.Description), 35);
                    // The creditor id type and id reuse the beneficiary's main identifier, not the
                    // account owner's.
                    json.CreditorIdType = benIdentifierType;
                    json.CreditorId = benIdentifierVal;
                    json.CreditorAdressLine1 = TransactionJsonHelper.GetJsonString(creAccOwnerAddr?.Line1);
                    json.CreditorAdressLine2 = TransactionJsonHelper.GetJsonString(creAccOwnerAddr?.Line2);
                    json.CreditorTown = TransactionJsonHelper.GetJsonString(creAccOwnerAddr?.City);
                    json.CreditorPostalCode = TransactionJsonHelper.GetJsonString(creAccOwnerAddr?.Zip);
                    json.CreditorCountryCode = creAccOwner.Country.Id;
                    json.CreditorNonResidentIndicator = creAccOwner.NonResident ? "1" : "0";
                    json.CreditorAgtBIC = TransactionJsonHelper.GetJsonString(creBankIdentifier);
                    json.CreditorAgtCountryCode = creCountry;
                    json.CreditorAcctId = creAccId;
                    json.CreditorAcctType = creAccType;
                }

                // The purpose string is left-padded with zeros to three characters, so "5" becomes
                // "005". Longer strings are left unchanged.
                json.TransactionFinality = trn.Properties.Purpose.ToStringEnumVal().PadLeft(3, '0');
                // A plain transfer has no intermediary agent, so every intermediary field is sent
                // empty.
                json.IntermdediaryAgtBIC = string.Empty;
                json.IntermdediaryAgtName = string.Empty;
                json.IntermdediaryAgtAdressLine1 = string.Empty;
                json.IntermdediaryAgtAdressLine2 = string.Empty;
                json.IntermdediaryAgtAdressLine3 = string.Empty;
                json.IntermdediaryAgtCountryCode = string.Empty;
                json.IntermdediaryAgtCountryCode = string.Empty;
            });

            // The reverse map ignores every member, so mapping JSON back to a transfer copies no
            // values.
            MapJSONToTrn.ForAllMembers(opt => opt.Ignore());
        }
    }
}
