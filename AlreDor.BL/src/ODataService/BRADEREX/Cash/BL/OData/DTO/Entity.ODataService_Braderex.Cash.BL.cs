namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO
{
    /// <summary>
    /// There are no comments for BalanceResultDTO in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceResultDTO")]
    public partial class BalanceResultDTO
    {
        /// <summary>
        /// Create a new BalanceResultDTO object.
        /// </summary>
        /// <param name="accountId">Initial value of AccountId.</param>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="dateType">Initial value of DateType.</param>
        /// <param name="balance">Initial value of Balance.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultDTO CreateBalanceResultDTO(long accountId, global::System.DateTimeOffset date, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType dateType, decimal balance)
        {
            // The factory takes only the non-nullable schema properties, so a result built here
            // starts with every other member at its default.
            BalanceResultDTO balanceResultDTO = new BalanceResultDTO();
            // AccountId is a long here, while the coded variant below keys its rows by an int Id
            // instead.
            balanceResultDTO.AccountId = accountId;
            // Date keeps its offset, so two results for the same instant in different offsets
            // still hold different values.
            balanceResultDTO.Date = date;
            // DateType comes from the shared DateType enumeration; a value the client enum lacks
            // cannot be read into this property.
            balanceResultDTO.DateType = dateType;
            // Balance is a decimal, so amounts round-trip without binary floating-point error.
            balanceResultDTO.Balance = balance;
            return balanceResultDTO;
        }

        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccountId")]
        public long AccountId
        {
            // Plain getter with no change tracking, since this type does not derive from
            // BaseEntityType.
            get
            {
                return this._AccountId;
            }
            set
            {
                this._AccountId = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _AccountId;

        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Date")]
        public global::System.DateTimeOffset Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;

        /// <summary>
        /// There are no comments for Property DateType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateType")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType DateType
        {
            get
            {
                return this._DateType;
            }
            set
            {
                this._DateType = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType _DateType;

        /// <summary>
        /// There are no comments for Property Balance in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Balance")]
        public decimal Balance
        {
            get
            {
                return this._Balance;
            }
            set
            {
                this._Balance = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _Balance;
    }

    /// <summary>
    /// There are no comments for BalanceResultWithCodeDTO in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceResultWithCodeDTO")]
    public partial class BalanceResultWithCodeDTO
    {
        /// <summary>
        /// Create a new BalanceResultWithCodeDTO object.
        /// </summary>
        /// <param name="iD">Initial value of Id.</param>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="dateType">Initial value of DateType.</param>
        /// <param name="balance">Initial value of Balance.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.BalanceResultWithCodeDTO CreateBalanceResultWithCodeDTO(int iD, global::System.DateTimeOffset date, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType dateType, decimal balance)
        {
            // The coded variant adds Code, which the factory leaves null because the schema lets
            // it be absent.
            BalanceResultWithCodeDTO balanceResultWithCodeDTO = new BalanceResultWithCodeDTO();
            // Id is an int in this type, unlike the long AccountId of BalanceResultDTO; values
            // above 2147483647 cannot be held here.
            balanceResultWithCodeDTO.Id = iD;
            balanceResultWithCodeDTO.Date = date;
            balanceResultWithCodeDTO.DateType = dateType;
            balanceResultWithCodeDTO.Balance = balance;
            return balanceResultWithCodeDTO;
        }

        /// <summary>
        /// There are no comments for Property Id in the schema.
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            // Code may be null for a result read from the service, so callers must check it before
            // use.
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Date")]
        public global::System.DateTimeOffset Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;

        /// <summary>
        /// There are no comments for Property DateType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateType")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType DateType
        {
            get
            {
                return this._DateType;
            }
            set
            {
                this._DateType = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO.DateType _DateType;

        /// <summary>
        /// There are no comments for Property Balance in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Balance")]
        public decimal Balance
        {
            get
            {
                return this._Balance;
            }
            set
            {
                this._Balance = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _Balance;
    }
}
