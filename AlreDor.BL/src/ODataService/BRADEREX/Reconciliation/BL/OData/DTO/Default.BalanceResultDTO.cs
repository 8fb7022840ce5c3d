namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO
{
    /// <summary>
    /// There are no comments for BalanceResultDTO in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceResultDTO")]
    public class BalanceResultDTO
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BalanceResultDTO object.
        /// </summary>
        /// <param name="accountId">Initial value of AccountId.</param>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="balance">Initial value of Balance.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BalanceResultDTO CreateBalanceResultDTO(long accountId, global::System.DateTimeOffset date, decimal balance)
        {
            // Only the three non-nullable values are set here. All three are value types, so
            // anything left unset keeps its default, for example a balance of 0.
            return new BalanceResultDTO
            {
                AccountId = accountId,
                Date = date,
                Balance = balance
            };
        }
        #endregion
        #region Properties
        
        /// <summary>
        /// There are no comments for Property AccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccountId")]
        public long AccountId
        {
            // AccountId is a 64-bit long, unlike the 32-bit Id in BalanceResultWithCodeDTO. Mixing
            // the two narrows the value and can overflow.
            get
            {
                return this._AccountId;
            }
            set
            {
                this._AccountId = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Date")]
        public global::System.DateTimeOffset Date
        {
            // Date keeps its offset, so two equal instants with different offsets compare as the
            // same moment but display differently.
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Balance in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Balance")]
        public decimal Balance
        {
            // Balance uses decimal, so amounts keep their exact value with no binary rounding. The
            // currency follows the displayCurrency argument that was sent with the request.
            get
            {
                return this._Balance;
            }
            set
            {
                this._Balance = value;
            }
        }
        #endregion
        #region Private fields
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _AccountId;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _Balance;
        #endregion
    }
}
