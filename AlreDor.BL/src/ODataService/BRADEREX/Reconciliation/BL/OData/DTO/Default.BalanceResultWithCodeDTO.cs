namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO
{
    /// <summary>
    /// There are no comments for BalanceResultWithCodeDTO in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceResultWithCodeDTO")]
    public class BalanceResultWithCodeDTO
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BalanceResultWithCodeDTO object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="balance">Initial value of Balance.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BalanceResultWithCodeDTO CreateBalanceResultWithCodeDTO(int ID, global::System.DateTimeOffset date, decimal balance)
        {
            // Code is not part of the factory and stays null until the service fills it in.
            // Callers must handle a null Code.
            return new BalanceResultWithCodeDTO
            {
                Id = ID,
                Date = date,
                Balance = balance
            };
        }
        #endregion
        #region Properties
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            // Id is a 32-bit int, so it cannot hold the full range of AccountId from
            // BalanceResultDTO.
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
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            // Code is the only reference-type property, and the only one that can be absent on a
            // returned row.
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
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Date")]
        public global::System.DateTimeOffset Date
        {
            // The date carries its offset, as it does in BalanceResultDTO.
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
            // The amount is held as decimal, with the same exactness as BalanceResultDTO.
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
        private int _Id;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _Balance;
        #endregion
    }
}
