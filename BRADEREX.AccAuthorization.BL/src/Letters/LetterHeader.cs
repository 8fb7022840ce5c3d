/*
 * Flattens a company and a bank branch into the plain string fields and address objects that a
 * letter header exposes. The constructor works through each collection it needs (addresses,
 * phones, net addresses, branch identifiers), picking the entry matched by the Main predicate.
 * When nothing matches, the related fields keep their defaults. BusinessCompanyInfo wraps one
 * address and renders the description and address as text lines. Each line it renders ends with a
 * "</br>" separator, and it builds the text in a pooled StringBuilder that is released when the
 * string is returned.
 */
using System;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// Letter header information
    /// </summary>
    public class LetterHeader : LetterFooter
    {
        ///<inheritdoc />
        public LetterHeader(Company2Auth company, BankBranch branch, string letterNumber, string letterDescr, DateTime letterCreationDate)
            : base(company, branch)
        {
            // This call runs before the assignments below, so where it sets any of the same
            // properties, the later assignments overwrite its values.
            LetterToBankModelByAccountsHepler.FillCompanyInfo(company.Master, this);
            // Addres
            var address = LetterToBankModelByAccountsHepler
                .GetDefaultEntityFromColl(company.Master.Addresses, addr => addr.Main);
            // When no main address is found, CompanyInfo stays null. Here the company's capital
            // becomes the third argument, unlike the branch version further down.
            if (address != null)
            {
                CompanyInfo = new BusinessCompanyInfo(company.Master.Description, address.Addr, company.Master.Capital);
            }
            // Company contact info
            CompanyContactFirstName = company.Master.Contact.Person.First;
            CompanyContactLastName = company.Master.Contact.Person.Last;
            CompanyContactTitle = company.Master.Contact.Person.Title;
            CompanyContactSuffix = company.Master.Contact.Person.Suffix;
            CompanyContactDepartment = company.Master.Contact.Department;
            // Phone
            var phone = LetterToBankModelByAccountsHepler
                .GetDefaultEntityFromColl(company.Master.Contact.Phones, ph => ph.Main);
            // When no main phone exists, CompanyContactPhone is left unassigned here.
            if (phone != null)
            {
                CompanyContactPhone = phone.Phone;
            }
            // Addres
            var contAddr = LetterToBankModelByAccountsHepler
                .GetDefaultEntityFromColl(company.Master.NetAddresses, adr => adr.Main);
            if (contAddr != null)
            {
                CompanyContactNetAdress = contAddr.Address;
            }

            // Branch info
            BranchDescription = branch.Description;
            // branch.Bank is dereferenced directly and must be non-null.
            BranchBankDescription = branch.Bank.Description;
            // Branch identifier
            var identifier = LetterToBankModelByAccountsHepler
                .GetDefaultEntityFromColl(branch.Identifiers, id => id.Main);
            if (identifier != null)
            {
                // Both Identifier and Identifier.Type must be non-null once a main identifier is
                // found.
                BranchIdentifier = identifier.Identifier.IdentifierCode;
                BranchIdetnifierCode = identifier.Identifier.Type.Code;
            }
            // Addres
            var branchAddr = LetterToBankModelByAccountsHepler
                .GetDefaultEntityFromColl(branch.Addresses, addr => addr.Main);
            if (branchAddr != null)
            {
                // Capital is passed as an empty string for a branch. BusinessCompanyInfo.ToString
                // never prints capital, so this only affects the Capital property.
                BranchInfo = new BusinessCompanyInfo(branch.Description, branchAddr.Addr, string.Empty);
                BranchAppartment = branchAddr.Addr.Appartment;
                BranchBuilding = branchAddr.Addr.Building;
                BranchStreet = branchAddr.Addr.Street;
                BranchCity = branchAddr.Addr.City;
                BranchProvince = branchAddr.Addr.Province;
                BranchZip = branchAddr.Addr.Zip;
                // A main branch address must have a non-null Country, or this line throws.
                BranchCountry = branchAddr.Addr.Country.Description;
                BranchAddressLine1 = branchAddr.Addr.Line1;
                BranchAddressLine2 = branchAddr.Addr.Line2;
            }
            // Branch contact info
            if (BranchContact?.Contact != null)
            {
                // BranchContact is not assigned in this constructor, so it comes from the base
                // type. These fields are filled only when both it and its Contact are non-null.
                BranchContactFirstName = BranchContact.Contact.Person.First;
                BranchContactLastName = BranchContact.Contact.Person.Last;
                BranchContactTitle = BranchContact.Contact.Person.Title;
                // Phone
                if (BranchContact.Contact.Phones.Any(ph => ph.Main))
                {
                    // Any and First use the same predicate, so First cannot throw here. When
                    // several phones are marked Main, the first in collection order wins.
                    BranchContactPhone = BranchContact.Contact.Phones.First(ph => ph.Main).Phone;
                }
            }
            LetterNumber = letterNumber;
            LetterDescription = letterDescr;
            // The "d" short-date pattern under the current user's culture makes the stored text
            // culture-dependent, so it is not a fixed format to parse back.
            LetterCreationDate = letterCreationDate.ToString("d", PerUsageOperationCache.CurrentUserCultureInfo);
        }

        /// <summary>
        /// Малая организация - информация
        /// </summary>
        public BusinessCompanyInfo CompanyInfo { get; set; }

        #region Запросивший (контактное лицо)

        /// <summary>
        /// Имя лица
        /// </summary>
        public string CompanyContactFirstName { get; set; }

        /// <summary>
        /// Фамилия лица
        /// </summary>
        public string CompanyContactLastName { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        public string CompanyContactTitle { get; set; }

        /// <summary>
        /// Суффикс (г-жа)
        /// </summary>
        public string CompanyContactSuffix { get; set; }

        /// <summary>
        /// Отдел, к которому относится исполнитель
        /// </summary>
        public string CompanyContactDepartment { get; set; }

        /// <summary>
        /// Адрес лица
        /// </summary>
        public string CompanyContactNetAdress { get; set; }

        /// <summary>
        /// Имя лица, создавшего заявку в формате [firstName lastName]
        /// </summary>
        public string CompanyContactName => CompanyContactFirstName + " " + CompanyContactLastName;
        #endregion Запросивший (контактное лицо)

        #region Банк
        /// <summary>
        /// Филиал - информация
        /// </summary>
        public BusinessCompanyInfo BranchInfo { get; set; }

        #endregion Банк

        #region Letter info

        /// <summary>
        /// Letter number
        /// </summary>
        public string LetterNumber { get; set; }

        /// <summary>
        /// Letter desctiption
        /// </summary>
        public string LetterDescription { get; set; }

        /// <summary>
        /// Letter creation date
        /// </summary>
        public string LetterCreationDate { get; set; }

        #endregion
    }

    /// <summary>
    /// General representation of company
    /// </summary>
    public class BusinessCompanyInfo
    {
        /// <summary>
        /// The address may be null. Every address property reads it with ?. and then returns null,
        /// although Country still needs a non-null Country on a non-null address.
        /// </summary>
        private readonly Address _address;

        /// <summary>
        /// Initializes <see cref="BusinessCompanyInfo"/> instance
        /// </summary>
        /// <param name="description">Description of the company</param>
        /// <param name="address">Address of the company</param>
        /// <param name="capital">Capital of the company</param>
        public BusinessCompanyInfo(string description, Address address, string capital)
        {
            Description = description;
            Capital = capital;
            _address = address;
        }

        /// <summary>
        /// Company description
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Company Zip code
        /// </summary>
        public string Zip => _address?.Zip;

        /// <summary>
        /// Company country
        /// </summary>
        public string Country => _address?.Country.Description;

        /// <summary>
        /// Company Province
        /// </summary>
        public string Province => _address?.Province;

        /// <summary>
        /// Company city
        /// </summary>
        public string City => _address?.City;

        /// <summary>
        /// Company street
        /// </summary> 
        public string Street => _address?.Street;

        /// <summary>
        /// Company building
        /// </summary>
        public string Building => _address?.Building;

        /// <summary>
        /// Company appartment
        /// </summary>
        public string Appartment => _address?.Appartment;

        /// <summary>
        /// Company first address line
        /// </summary>
        public string Line1 => _address?.Line1;

        /// <summary>
        /// Company second address line
        /// </summary>
        public string Line2 => _address?.Line2;

        /// <summary>
        /// Company capital
        /// </summary>
        public string Capital { get; }

        /// <summary>
        /// Null or whitespace items are skipped, so missing parts leave no empty line. Each item
        /// that is kept is followed by a "&lt;/br&gt;" separator.
        /// </summary>
        private static void AddToOutput(string item, System.Text.StringBuilder builder)
        {
            if (!string.IsNullOrWhiteSpace(item))
            {
                builder.Append(item).Append("</br>");
            }
        }

        ///<inheritdoc />
        public override string ToString()
        {
            // The pooled builder, with a capacity hint of 512, must be handed back through
            // GetStringAndRelease on every path. This method has no early returns, so that holds.
            var sb = PooledStringBuilder.Get(512);
            AddToOutput(Description, sb);
            AddToOutput(Line1, sb);
            AddToOutput(Line2, sb);
            // The street line is a fallback that is added when either Line1 or Line2 is empty. For
            // example, Line1 "Main St 5" with an empty Line2 still adds the Street/Building line,
            // which can repeat the same data.
            if (string.IsNullOrEmpty(Line1) || string.IsNullOrEmpty(Line2))
            {
                // The apartment part, prefixed by SR.Letter_Appt, is appended only when Appartment
                // is non-blank. If Street and Building are both null, the text is a single space,
                // and AddToOutput drops it.
                AddToOutput(Street + " " + Building + (!string.IsNullOrWhiteSpace(Appartment) ? SR.Letter_Appt + Appartment : string.Empty), sb);
            }
            // With both Zip and City null or empty, this produces " ", which is whitespace and so
            // is skipped. With only City "Riga", it emits " Riga</br>", keeping the leading space.
            AddToOutput(Zip + " " + City, sb);

            // This returns the built text and releases the builder to the pool, so sb must not be
            // touched after this call.
            return PooledStringBuilder.GetStringAndRelease(sb);
        }
    }
}
