/*
 * Client-side shapes for an organization identifier record. OrganizationIdentifierBSingle
 * addresses one record by request path and can hand out a BankSingle for its Owner.
 * OrganizationIdentifierB holds the materialized values, with Main, a nested Identifier, a key Id
 * and an Owner bank. Identifier groups an IdentifierCode string with an IdentifierType reference.
 * Navigating from the single only composes paths on the shared DataServiceContext, and
 * OriginalName attributes fix the wire name of every member.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for OrganizationIdentifierBSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrganizationIdentifierBSingle")]
    public partial class OrganizationIdentifierBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationIdentifierB>
    {
        /// <summary>
        /// Cached Owner single, null until Owner is first read; it is distinct from the Bank-typed
        /// field of the same name in the entity class below.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankSingle _Owner;

        /// <summary>
        /// Initialize a new OrganizationIdentifierBSingle object.
        /// </summary>
        public OrganizationIdentifierBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new OrganizationIdentifierBSingle object.
        /// </summary>
        public OrganizationIdentifierBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new OrganizationIdentifierBSingle object.
        /// </summary>
        public OrganizationIdentifierBSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationIdentifierB> query)
            : base(query)
        {
        }

        /// <summary>
        /// Single that addresses the bank owning this identifier record, on this object's context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BankSingle Owner
        {
            get
            {
                // A non-composable single refuses further segments, so this read throws before
                // anything is created or cached, and it does so on every read.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Created on first read from this path plus an Owner segment, for example
                    // Identifiers(7) becomes Identifiers(7)/Owner; the same instance is returned
                    // afterwards.
                    this._Owner = new BankSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
    /// <summary>
    /// There are no comments for OrganizationIdentifierB in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrganizationIdentifierB")]
    public partial class OrganizationIdentifierB : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing fields: Main starts false and Id starts 0, while Identifier and Owner start
        /// null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;

        /// <summary>
        /// Holds the nested Identifier object; no instance is created here, so Identifier is null
        /// on a new record.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Identifier _Identifier;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Bank _Owner;

        /// <summary>
        /// Create a new OrganizationIdentifierB object.
        /// </summary>
        /// <param name="main">Initial value of Main.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static OrganizationIdentifierB CreateOrganizationIdentifierB(bool main, int ID)
        {
            // Sets only Main and Id; Identifier and Owner stay null, so callers that need them
            // must assign them after this call.
            return new OrganizationIdentifierB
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

        /// <summary>
        /// Nested identifier of the record, passed through as given, null included; reading
        /// IdentifierCode through it on a new record fails until a value is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Identifier")]
        public Identifier Identifier
        {
            get
            {
                return this._Identifier;
            }
            set
            {
                this._Identifier = value;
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
        /// Owning bank as data; reading it sends no request, unlike the Owner property of the
        /// single above.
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
    /// <summary>
    /// There are no comments for Identifier in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Identifier")]
    public partial class Identifier
    {
        /// <summary>
        /// Code text of the identifier; it starts null and is stored as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _IdentifierCode;

        /// <summary>
        /// Reference to the IdentifierType entity that classifies this identifier; it starts null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private IdentifierType _Type;

        /// <summary>
        /// There are no comments for IdentifierCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IdentifierCode")]
        public string IdentifierCode
        {
            // Identifier carries no key and does not derive from BaseEntityType; in this file it
            // appears only as the Identifier property of OrganizationIdentifierB.
            get
            {
                return this._IdentifierCode;
            }
            set
            {
                this._IdentifierCode = value;
            }
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public IdentifierType Type
        {
            // Returns the IdentifierType reference as stored, with no lookup or query behind it.
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }
    }
}
