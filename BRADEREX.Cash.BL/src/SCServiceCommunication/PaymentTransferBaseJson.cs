using System;
using BRADEREX.Cash.BL.Data.Payment;
using Newtonsoft.Json;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// The class is given a display name through the "TreasuryTransfer" entry of SR. These
    /// attributes do not change the JSON. Every serialized property below has an explicit Order, so
    /// the output follows those numbers. Newtonsoft.Json gives a property with no Order the default
    /// of -1, which places it ahead of all of these. A new field needs its own Order, and the gaps
    /// between the numbers leave room for one without renumbering. Two properties with the same
    /// Order have no guaranteed relative position, so each value should stay unique. All fields are
    /// strings, so any formatting of numbers, codes or dates happens where they are filled. A null
    /// string is written as a JSON null unless the serializer settings say otherwise.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TreasuryTransfer", typeof(SR))]
    public class PaymentTransferBaseJson
    {
        /// <summary>
        /// Without JsonIgnore the whole source transaction would be serialized into the payload.
        /// Newtonsoft.Json skips it, so it only carries the source object next to the flat string
        /// fields. Nothing sent to the service comes from it unless the matching field is set.
        /// </summary>
        [JsonIgnore]
        public PaymentTransferBase Transaction { get; set; }
        /// <summary>
        /// Type de l'objet.
        /// </summary>
        [JsonProperty(Order = 0)]
        public string TransactionType { get; set; }
        /// <summary>
        /// BIC de l'agent émetteur.
        /// </summary>
        [JsonProperty(Order = 10)]
        public string IssuingAgentBIC { get; set; }
        /// <summary>
        /// Nom de l’agent de l’émetteur.
        /// </summary>
        [JsonProperty(Order = 15)]
        public string DebtorAgentName { get; set; }
        /// <summary>
        /// BIC de l'institution agissant comme agent financier du débiteur.
        /// DBMS : balise <content>/CdtTrfTxInf/DbtrAgt/BIC</content>.
        /// </summary> 
        [JsonProperty(Order = 20)]
        public string DebtorAgentBIC { get; set; }
        /// <summary>
        /// Nom de la banque.
        /// </summary>
        [JsonProperty(Order = 30)]
        public string InitiatingPartyName { get; set; }
        /// <summary>
        /// Unique et non ambigu identifiant de la partie initiant l'instruction de paiement.
        /// </summary>
        [JsonProperty(Order = 40)]
        public string InitiatingPartyNationalId { get; set; }
        /// <summary>
        /// Orders 41 and 42 put the initiating party's ID type and ID between its national ID (40)
        /// and its postal code (45). The JSON order follows the Order values, not where the
        /// properties sit in this file, so renumbering either one moves it in the payload.
        /// </summary>
        [JsonProperty(Order = 41)]
        public string InitiatingPartyIdType { get; set; }
        /// <summary>
        /// The ID at 42 comes right after its type at 41. A reader of the payload in field order
        /// sees the type before the value it describes.
        /// </summary>
        [JsonProperty(Order = 42)]
        public string InitiatingPartyId { get; set; }
        /// <summary>
        /// Code postal de la banque.
        /// DBMS : balise <content>/CdtTrfTxInf/InitgPty/PstlAdr/PstCd</content> 
        /// </summary>
        [JsonProperty(Order = 45)]
        public string InitiatingPartyPostalCode { get; set; }
        /// <summary>
        /// Pays in lequel une personne  reside (code a 2 lettres).
        /// </summary>
        [JsonProperty(Order = 50)]
        public string InitiatingPartyCountryCode { get; set; }

        /// <summary>
        /// Nom of the party sending the instruction.
        /// DBMS : balise <content>Dbtr/Nm</content>.
        /// </summary>
        [JsonProperty(Order = 60)]
        public string DebtorName1 { get; set; }
        /// <summary>
        /// Address of the debtor in an address format.
        /// DBMS : balise <content>Dbtr/PstlAdr/AdrLine</content>.
        /// </summary>
        [JsonProperty(Order = 70)]
        public string DebtorAdressLine1 { get; set; }
        /// <summary>
        /// Address of the debtor in an address format.
        /// DBMS : balise <content>Dbtr/PstlAdr/AdrLine</content>.
        /// </summary>
        [JsonProperty(Order = 80)]
        public string DebtorAdressLine2 { get; set; }
        /// <summary>
        /// Name of the built-up area (i.e., city, town, village) in which an address is located.
        /// DBMS : balise <content>Dbtr/PstlAdr/TwnNm</content>.
        /// </summary>
        [JsonProperty(Order = 90)]
        public string DebtorTown { get; set; }
        /// <summary>
        /// Non-resident indicator of the debtor.
        /// </summary>
        [JsonProperty(Order = 91)]
        public string DebtorNonResidentIndicator { get; set; }

        /// <summary>
        /// Specifies the currency in which an account is held.
        /// </summary>
        [JsonProperty(Order = 95)]
        public string DebtorAcctCurrency { get; set; }
        /// <summary>
        /// Postal code of the address's location.
        /// DBMS : balise <content>Dbtr/PstlAdr/PstCd</content>.
        /// </summary>
        [JsonProperty(Order = 97)]
        public string DebtorPostalCode { get; set; }
        /// <summary>
        /// Specific country of the address is located.
        /// </summary>
        [JsonProperty(Order = 100)]
        public string DebtorCountryCode { get; set; }
        /// <summary>
        /// 'NIDN' (not private) or 'CCPT' (passport)
        /// Code for the type of ID on file for the customer (i.e., passport number or identity card number, beneficiary no, etc. 
        /// </summary>
        [JsonProperty(Order = 104)]
        public string DebtorIdType { get; set; }
        /// <summary>
        /// Financial institution's assigned customer identifier.
        /// DBMS : CdtTrfTxInf/Dbtr/Id/OrgId/Othr/Id
        /// DBMS : CdtTrfTxInf/Dbtr/Id/PrvtId/Othr/Id
        /// </summary>
        [JsonProperty(Order = 105)]
        public string DebtorId { get; set; }

        /// <summary>
        /// Specific country of the address is located.
        /// </summary>
        [JsonProperty(Order = 110)]
        public string DebtorAcctCountryCode { get; set; }
        /// <summary>
        /// Unique and unambiguous identification for the account between the account owner and the account servicer.
        /// The IBAN number of the debtor.
        /// DBMS : balise <content>/CdtTrfTxInf/DbtrAcct/Id</content>.
        /// </summary>
        [JsonProperty(Order = 120)]
        public string DebtorAcctId { get; set; }

        /// <summary>
        /// Specifies the nature, or use of an account.
        /// DBMS : balise <content>/CdtTrfTxInf/DbtrAcct/Tp</content>.
        /// </summary>
        [JsonProperty(Order = 130)]
        public string DebtorAcctType { get; set; }
        /// <summary>
        /// Order 132 puts the debtor agent's national ID after the debtor account type (130) and
        /// before the charges account fields (133, 134). The debtor agent's BIC and name are sent
        /// much earlier, at 15 and 20, so the agent's data is not grouped in the payload.
        /// </summary>
        [JsonProperty(Order = 132)]
        public string DebtorAgentNationalId { get; set; }
        /// <summary>
        /// Unique and unambiguous identification for the account between the account owner and the account servicer.
        /// </summary>
        [JsonProperty(Order = 133)]
        public string ChargesAcctId { get; set; }
        /// <summary>
        /// Specifies the nature, or use of an account.
        /// </summary>
        [JsonProperty(Order = 134)]
        public string ChargesAcctType { get; set; }
        /// <summary>
        /// Une valeur fixe VIR.S'Il s'agit d'un transfert Sepa, le type est enregistré à SEP.
        /// </summary>
        [JsonProperty(Order = 135)]
        public string BeneficiaryCode { get; set; }
        /// <summary>
        /// Nom du créancier.
        /// DBMS : CR, CBL, NC3
        /// </summary>
        [JsonProperty(Order = 140)]
        public string BeneficiaryName { get; set; }
        /// <summary>
        /// Postal code of the address's location.
        /// DBMS : TXTFLD
        /// </summary>
        [JsonProperty(Order = 145)]
        public string BeneficiaryPostalCode { get; set; }
        /// <summary>
        /// Specific country of the address is located.
        /// DBMS : CR, SYMBOL
        /// </summary>
        [JsonProperty(Order = 150)]
        public string BeneficiaryCountryCode { get; set; }
        /// <summary>
        /// The national identifier for the counterpart.
        /// </summary>
        [JsonProperty(Order = 155)]
        public string BeneficiaryNationalId { get; set; } 
        /// <summary>
        /// 'NIDN' (not private) or 'CCPT' (passport)
        /// Code for the type of ID on file for the customer (i.e., passport number or identity card number, beneficiary no, etc. 
        /// </summary>
        [JsonProperty (Order = 156)]
        public string BeneficiaryTypeId { get; set; }
        /// <summary>
        /// Financial institution's assigned customer identifier.
        /// </summary>
        [JsonProperty(Order = 157)]
        public string BeneficiaryId { get; set; }

        /// <summary>
        /// Nom of the beneficiary for the transaction.
        /// DBMS : balise <content> CR.NAME1 </content>.
        /// DBMS : balise <content> CR.NAME2 </content>.
        /// </summary>
        [JsonProperty(Order = 160)]
        public string CreditorName { get; set; }
        /// <summary>
        /// 'NIDN' (not private) or 'CCPT' (passport)
        /// Code for the type of ID on file for the customer (i.e., passport number or identity card number, beneficiary no, etc. 
        /// </summary>
        [JsonProperty(Order = 161)]
        public string CreditorIdType { get; set; }
        /// <summary>
        /// UNIQUE customer ID that is on file at customer's bank. 
        /// This is a unique value that applies to the customer himself/herself. No other customer will ever share the same value as this one. 
        /// This will typically not change often if ever. Do not use this column for Payee master ID.
        /// </summary>
        [JsonProperty(Order = 162)]
        public string CreditorId { get; set; }

        /// <summary>
        /// Address of the creditor in a address format.
        /// DBMS : balise <content> CR.ADR1 </content>.
        /// </summary>
        [JsonProperty(Order = 170)]
        public string CreditorAdressLine1 { get; set; }
        /// <summary>
        /// Address of the creditor in a address format.
        /// DBMS : balise <content> CR.ADR2 </content>.
        /// </summary>
        [JsonProperty(Order = 180)]
        public string CreditorAdressLine2 { get; set; }
        /// <summary>
        /// Postal code of the address's location.
        /// DBMS : balise <content>CdtTrfTxInf/Cdtr/PstlAdr/PstCd</content>
        /// </summary>
        [JsonProperty(Order = 185)]
        public string CreditorPostalCode { get; set; }
        /// <summary>
        /// Name of the built-up area (i.e., city, town, village) in which an address is located.
        /// DBMS : balise <content>CdtTrfTxInf/Cdtr/PstlAdr/TwnNm</content>
        /// </summary>
        [JsonProperty(Order = 190)]
        public string CreditorTown { get; set; }
        /// <summary>
        /// Specific country of the address is located.
        /// DBMS : CRCountry
        /// </summary>
        [JsonProperty(Order = 200)]
        public string CreditorCountryCode { get; set; }
        /// <summary>
        /// Non-resident indicator of the creditor.
        /// DBMS : CRResident
        /// </summary> 
        [JsonProperty(Order = 205)]
        public string CreditorNonResidentIndicator { get; set; }

        /// <summary>
        /// Information about the BIC, situated in a different country, of the agent attached to the account of the creditor.
        /// DBMS : CdtTrfTxInf/CdtrAgt/BIC
        /// </summary>
        [JsonProperty(Order = 210)]
        public string CreditorAgtBIC { get; set; }
        /// <summary>
        /// Order 220 sends the creditor agent's country right after its BIC (210) and before the
        /// creditor account ID (230). The amount goes out as a string at 250. Its count of decimals
        /// goes separately at 260, so the two values have to be set together to stay consistent.
        /// </summary>
        [JsonProperty(Order = 220)]
        public string CreditorAgtCountryCode { get; set; }
        /// <summary>
        /// Creditor account number.
        /// DBMS : //CdtTrfTxInf/CdtrAcct/Id//IBAN
        /// DBMS : //CdtTrfTxInf/CdtrAcct/Id//Othr/Id
        /// </summary>
        [JsonProperty(Order = 230)]
        public string CreditorAcctId { get; set; }
        /// <summary>
        /// Specifies the nature or use of the account.
        /// DBMS : CdtTrfTxInf/CdtrAcct/Tp/Prtry
        /// </summary>
        [JsonProperty(Order = 240)]
        public string CreditorAcctType { get; set; }

        /// <summary>
        /// The amount of the transaction.
        /// </summary>
        [JsonProperty(Order = 250)]
        public string TransactionAmount { get; set; }
        /// <summary>
        /// Nombre de decimal dans le montant de la transaction.
        /// </summary>
        [JsonProperty(Order = 260)]
        public string TransactionAmountDecimalNb { get; set; }
        /// <summary>
        /// Code that explains in which currency the transaction has been accomplished.
        /// </summary>
        [JsonProperty(Order = 270)]
        public string TransactionTransfertCurrency { get; set; }
        /// <summary>
        /// Reference allocated by the instructing party to unambiguously identify the credit transfer instruction.
        /// </summary>
        [JsonProperty(Order = 280)]
        public string TransactionReference { get; set; }

        /// <summary>
        /// The execution date is a string, so its format is whatever the caller writes. It is not
        /// converted the way a DateTime would be. Any change to the expected date layout has to be
        /// made where this value is built.
        /// </summary>
        [JsonProperty(Order = 290)]
        public string TransactionExecutionDate { get; set; }

        /// <summary>
        /// Order 295 places the fees imputation between the execution date (290) and the reason
        /// (300). It is a plain string with no rule on its values here, so whatever the caller puts
        /// in is sent as is.
        /// </summary>
        [JsonProperty(Order = 295)]
        public string TransactionFeesImputation { get; set; }
        /// <summary>
        /// Specifies the reason for the transaction.
        /// </summary>
        [JsonProperty(Order = 300)]
        public string TransactionReason { get; set; }

        /// <summary>
        /// DBMS : CdtTrfTxInf/PmtId/TxTp
        /// </summary>
        [JsonProperty(Order = 310)]
        public string TransactionIntraCompanyIndicator { get; set; }
        /// <summary>
        /// DBMS : CdtTrfTxInf/PmtTpInf/SvcLvl/Cd
        /// </summary>
        [JsonProperty(Order = 320)]
        public string TransactionUrgentIndicator { get; set; }

        /// <summary>
        /// Motif économique (Pour les transferts marqués à l’étranger)
        /// </summary>
        [JsonProperty(Order = 324)]
        public string TransactionEconomicReason { get; set; }

        /// <summary>
        /// Pays de destination (Economic country)
        /// </summary>
        [JsonProperty(Order = 325)]
        public string TransactionEconomicCountry { get; set; }

        /// <summary>
        /// Pour les chèques (da-pdf).
        /// </summary>
        [JsonProperty(Order = 330)]
        public string TransactionFinality { get; set; }
    }
}
