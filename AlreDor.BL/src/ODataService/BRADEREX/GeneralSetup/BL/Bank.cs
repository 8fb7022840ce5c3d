using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using Microsoft.OData.Client;
using KeyAttribute = Microsoft.OData.Client.KeyAttribute;
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for Bank in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [MetadataType(typeof(BankMetadata))]
    [Key("Id")]
    [OriginalName("Bank")]
    public class Bank : PartyBase, AlreDor.BL.BraderexEntitiesProxies.IBRMEntity<int>
    {
        /// <summary>
        /// Create a new Bank object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Bank CreateBank(int ver, int ID)
        {
            Bank bank = new Bank();
            bank.Ver = ver;
            bank.Id = ID;
            return bank;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Country _Country;
        
        /// <summary>
        /// There are no comments for Country in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Country")]
        public Country Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                this._Country = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<BankGroup> _Groups = new global::System.Collections.ObjectModel.Collection<BankGroup>();
        
        /// <summary>
        /// There are no comments for Groups in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Groups")]
        public global::System.Collections.ObjectModel.Collection<BankGroup> Groups
        {
            get
            {
                return this._Groups;
            }
            set
            {
                this._Groups = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<OrganizationIdentifierB> _Identifiers = new global::System.Collections.ObjectModel.Collection<OrganizationIdentifierB>();
        
        /// <summary>
        /// There are no comments for Identifiers in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Identifiers")]
        public global::System.Collections.ObjectModel.Collection<OrganizationIdentifierB> Identifiers
        {
            get
            {
                return this._Identifiers;
            }
            set
            {
                this._Identifiers = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<OrganizationAddressB> _Addresses = new global::System.Collections.ObjectModel.Collection<OrganizationAddressB>();
        
        /// <summary>
        /// There are no comments for Addresses in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Addresses")]
        public global::System.Collections.ObjectModel.Collection<OrganizationAddressB> Addresses
        {
            get
            {
                return this._Addresses;
            }
            set
            {
                this._Addresses = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<NetAddressB> _NetAddresses = new global::System.Collections.ObjectModel.Collection<NetAddressB>();
        
        /// <summary>
        /// There are no comments for NetAddresses in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddresses")]
        public global::System.Collections.ObjectModel.Collection<NetAddressB> NetAddresses
        {
            get
            {
                return this._NetAddresses;
            }
            set
            {
                this._NetAddresses = value;
            }
        }

        public Bank()
        {
        }
    }

    /// <summary>
    /// Metadata class to add model annotations to the client entity class.
    /// </summary>
    public class BankMetadata
    {
        /// <summary>
        /// Gets or sets the value of the Country property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Id")]
		public Country Country { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Code property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
		public string Code { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Description property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
        public string Description { get; set; } 
    }

    [MetadataType(typeof(BudgetCodeMetadata))]
    [Key("Id")]
    [OriginalName("BudgetCode")]
    public class BudgetCode : BaseEntityType, AlreDor.BL.BraderexEntitiesProxies.IBRMEntity<int>
    {
        /// <summary>
        /// Create a new BudgetCode object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BudgetCode CreateBudgetCode(int ver, int ID)
        {
            BudgetCode budgetCode = new BudgetCode();
            budgetCode.Ver = ver;
            budgetCode.Id = ID;
            return budgetCode;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BudgetCategory _Category;
        
        /// <summary>
        /// There are no comments for Category in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Category")]
        public BudgetCategory Category
        {
            get
            {
                return this._Category;
            }
            set
            {
                this._Category = value;
            }
        }

        public BudgetCode()
        {
        }
    }

    /// <summary>
    /// Metadata class to add model annotations to the client entity class.
    /// </summary>
    public class BudgetCodeMetadata
    {
        /// <summary>
        /// Gets or sets the value of the Code property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
        public string Code { get; set; } 
    }

    [MetadataType(typeof(AlreDor.BL.BraderexEntitiesProxies.PersonNameMetadata))]
    [OriginalName("PersonName")]
    public class PersonName
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Title;
        
        /// <summary>
        /// There are no comments for Title in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Title")]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _First;
        
        /// <summary>
        /// There are no comments for First in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("First")]
        public string First
        {
            get
            {
                return this._First;
            }
            set
            {
                this._First = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Middle;
        
        /// <summary>
        /// There are no comments for Middle in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Middle")]
        public string Middle
        {
            get
            {
                return this._Middle;
            }
            set
            {
                this._Middle = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Last;
        
        /// <summary>
        /// There are no comments for Last in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Last")]
        public string Last
        {
            get
            {
                return this._Last;
            }
            set
            {
                this._Last = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Suffix;
        
        /// <summary>
        /// There are no comments for Suffix in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Suffix")]
        public string Suffix
        {
            get
            {
                return this._Suffix;
            }
            set
            {
                this._Suffix = value;
            }
        }
    }

    [MetadataType(typeof(ContactPhoneMetadata))]
    [Key("Id")]
    [OriginalName("ContactPhoneCC")]
    public class ContactPhoneCC : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
        public bool Main
        {
            get
            {
                return this._Main;
            }
            set
            {
                this._Main = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Phone;
        
        /// <summary>
        /// There are no comments for Phone in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Phone")]
        public string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                this._Phone = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private PhoneType _Type;
        
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public PhoneType Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Company _Owner;
        
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public Company Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                this._Owner = value;
            }
        }
        /// <summary>
        /// Create a new ContactPhoneCC object.
        /// </summary>
        /// <param name="main">Initial value of Main.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static ContactPhoneCC CreateContactPhoneCC(bool main, long ID)
        {
            ContactPhoneCC contactPhone = new ContactPhoneCC();
            contactPhone.Main = main;
            contactPhone.Id = ID;
            return contactPhone;
        }
    }

    [MetadataType(typeof(ContactPhoneMetadata))]
    [Key("Id")]
    [OriginalName("ContactPhoneBBC")]
    public class ContactPhoneBBC : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
        public bool Main
        {
            get
            {
                return this._Main;
            }
            set
            {
                this._Main = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Phone;
        
        /// <summary>
        /// There are no comments for Phone in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Phone")]
        public string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                this._Phone = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private PhoneType _Type;
        
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public PhoneType Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankBranchContact _Owner;
        
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BankBranchContact Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                this._Owner = value;
            }
        }
        /// <summary>
        /// Create a new ContactPhoneBBC object.
        /// </summary>
        /// <param name="main">Initial value of Main.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static ContactPhoneBBC CreateContactPhoneBBC(bool main, long ID)
        {
            ContactPhoneBBC contactPhone = new ContactPhoneBBC();
            contactPhone.Main = main;
            contactPhone.Id = ID;
            return contactPhone;
        }
    }

    /// <summary>
    /// Metadata class to add model annotations to the client entity class.
    /// </summary>
    public class ContactPhoneMetadata
    {
        /// <summary>
        /// Gets or sets the value of the Type property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Id")]
		public PhoneType Type { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Phone property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
		public string Phone { get; set; } 
    }
}
