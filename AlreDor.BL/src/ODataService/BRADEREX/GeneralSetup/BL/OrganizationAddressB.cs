/*
 * Client-side shapes for an organization address record. OrganizationAddressBSingle addresses one
 * such record by request path and can hand out a BankSingle for its Owner. OrganizationAddressB
 * holds the record's values once materialized, with Owner as a plain Bank reference. Navigating
 * from the single only composes a longer path on the same DataServiceContext, and no request goes
 * out until a query built from it runs. The entity is keyed on Id, and each OriginalName attribute
 * fixes the wire name of its member.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for OrganizationAddressBSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrganizationAddressBSingle")]
    public partial class OrganizationAddressBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationAddressB>
    {
        /// <summary>
        /// Cached Owner single; it is null until Owner is first read. It shares its name with the
        /// Bank field in the entity class below, but it holds a query object, not data.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankSingle _Owner;

        /// <summary>
        /// Initialize a new OrganizationAddressBSingle object.
        /// </summary>
        public OrganizationAddressBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new OrganizationAddressBSingle object.
        /// </summary>
        public OrganizationAddressBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new OrganizationAddressBSingle object.
        /// </summary>
        public OrganizationAddressBSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationAddressB> query)
            : base(query)
        {
        }

        /// <summary>
        /// Single that addresses the bank owning this address, built on the same context as this
        /// object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BankSingle Owner
        {
            get
            {
                // Navigation is refused on a non-composable single; the check runs on every read,
                // so the first read and all later ones throw alike.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Built once from this path plus an Owner segment, for example Addresses(3)
                    // becomes Addresses(3)/Owner; the cached instance is returned on each later
                    // read.
                    this._Owner = new BankSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
    /// <summary>
    /// There are no comments for OrganizationAddressB in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrganizationAddressB")]
    public partial class OrganizationAddressB : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing fields: Main defaults to false and Id to 0, while Comment, Addr and Owner
        /// default to null until assigned or filled in from a materialized record.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comment;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Address _Addr;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Bank _Owner;

        /// <summary>
        /// Create a new OrganizationAddressB object.
        /// </summary>
        /// <param name="main">Initial value of Main.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static OrganizationAddressB CreateOrganizationAddressB(bool main, int ID)
        {
            // Only Main and Id take arguments; Comment, Addr and Owner stay null after this call.
            return new OrganizationAddressB
            {
                Main = main,
                Id = ID,
            };
        }

        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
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

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comment")]
        public string Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                this._Comment = value;
            }
        }

        /// <summary>
        /// Address value of the record, stored and returned as given, null included.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Addr")]
        public Address Addr
        {
            get
            {
                return this._Addr;
            }
            set
            {
                this._Addr = value;
            }
        }

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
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

        /// <summary>
        /// Owning bank as materialized data. Unlike OrganizationAddressBSingle.Owner, reading it
        /// builds no query and sends nothing, and it stays null unless it is assigned or filled in
        /// when the record is materialized.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public Bank Owner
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
    }
}
