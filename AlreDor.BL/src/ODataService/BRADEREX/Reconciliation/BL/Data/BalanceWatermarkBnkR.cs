using System;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup;

namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkBnkR")]
    public class BalanceWatermarkBnkR : Microsoft.OData.Client.BaseEntityType
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2Rec _Acc;
        
        /// <summary>
        /// Create a new BalanceWatermarkBnkR object.
        /// </summary>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BalanceWatermarkBnkR CreateBalanceWatermarkBnkR(global::System.DateTimeOffset date, long ID)
        {
            return new BalanceWatermarkBnkR
            {
                Date = date,
                Id = ID
            };
        }
        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Date")]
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
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Id")]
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
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec Acc
        {
            get
            {
                return this._Acc;
            }
            set
            {
                this._Acc = value;
            }
        }
    }
}
