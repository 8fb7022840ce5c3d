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
    /// There are no comments for Account in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [MetadataType(typeof(AccountMetadata))]
    [Key("Id")]
    [OriginalName("Account")]
    public class Account : AccountBaseCompany, AlreDor.BL.BraderexEntitiesProxies.IBRMEntity<long>
    {
        /// <summary>
        /// Create a new Account object.
        /// </summary>
        /// <param name="isWithWarnings">Initial value of IsWithWarnings.</param>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="lockState">Initial value of LockState.</param>
        /// <param name="active">Initial value of Active.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Account CreateAccount(bool isWithWarnings, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID, LockStateEnum lockState, bool active)
        {
            Account account = new Account();
            account.IsWithWarnings = isWithWarnings;
            account.CreationDateTime = creationDateTime;
            account.ModificationDateTime = modificationDateTime;
            account.Ver = ver;
            account.Id = ID;
            account.LockState = lockState;
            account.Active = active;
            return account;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<BankAccountIdentifiersGroup> _IdentifiersGroups = new global::System.Collections.ObjectModel.Collection<BankAccountIdentifiersGroup>();
        
        /// <summary>
        /// There are no comments for IdentifiersGroups in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IdentifiersGroups")]
        public global::System.Collections.ObjectModel.Collection<BankAccountIdentifiersGroup> IdentifiersGroups
        {
            get
            {
                return this._IdentifiersGroups;
            }
            set
            {
                this._IdentifiersGroups = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private LockStateEnum _LockState;
        
        /// <summary>
        /// There are no comments for LockState in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("LockState")]
        public LockStateEnum LockState
        {
            get
            {
                return this._LockState;
            }
            set
            {
                this._LockState = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _CloseDate;
        
        /// <summary>
        /// There are no comments for CloseDate in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CloseDate")]
        public string CloseDate
        {
            get
            {
                return this._CloseDate;
            }
            set
            {
                this._CloseDate = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Active;
        
        /// <summary>
        /// There are no comments for Active in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Active")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankBranch _Branch;
        
        /// <summary>
        /// There are no comments for Branch in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Branch")]
        public BankBranch Branch
        {
            get
            {
                return this._Branch;
            }
            set
            {
                this._Branch = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankBranchContact _Contact;
        
        /// <summary>
        /// There are no comments for Contact in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Contact")]
        public BankBranchContact Contact
        {
            get
            {
                return this._Contact;
            }
            set
            {
                this._Contact = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AccountFormat _Format;
        
        /// <summary>
        /// There are no comments for Format in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Format")]
        public AccountFormat Format
        {
            get
            {
                return this._Format;
            }
            set
            {
                this._Format = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<BankAccountIdentifierC> _Identifiers = new global::System.Collections.ObjectModel.Collection<BankAccountIdentifierC>();
        
        /// <summary>
        /// There are no comments for Identifiers in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Identifiers")]
        public global::System.Collections.ObjectModel.Collection<BankAccountIdentifierC> Identifiers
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
        private global::System.Collections.ObjectModel.Collection<AccountGroup> _Groups = new global::System.Collections.ObjectModel.Collection<AccountGroup>();
        
        /// <summary>
        /// There are no comments for Groups in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Groups")]
        public global::System.Collections.ObjectModel.Collection<AccountGroup> Groups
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

        public Account()
        {
        }
    }

    /// <summary>
    /// Metadata class to add model annotations to the client entity class.
    /// </summary>
    public class AccountMetadata
    {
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
        
        /// <summary>
        /// Gets or sets the value of the Branch property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Code")]
		public BankBranch Branch { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Identifiers property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableDetailsCollection]
		public BankAccountIdentifierC[] Identifiers { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Currency property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Id")]
		public Currency Currency { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the AccOwner property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Code")]
		public Company AccOwner { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Contact property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Id")]
		public BankBranchContact Contact { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Format property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableMember("Code")]
		public AccountFormat Format { get; set; } 
    }

    [MetadataType(typeof(BankAccountIdentifierMetadata))]
    [Key("Id")]
    [OriginalName("BankAccountIdentifierC")]
    public class BankAccountIdentifierC : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ValueNoCS;
        
        /// <summary>
        /// There are no comments for ValueNoCS in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueNoCS")]
        public string ValueNoCS
        {
            get
            {
                return this._ValueNoCS;
            }
            set
            {
                this._ValueNoCS = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _CSIban;
        
        /// <summary>
        /// There are no comments for CSIban in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CSIban")]
        public string CSIban
        {
            get
            {
                return this._CSIban;
            }
            set
            {
                this._CSIban = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _CSNational;
        
        /// <summary>
        /// There are no comments for CSNational in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CSNational")]
        public string CSNational
        {
            get
            {
                return this._CSNational;
            }
            set
            {
                this._CSNational = value;
            }
        }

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
        private AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType _IdentifierType;
        
        /// <summary>
        /// There are no comments for IdentifierType in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IdentifierType")]
        public AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType IdentifierType
        {
            get
            {
                return this._IdentifierType;
            }
            set
            {
                this._IdentifierType = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Value;
        
        /// <summary>
        /// There are no comments for Value in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Value")]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Guid _IdentifierGroup;
        
        /// <summary>
        /// There are no comments for IdentifierGroup in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IdentifierGroup")]
        public global::System.Guid IdentifierGroup
        {
            get
            {
                return this._IdentifierGroup;
            }
            set
            {
                this._IdentifierGroup = value;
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
        private Account _Owner;
        
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public Account Owner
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
        /// Create a new BankAccountIdentifierC object.
        /// </summary>
        /// <param name="main">Initial value of Main.</param>
        /// <param name="identifierType">Initial value of IdentifierType.</param>
        /// <param name="identifierGroup">Initial value of IdentifierGroup.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BankAccountIdentifierC CreateBankAccountIdentifierC(bool main, AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType identifierType, global::System.Guid identifierGroup, long ID)
        {
            BankAccountIdentifierC bankAccountIdentifierC = new BankAccountIdentifierC();
            bankAccountIdentifierC.Main = main;
            bankAccountIdentifierC.IdentifierType = identifierType;
            bankAccountIdentifierC.IdentifierGroup = identifierGroup;
            bankAccountIdentifierC.Id = ID;
            return bankAccountIdentifierC;
        }

        public BankAccountIdentifierC()
        {
        }
    }

    /// <summary>
    /// Metadata class to add model annotations to the client entity class.
    /// </summary>
    public class BankAccountIdentifierMetadata
    {
        /// <summary>
        /// Gets or sets the value of the Main property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
		public bool Main { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the IdentifierType property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
		public AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType IdentifierType { get; set; } 
        
        /// <summary>
        /// Gets or sets the value of the Value property.
        /// </summary>
        [AlreDor.BL.BraderexEntitiesProxies.ComparableProperty]
		public string Value { get; set; } 
    }
}
