/*
 * Turns a payment transfer entity into a flat object of string fields for outbound service
 * messages, and supplies helpers that pick the target type and clean values. The profile ignores
 * every member by convention and then fills the whole target in one AfterMap callback, reading the
 * debtor account, its branch and owner, and the fee account loaded through the IoC container. The
 * reverse map is registered but sets no members. GetTransactionJsonObj uses the global mapper, so
 * these maps must already be registered there, and it then maps non-null extenders onto the same
 * payment JSON instance.
 */
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tools;
using System;
using System.Globalization;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public class PaymentTransferBaseJSONProfile<T, TParticipants, TProperties, TJSON> : Profile
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TJSON : PaymentTransferBaseJson, new()
    {
        private IMappingExpression<T, TJSON> _mapTrnToJSON;
        /// <summary>
        /// The map is created on first access and cached, so repeated access configures one map
        /// instead of registering a second one.
        /// </summary>
        public IMappingExpression<T, TJSON> MapTrnToJSON => _mapTrnToJSON ?? (_mapTrnToJSON = CreateMap<T, TJSON>());

        private IMappingExpression<TJSON, T> _mapJSONToTrn;

        public IMappingExpression<TJSON, T> MapJSONToTrn =>
            _mapJSONToTrn ?? (_mapJSONToTrn = CreateMap<TJSON, T>());

        public PaymentTransferBaseJSONProfile()
        {
            // Ignoring all members stops convention matching from copying anything, so every value
            // on the target comes only from the AfterMap callback below.
            MapTrnToJSON
                .ForAllMembers(opt => { opt.Ignore(); });
            MapTrnToJSON
                .AfterMap((trn, json) =>
                {
                    var debtorAcc = trn.Participants.AccToDb.GetAccount();
                    var branch = debtorAcc.Branch;
                    var branchIdentifiers = branch.Identifiers;
                    // A branch with no BIC identifier yields an empty string, and that value feeds
                    // both IssuingAgentBIC and DebtorAgentBIC.
                    var branchBic = branchIdentifiers
                        .FirstOrDefault(b => b.Identifier.Type.Code == "BIC")?.Identifier?.IdentifierCode ?? string.Empty;
                    var branchAgentNationalId =
                        branchIdentifiers.FirstOrDefault(b => b.Identifier.Type.Code == "SIRET")?.Identifier
                            ?.IdentifierCode ?? string.Empty;
                    var debtorAccId = trn.Participants.DebID.Value;
                    // The account type comes from the debtor account identifier whose value equals
                    // DebID. If none matches, the null type becomes an empty string.
                    var debtorAccIdType = TransactionJsonHelper.GetAccountIdType(debtorAcc.Identifiers
                        .FirstOrDefault(acc => acc.Value == debtorAccId)?.IdentifierType);

                    // The fee account is loaded by its owner id only when a fee account id is set.
                    // Otherwise the charges account type stays empty.
                    var feeAccount = trn.Properties.FeeAccID == null ? null : IocContainer.Get<IRepository<Account, long>>().Get(trn.Properties.FeeAccID.Owner.Id);
                    var feeAccIdType =
                        feeAccount == null ? 
                            string.Empty :
                            TransactionJsonHelper.GetAccountIdType(feeAccount.Identifiers.FirstOrDefault(
                            acc => acc.Value == trn.Properties.FeeAccID.Value)?.IdentifierType);

                    var issuer = debtorAcc.AccOwner;
                    var mainIdentifier = issuer.Identifiers.FirstOrDefault(c => c.Main)?.Identifier;
                    var issuerNationalIdent = TransactionJsonHelper.GetJsonString(mainIdentifier?.IdentifierCode);
                    // The main identifier's type id is translated through the repository into its
                    // DTS code. A missing identifier or type gives an empty string.
                    var issuerNationalIDType = TransactionJsonHelper.GetJsonString(TransactionJsonHelper.GetDtsIdentifierCode(mainIdentifier?.Type?.Id));
                    var localAddress = issuer.Addresses.FirstOrDefault(a => a.Main)?.Addr;
                    var localCountryCode = issuer.Country.Id;

                    // The currency's decimal count drives the amount format. For example, 2 gives
                    // "f2", so 1234.5 is written as "1234.50".
                    var decimalsNumber = trn.Properties.TrnCcy.DecimalsNumber.ToStringInvariant();

                    json.Transaction = trn;

                    json.IssuingAgentBIC = branchBic;
                    json.DebtorAgentName = branch.Description;
                    json.DebtorAgentBIC = branchBic;
                    // Commas are replaced before the description is cut to 140 characters, so the
                    // limit applies to the cleaned text.
                    json.InitiatingPartyName = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(issuer.Description), 140);
                    json.InitiatingPartyPostalCode = TransactionJsonHelper.GetJsonString(localAddress?.Zip);
                    json.InitiatingPartyNationalId = issuerNationalIdent;
                    json.InitiatingPartyIdType = issuerNationalIDType;
                    json.InitiatingPartyId = issuerNationalIdent;
                    json.InitiatingPartyCountryCode = localCountryCode;
                    json.DebtorName1 = TransactionJsonHelper.TruncateJsonString(TransactionJsonHelper.GetJsonString(issuer.Description), 140);
                    json.DebtorAdressLine1 = TransactionJsonHelper.GetJsonString(localAddress?.Line1);
                    json.DebtorAdressLine2 = TransactionJsonHelper.GetJsonString(localAddress?.Line2);
                    json.DebtorTown = TransactionJsonHelper.GetJsonString(localAddress?.City);
                    json.DebtorNonResidentIndicator = issuer.NonResident ? "1" : "0";
                    json.DebtorCountryCode = localCountryCode;
                    json.DebtorIdType = issuerNationalIDType;
                    json.DebtorId = issuerNationalIdent;
                    json.DebtorAcctCountryCode = debtorAcc.Branch.Country?.Id;
                    json.DebtorAcctId = debtorAccId;
                    json.DebtorAcctCurrency = debtorAcc.Currency.Id;
                    json.DebtorPostalCode = localAddress?.Zip ?? String.Empty;
                    json.DebtorAcctType = debtorAccIdType;
                    json.DebtorAgentNationalId = branchAgentNationalId;
                    json.ChargesAcctId = TransactionJsonHelper.GetJsonString(trn.Properties.FeeAccID?.Value);
                    json.ChargesAcctType = feeAccIdType;
                    // The custom number format forces "." as the decimal separator whatever the
                    // current culture is.
                    json.TransactionAmount = trn.Properties.TrnAmount.ToString($"f{decimalsNumber}", TransactionJsonHelper._jsonNumberFormat);
                    json.TransactionAmountDecimalNb = decimalsNumber;
                    json.TransactionTransfertCurrency = trn.Properties.TrnCcy.Id;
                    json.TransactionReference = trn.GeneralInfo.TrnNumber;
                    // The format is a two-digit day, two-digit month and four-digit year with no
                    // separators.
                    json.TransactionExecutionDate = trn.Properties.TrnDate.ToString("ddMMyyyy");
                    // An enum value of 0 leaves the field empty. Otherwise the enum's string is
                    // left-padded with zeros to three characters, so "2" becomes "002".
                    json.TransactionFeesImputation = (short) trn.Properties.AllocationOfFees == 0 ? string.Empty : trn.Properties.AllocationOfFees.ToStringEnumVal().PadLeft(3, '0');
                    json.TransactionReason = TransactionJsonHelper.GetJsonString(trn.Properties.Reasons);
                    json.TransactionIntraCompanyIndicator = "0";
                    json.TransactionUrgentIndicator = trn.Properties.InstructionPriority ? "1" : "0";
                    json.TransactionEconomicReason = TransactionJsonHelper.GetJsonString(trn.Properties.EconomicType?.Code);
                    json.TransactionEconomicCountry = TransactionJsonHelper.GetJsonString(trn.Properties.Country?.Id);
                });

            MapJSONToTrn
                .ForAllMembers(opt => { opt.Ignore(); });
        }
    }

    internal static class TransactionJsonHelper
    {
        /// <summary>
        /// Only NumberDecimalSeparator is changed. All other settings keep NumberFormatInfo
        /// defaults.
        /// </summary>
        internal static readonly NumberFormatInfo _jsonNumberFormat = new NumberFormatInfo() {NumberDecimalSeparator = "."};

        internal static PaymentTransferBaseJson GetTransactionJsonObj<T, TParticipants, TProperties>(EntityWithExtenders<T, long> ewe) 
            where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, IEntityWithWarnings
            where TParticipants : PaymentTransferBaseParticipants, new()
            where TProperties : PaymentTransferBaseProperties, new()
        {
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            // This is true when the entity's runtime type equals BalancingTransfer or is one of
            // its base types. That entity becomes a treasury JSON, and its extenders are not
            // mapped.
            if (ewe.Entity.GetType().IsAssignableFrom(typeof(BalancingTransfer)))
            {
                var transferJson = new TreasuryTransferJson();
                mapper.Map(ewe.Entity, transferJson);
                return transferJson;
            }

            var paymentTransferJson = new PaymentTransferJson();
            mapper.Map(ewe.Entity, paymentTransferJson);

            // Each non-null extender is mapped onto the same object in enumeration order, so a
            // later extender can overwrite fields set earlier.
            foreach (var pair in ewe.Extenders)
                if (pair.Value != null)
                    mapper.Map(pair.Value, paymentTransferJson);

            return paymentTransferJson;
        }

        internal static string GetJsonString(string value)
        {
            // Null or whitespace input becomes an empty string. Commas become hyphens, so "Paris,
            // FR" becomes "Paris- FR".
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Replace(',', '-');
        }

        internal static string TruncateJsonString(this string value, int length)
        {
            // Null or whitespace input is returned unchanged, so null stays null. Longer strings
            // keep their first length characters.
            return string.IsNullOrWhiteSpace(value) || value.Length <= length ? value : value.Substring(0, length);
        }

        internal static string GetDtsIdentifierCode(short? identifierId)
        {
            // A null id gives an empty string. An id with no repository row gives null, which
            // GetJsonString later turns into an empty string.
            if (identifierId != null)
                return IocContainer.Get<IRepository<IdentifierType2Payment, short>>().Get(identifierId.Value)?.DtsIdentifierCode;
            return string.Empty;
        }

        internal static string GetAccountIdType(AccountIDType? accountIDType)
        {
            // Iban maps to "1", any other type to "0", and a missing type to an empty string.
            return accountIDType == null ? string.Empty : accountIDType == AccountIDType.Iban ? "1" : "0";
        }
    }
}
