namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for PeriodTypeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("PeriodTypeSingle")]
    public partial class PeriodTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<PeriodType>
    {
        /// <summary>
        /// Initialize a new PeriodTypeSingle object.
        /// </summary>
        public PeriodTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new PeriodTypeSingle object.
        /// </summary>
        public PeriodTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new PeriodTypeSingle object.
        /// </summary>
        public PeriodTypeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<PeriodType> query)
            : base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for PeriodType in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("PeriodType")]
    public partial class PeriodType : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing field for Code; null until set, since CreatePeriodType does not assign it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// The key is a short, unlike the int keys of the other entities here, so values outside
        /// -32768 to 32767 cannot be held.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private short _Id;

        /// <summary>
        /// Create a new PeriodType object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static PeriodType CreatePeriodType(int ver, short ID)
        {
            // Only Ver and Id are set; Code and Description stay null until assigned or loaded
            // from the service.
            return new PeriodType
            {
                Ver = ver,
                Id = ID,
            };
        }

        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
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

        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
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

        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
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

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public short Id
        {
            // Key property named in the Key attribute; changing it on a tracked entity changes
            // which record it identifies.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
    }
}
