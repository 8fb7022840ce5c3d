using BRADEREX.AccAuthorization.BL;
using BRADEREX.GeneralSetup.BL;
using HtmlAgilityPack;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.AccAuthorization.BL.Letters {
    /// <summary>
    /// model-class for CompanyPresidentList
    /// </summary>
    public class CompanyPresidents : ReportString<Employee, int> {
        /// <summary>
        /// new instance and Pop model-fields from entity
        /// </summary>
        /// <param name="boss">correct object that contains company info</param>
        public CompanyPresidents(Setup.Employee2Auth boss) : base(boss?.Master) {
            // The base constructor has already received boss?.Master, which may be null, before
            // this check runs. Master, Contact, Person and Position must all be non-null, or the
            // assignments below throw NullReferenceException.
            if (boss is null) {
                throw new ArgumentNullException(nameof(boss));
            }
            CompanyPresidentFirstName = boss.Master.Contact.Person.First;
            CompanyPresidentLastName = boss.Master.Contact.Person.Last;
            CompanyPresidentTitle = boss.Master.Contact.Person.Title;
            CompanyPresidentSuffix = boss.Master.Contact.Person.Suffix;
            CompanyPresidentPosition = boss.Master.Position.Code;
        }
        /// <summary>
        /// Model field FirstName
        /// </summary>
        public string CompanyPresidentFirstName { get; set; }
        /// <summary>
        /// Model field LastName. 
        /// </summary>
        public string CompanyPresidentLastName { get; set; }
        /// <summary>
        /// Model field position code
        /// </summary>
        public string CompanyPresidentPosition { get; set; }
        /// <summary>
        /// Model fields title
        /// </summary>
        public string CompanyPresidentTitle { get; set; }
        /// <summary>
        /// Model field suffix
        /// </summary>
        public string CompanyPresidentSuffix { get; set; }
    }
    /// <summary>
    /// Helper extension class for storing static methods to fill report linq classes
    /// </summary>
    static class LetterToBankModelByAccountsHepler {
        /// <summary>
        /// Method for filling company info by it internal link dest.
        /// </summary>
        /// <param name="company">custom company instance for info obtaining</param>
        /// <param name="dest">source of instance</param>
        public static void FillCompanyInfo(Company company, ICompanyInfoSource dest) {
            dest.CompanyDescription = company.Description;
            dest.CompanyLegalStatus = company.LegalStatus;
            dest.CompanyCapital = company.Capital;
            // An identifier flagged as main is preferred; otherwise any identifier is used. When
            // the company has no identifiers, both identifier fields keep their previous values.
            OrganizationIdentifierC identifier = GetDefaultEntityFromColl(company.Identifiers, (OrganizationIdentifierC id) => id.Main);
            if (identifier is not null) {
                dest.CompanyIdentifier = identifier.Identifier.IdentifierCode;
                dest.CompanyIdentifierCode = identifier.Identifier.Type.Code;
            }
            OrganizationAddressC addr = GetDefaultEntityFromColl(company.Addresses, (OrganizationAddressC addr) => addr.Main);
            // When the company has no address, the method returns early and every address field is
            // left untouched. Any code added after this point will therefore be skipped for
            // companies without an address.
            if (addr is null) {
                return;
            }
            dest.CompanyAppartment = addr.Addr.Appartment;
            dest.CompanyBuilding = addr.Addr.Building;
            dest.CompanyStreet = addr.Addr.Street;
            dest.CompanyCity = addr.Addr.City;
            dest.CompanyProvince = addr.Addr.Province;
            dest.CompanyZip = addr.Addr.Zip;
            // The country must be set on the address; a missing country throws here after the
            // earlier fields have already been written.
            dest.CompanyCountry = addr.Addr.Country.Description;
            dest.CompanyAddressLine1 = addr.Addr.Line1;
            dest.CompanyAddressLine2 = addr.Addr.Line2;
        }
        /// <summary>
        /// Method for filling boss info by it internal link company.
        /// </summary>
        /// <param name="company">Custom company instance for info obtaining</param>
        /// <param name="dest">list of bosses to be filled with next info</param>
        public static void FillCompanyPresidentInfo(Setup.Company2Auth company, LetterItemCollection<CompanyPresidents> dest) {
            // A null president list adds nothing. Each president entry must have a non-null
            // Master, or the CompanyPresidents constructor throws partway through AddRange.
            if (company.PresidentList is not null) {
                dest.AddRange(company.PresidentList.Select(item => new CompanyPresidents(item)));
            }
        }
        /// <summary>
        /// Helper method for obtaining a main or a first(see <b>Entity.Main</b>) entity from collection
        /// </summary>
        /// <typeparam name="TEntity">entity type</typeparam>
        /// <param name="col">collection from that be get an linieal value</param>
        /// <param name="isMainEntity">linq function for searching requared entity</param>
        /// <returns>first entity from collection, taken by isMainEntity() procedure</returns>
        public static TEntity GetDefaultEntityFromColl<TEntity>(ISet<TEntity> col, Func<TEntity, bool> isMainEntity)
            where TEntity : class {
            // Returns the first element flagged as main; if none is flagged, falls back to the
            // first element of the set, and returns null only for an empty set. A set has no fixed
            // order, so with several main entries or no main entry the chosen element is not
            // guaranteed to be stable between loads. A null collection throws rather than
            // returning null.
            if (col.Any(isMainEntity)) {
                return col.First(isMainEntity);
            } else if (col.Count > 0) {
                return col.First();
            }
            return null;
        }
    }
    /// <summary>
    /// Part of report-linq classes. Providing an access to UDF of company and branch instances
    /// </summary>
    public class LetterPart {
        private IRepository<BankBranchContact, long> _branchContactRepo;
        private BankBranchContact _branchContact;
        /// <summary>
        /// Custom-repository access property
        /// </summary>
        protected IRepository<BankBranchContact, long> BranchContactRepo {
            // The repository is resolved from the container lazily on first use and then reused
            // for the lifetime of this object.
            get => _branchContactRepo ?? (_branchContactRepo = IocContainer.Get<IRepository<BankBranchContact, long>>());
        }
        /// <summary>
        /// Branch main contact field
        /// </summary>
        protected BankBranchContact BranchContact {
            get {
                if (_branchContact is null && Branch is not null) {
                    // Looks up the branch's main contact by branch code on first access and caches
                    // it. If no contact is flagged as main, the result stays null and the query
                    // runs again on every later access, because the cache only holds non-null
                    // values.
                    _branchContact = BranchContactRepo.Queryable.FirstOrDefault(bbc => (bbc.Branch.Code == Branch.Code && bbc.Main));
                }
                return _branchContact;
            }
        }
        /// <summary>
        /// Bank branch instance
        /// </summary>
        protected BankBranch Branch { get; }
        /// <summary>
        /// Constructor setup fields and UDF collections
        /// </summary>
        /// <param name="company">Source for company udf collection</param>
        /// <param name="branch">Source for branch udf collection</param>
        public LetterPart(Setup.Company2Auth company, BankBranch branch) {
            Branch = branch;
            // The date is fixed once when the object is built, in the current user's short date
            // pattern ("d"), so a report rendered later still shows the creation day. For example,
            // the same day prints as 3/14/2024 for en-US and 14.03.2024 for de-DE.
            SystemDate = DateTimeHelper.UtcToday.ToString("d", PerUsageOperationCache.CurrentUserCultureInfo);
            // The company's user-defined fields are loaded through a fresh eager-loaded fetch of
            // the company by id rather than read from company.Master. When the container returns
            // no matching repository, CompanyUDF stays null instead of an empty set.
            if (company is not null && IocContainer.Get(typeof(IRepository<Company, int>)) is IRepository<Company, int> companyRepo) {
                CompanyUDF = companyRepo?.GetWithExtenders(company.Master.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)?.UDFs?.Cast<CompanyUDF>().ToHashSet();
            }
            // The same pattern applies to the branch: if the branch is null or no repository is
            // resolved, BranchUDF stays null, so templates have to handle a missing set.
            if (branch is not null && IocContainer.Get(typeof(IRepository<BankBranch, int>)) is IRepository<BankBranch, int> branchRepo) {
                BranchUDF = branchRepo?.GetWithExtenders(branch.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)?.UDFs?.Cast<BankBranchUDF>().ToHashSet();
            }
            // Reading BranchContact here triggers the repository query during construction, so
            // Branch must already be assigned above. Moving the Branch assignment below this point
            // would leave the contact and its user-defined fields unset.
            if (BranchContact != null) {
                BranchContactUDF = BranchContactRepo?.GetWithExtenders(BranchContact.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)?.UDFs?.Cast<BankBranchContactUDF>().ToHashSet();
            }
        }
        /// <summary>
        /// Property to provide an user-defined fields from company entity
        /// </summary>
        public ISet<CompanyUDF> CompanyUDF { get; protected set; }
        /// <summary>
        /// Property to provide an user-defined fields from branch entity
        /// </summary>
        public ISet<BankBranchUDF> BranchUDF { get; protected set; }
        /// <summary>
        /// Property to provide an user-define fields from branch main contact entity
        /// </summary>
        public ISet<BankBranchContactUDF> BranchContactUDF { get; protected set; }
        /// <summary>
        /// Current date at the moment of report creating
        /// </summary>
        public string SystemDate { get; set; }
    }
    /// <summary>
    /// Model class for storing some custom data. Class for 'LetterFooter' from file
    /// </summary>
    public class LetterFooter : LetterBaseInfo, ICompanyInfoSource {
        /// <summary>
        /// Constructor for initializing model object  
        /// </summary>
        /// <param name="company">Instance of company for popping company info</param>
        /// <param name="branch">Instance of bank branch for popping branch info</param>
        /// <exception cref="ArgumentNullException">company - expected company could not be empty</exception>
        /// <exception cref="ArgumentNullException">branch - expected branch could not be empty</exception>
        public LetterFooter(Setup.Company2Auth company, BankBranch branch) : base(company, branch) {
            // The base constructor has already run with these arguments before the null checks
            // execute, so it must tolerate a null company or branch on its own.
            if (company is null) {
                throw new ArgumentNullException(nameof(company));
            }
            if (branch is null) {
                throw new ArgumentNullException(nameof(branch));
            }
            LetterToBankModelByAccountsHepler.FillCompanyInfo(company.Master, this);
            // The list is created only if the base constructor did not already create one.
            // Presidents are then appended to it, so any entries the base constructor placed there
            // are kept.
            if (CompanyPresidentList is null) {
                CompanyPresidentList = new LetterItemCollection<CompanyPresidents>(ListOutputType.List);
            }
            LetterToBankModelByAccountsHepler.FillCompanyPresidentInfo(company, CompanyPresidentList);
            // company.Master.Contact and its Phones set must be non-null. The phone flagged as
            // main is preferred, otherwise any phone is used; when there is no phone at all,
            // CompanyContactPhone stays unset.
            ContactPhoneCC phone = LetterToBankModelByAccountsHepler.GetDefaultEntityFromColl(company.Master.Contact.Phones, (ContactPhoneCC ph) => ph.Main);
            if (phone is not null) {
                CompanyContactPhone = phone.Phone;
            }

            BranchDescription = branch.Description;
            // branch.Bank must be non-null, or this line throws.
            BranchBankDescription = branch.Bank.Description;
            OrganizationIdentifierBB identifier = LetterToBankModelByAccountsHepler.GetDefaultEntityFromColl(branch.Identifiers, (OrganizationIdentifierBB id) => id.Main);
            if (identifier is not null) {
                BranchIdentifier = identifier.Identifier.IdentifierCode;
                BranchIdetnifierCode = identifier.Identifier.Type.Code;
            }
            OrganizationAddressBB addr = LetterToBankModelByAccountsHepler.GetDefaultEntityFromColl(branch.Addresses, (OrganizationAddressBB addr) => addr.Main);
            if (addr is not null) {
                BranchAppartment = addr.Addr.Appartment;
                BranchBuilding = addr.Addr.Building;
                BranchStreet = addr.Addr.Street;
                BranchCity = addr.Addr.City;
                BranchProvince = addr.Addr.Province;
                BranchZip = addr.Addr.Zip;
                BranchCountry = addr.Addr.Country.Description;
                BranchAddressLine1 = addr.Addr.Line1;
                BranchAddressLine2 = addr.Addr.Line2;
            }
            // The contact's name and title are filled only when a main branch contact exists and
            // has a contact record. Person and Phones must be non-null whenever Contact is set.
            if (BranchContact?.Contact != null) {
                BranchContactFirstName = BranchContact.Contact.Person.First;
                BranchContactLastName = BranchContact.Contact.Person.Last;
                BranchContactTitle = BranchContact.Contact.Person.Title;
                // Unlike the company phone, there is no fallback here: only a phone flagged as
                // main is used, so a contact without a main phone leaves BranchContactPhone unset.
                if (BranchContact.Contact.Phones.Any(ph => ph.Main)) {
                    BranchContactPhone = BranchContact.Contact.Phones.First(ph => ph.Main).Phone;
                }
            }
            // The delegators table always starts empty in this constructor and has to be filled by
            // the caller afterwards.
            Delegators = new LetterItemCollection<EmployeeString>(ListOutputType.Table);
        }
        /// <summary>
        /// FromBankDescription field from file
        /// </summary>
        public string BranchDescription { get; set; }
        /// <summary>
        /// FromBankBankDescription field from file
        /// </summary>
        public string BranchBankDescription { get; set; }
        /// <summary>
        /// FromBankIdentifier field
        /// </summary>
        public string BranchIdentifier { get; set; }
        /// <summary>
        /// FromBankIdetnifierCode field
        /// </summary>
        public string BranchIdetnifierCode { get; set; }
        /// <summary>
        /// FromBankAppartment field
        /// </summary>
        public string BranchAppartment { get; set; }
        /// <summary>
        /// FromBankBuilding field
        /// </summary>
        public string BranchBuilding { get; set; }
        /// <summary>
        /// FromBankStreet field
        /// </summary>
        public string BranchStreet { get; set; }
        /// <summary>
        /// FromBankCity field
        /// </summary>
        public string BranchCity { get; set; }
        /// <summary>
        /// FromBankProvince field
        /// </summary>
        public string BranchProvince { get; set; }
        /// <summary>
        /// FromBankZip field
        /// </summary>
        public string BranchZip { get; set; }
        /// <summary>
        /// FromBankCountry field
        /// </summary>
        public string BranchCountry { get; set; }
        /// <summary>
        /// FromBankAddressLine1 field
        /// </summary>
        public string BranchAddressLine1 { get; set; }
        /// <summary>
        /// FromBankAddressLine2 field
        /// </summary>
        public string BranchAddressLine2 { get; set; }
        /// <summary>
        /// BranchContactFirstName field
        /// </summary>
        public string BranchContactFirstName { get; set; }
        /// <summary>
        /// BranchContactLastName field
        /// </summary>
        public string BranchContactLastName { get; set; }
        /// <summary>
        /// BranchContactTitle field
        /// </summary>
        public string BranchContactTitle { get; set; }
        /// <summary>
        /// BranchContactPhone filed
        /// </summary>
        public string BranchContactPhone { get; set; }
        /// <summary>
        /// CompanyPresidents list
        /// </summary>
        public LetterItemCollection<CompanyPresidents> CompanyPresidentList { get; set; }
        /// <summary>
        /// CompanyContactPhone field from file
        /// </summary>
        public string CompanyContactPhone { get; set; }
        #region Company Info block
        /// <summary>
        /// CompanyDescription field
        /// </summary>
        public string CompanyDescription { get; set; }
        /// <summary>
        /// CompanyLegalStatus field
        /// </summary>
        public string CompanyLegalStatus { get; set; }
        /// <summary>
        /// CompanyIdentifier field
        /// </summary>
        public string CompanyIdentifier { get; set; }
        /// <summary>
        /// CompanyIdentifierCode field
        /// </summary>
        public string CompanyIdentifierCode { get; set; }
        /// <summary>
        /// CompanyAppartment field
        /// </summary>
        public string CompanyAppartment { get; set; }
        /// <summary>
        /// CompanyBuilding field
        /// </summary>
        public string CompanyBuilding { get; set; }
        /// <summary>
        /// CompanyStreet field
        /// </summary>
        public string CompanyStreet { get; set; }
        /// <summary>
        /// CompanyCity field
        /// </summary>
        public string CompanyCity { get; set; }
        /// <summary>
        /// CompanyProvince field
        /// </summary>
        public string CompanyProvince { get; set; }
        /// <summary>
        /// CompanyZip field
        /// </summary>
        public string CompanyZip { get; set; }
        /// <summary>
        /// CompanyCountry field
        /// </summary>
        public string CompanyCountry { get; set; }
        /// <summary>
        /// CompanyAddressLine1 field
        /// </summary>
        public string CompanyAddressLine1 { get; set; }
        /// <summary>
        /// Company address line 2 field
        /// </summary>
        public string CompanyAddressLine2 { get; set; }
        /// <summary>
        /// Company capital field from file
        /// </summary>
        public string CompanyCapital { get; set; }
        #endregion

        /// <summary>
        /// Delegators collection
        /// </summary>
        public LetterItemCollection<EmployeeString> Delegators { get; set; }
    }
}
