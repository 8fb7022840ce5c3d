using System;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup;
using AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine;

namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpactSingle")]
    public class BnkBalanceImpactSingle : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle _StatementTp;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle object.
        /// </summary>
        public BnkBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle object.
        /// </summary>
        public BnkBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle object.
        /// </summary>
        public BnkBalanceImpactSingle(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for StatementTp in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("StatementTp")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle StatementTp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._StatementTp == null))
                {
                    this._StatementTp = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle(this.Context, this.GetPath("StatementTp"));
                }
                return this._StatementTp;
            }
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpact")]
    public class BnkBalanceImpact : Microsoft.OData.Client.BaseEntityType
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _TrnDate;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BalTypeRec _BalType;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private StatementOriginRec _Origin;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.ReconciledEntityDefStatus> _Status;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountC;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountD;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountAgr;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BnkStatementType _StatementTp;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2Rec _Acc;
        
        /// <summary>
        /// Create a new BnkBalanceImpact object.
        /// </summary>
        /// <param name="trnDate">Initial value of TrnDate.</param>
        /// <param name="balType">Initial value of BalType.</param>
        /// <param name="origin">Initial value of Origin.</param>
        /// <param name="amountC">Initial value of AmountC.</param>
        /// <param name="amountD">Initial value of AmountD.</param>
        /// <param name="amountAgr">Initial value of AmountAgr.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BnkBalanceImpact CreateBnkBalanceImpact(global::System.DateTimeOffset trnDate, BalTypeRec balType, StatementOriginRec origin, decimal amountC, decimal amountD, decimal amountAgr, long ID)
        {
            return new BnkBalanceImpact
            {
                TrnDate = trnDate,
                BalType = balType,
                Origin = origin,
                AmountC = amountC,
                AmountD = amountD,
                AmountAgr = amountAgr,
                Id = ID
            };
        }
        /// <summary>
        /// There are no comments for Property TrnDate in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        public global::System.DateTimeOffset TrnDate
        {
            get
            {
                return this._TrnDate;
            }
            set
            {
                this._TrnDate = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BalType in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("BalType")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalTypeRec BalType
        {
            get
            {
                return this._BalType;
            }
            set
            {
                this._BalType = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Origin in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Origin")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.StatementOriginRec Origin
        {
            get
            {
                return this._Origin;
            }
            set
            {
                this._Origin = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Status")]
        public Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.ReconciledEntityDefStatus> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountC in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountC")]
        public decimal AmountC
        {
            get
            {
                return this._AmountC;
            }
            set
            {
                this._AmountC = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountD in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountD")]
        public decimal AmountD
        {
            get
            {
                return this._AmountD;
            }
            set
            {
                this._AmountD = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountAgr in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountAgr")]
        public decimal AmountAgr
        {
            get
            {
                return this._AmountAgr;
            }
            set
            {
                this._AmountAgr = value;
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
        /// There are no comments for StatementTp in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("StatementTp")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType StatementTp
        {
            get
            {
                return this._StatementTp;
            }
            set
            {
                this._StatementTp = value;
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
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpactISingle")]
    public class BnkBalanceImpactISingle : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle _StatementTp;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle object.
        /// </summary>
        public BnkBalanceImpactISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle object.
        /// </summary>
        public BnkBalanceImpactISingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle object.
        /// </summary>
        public BnkBalanceImpactISingle(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for StatementTp in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("StatementTp")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle StatementTp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._StatementTp == null))
                {
                    this._StatementTp = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle(this.Context, this.GetPath("StatementTp"));
                }
                return this._StatementTp;
            }
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpactI")]
    public class BnkBalanceImpactI : AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact
    {
        /// <summary>
        /// Create a new BnkBalanceImpactI object.
        /// </summary>
        /// <param name="trnDate">Initial value of TrnDate.</param>
        /// <param name="balType">Initial value of BalType.</param>
        /// <param name="origin">Initial value of Origin.</param>
        /// <param name="amountC">Initial value of AmountC.</param>
        /// <param name="amountD">Initial value of AmountD.</param>
        /// <param name="amountAgr">Initial value of AmountAgr.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BnkBalanceImpactI CreateBnkBalanceImpactI(global::System.DateTimeOffset trnDate, BalTypeRec balType, StatementOriginRec origin, decimal amountC, decimal amountD, decimal amountAgr, long ID)
        {
            return new BnkBalanceImpactI
            {
                TrnDate = trnDate,
                BalType = balType,
                Origin = origin,
                AmountC = amountC,
                AmountD = amountD,
                AmountAgr = amountAgr,
                Id = ID
            };
        }
    }
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpact2Single")]
    public class BnkBalanceImpact2Single : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single object.
        /// </summary>
        public BnkBalanceImpact2Single(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single object.
        /// </summary>
        public BnkBalanceImpact2Single(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single object.
        /// </summary>
        public BnkBalanceImpact2Single(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpact2")]
    public class BnkBalanceImpact2 : Microsoft.OData.Client.BaseEntityType
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BalTypeRec _BalType;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _TrnDate;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.ReconciledEntityDefStatus> _Status;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountC;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountD;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AmountAgr;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2Rec _Acc;
        
        /// <summary>
        /// Create a new BnkBalanceImpact2 object.
        /// </summary>
        /// <param name="balType">Initial value of BalType.</param>
        /// <param name="trnDate">Initial value of TrnDate.</param>
        /// <param name="amountC">Initial value of AmountC.</param>
        /// <param name="amountD">Initial value of AmountD.</param>
        /// <param name="amountAgr">Initial value of AmountAgr.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BnkBalanceImpact2 CreateBnkBalanceImpact2(BalTypeRec balType, global::System.DateTimeOffset trnDate, decimal amountC, decimal amountD, decimal amountAgr, long ID)
        {
            return new BnkBalanceImpact2
            {
                BalType = balType,
                TrnDate = trnDate,
                AmountC = amountC,
                AmountD = amountD,
                AmountAgr = amountAgr,
                Id = ID
            };
        }
        /// <summary>
        /// There are no comments for Property BalType in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("BalType")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalTypeRec BalType
        {
            get
            {
                return this._BalType;
            }
            set
            {
                this._BalType = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TrnDate in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        public global::System.DateTimeOffset TrnDate
        {
            get
            {
                return this._TrnDate;
            }
            set
            {
                this._TrnDate = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Status")]
        public Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine.ReconciledEntityDefStatus> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountC in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountC")]
        public decimal AmountC
        {
            get
            {
                return this._AmountC;
            }
            set
            {
                this._AmountC = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountD in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountD")]
        public decimal AmountD
        {
            get
            {
                return this._AmountD;
            }
            set
            {
                this._AmountD = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AmountAgr in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("AmountAgr")]
        public decimal AmountAgr
        {
            get
            {
                return this._AmountAgr;
            }
            set
            {
                this._AmountAgr = value;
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
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpact2ISingle")]
    public class BnkBalanceImpact2ISingle : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle object.
        /// </summary>
        public BnkBalanceImpact2ISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle object.
        /// </summary>
        public BnkBalanceImpact2ISingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle object.
        /// </summary>
        public BnkBalanceImpact2ISingle(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BnkBalanceImpact2I")]
    public class BnkBalanceImpact2I : AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2
    {
        /// <summary>
        /// Create a new BnkBalanceImpact2I object.
        /// </summary>
        /// <param name="balType">Initial value of BalType.</param>
        /// <param name="trnDate">Initial value of TrnDate.</param>
        /// <param name="amountC">Initial value of AmountC.</param>
        /// <param name="amountD">Initial value of AmountD.</param>
        /// <param name="amountAgr">Initial value of AmountAgr.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BnkBalanceImpact2I CreateBnkBalanceImpact2I(BalTypeRec balType, global::System.DateTimeOffset trnDate, decimal amountC, decimal amountD, decimal amountAgr, long ID)
        {
            return new BnkBalanceImpact2I
            {
                BalType = balType,
                TrnDate = trnDate,
                AmountC = amountC,
                AmountD = amountD,
                AmountAgr = amountAgr,
                Id = ID
            };
        }
    }
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkGlSingle")]
    public class BalanceWatermarkGlSingle : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGl>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle object.
        /// </summary>
        public BalanceWatermarkGlSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle object.
        /// </summary>
        public BalanceWatermarkGlSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle object.
        /// </summary>
        public BalanceWatermarkGlSingle(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGl> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkGl")]
    public class BalanceWatermarkGl : Microsoft.OData.Client.BaseEntityType
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _Date;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec _Acc;
        
        /// <summary>
        /// Create a new BalanceWatermarkGl object.
        /// </summary>
        /// <param name="date">Initial value of Date.</param>
        /// <param name="ID">Initial value of Id.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BalanceWatermarkGl CreateBalanceWatermarkGl(global::System.DateTimeOffset date, long ID)
        {
            return new BalanceWatermarkGl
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
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec Acc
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
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("GlBalanceImpactSingle")]
    public class GlBalanceImpactSingle : Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact>
    {
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.GlTypeSingle _GlTp;
        
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle _Acc;
        
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle object.
        /// </summary>
        public GlBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle object.
        /// </summary>
        public GlBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle object.
        /// </summary>
        public GlBalanceImpactSingle(Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for GlTp in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("GlTp")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.GlTypeSingle GlTp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._GlTp == null))
                {
                    this._GlTp = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.GlTypeSingle(this.Context, this.GetPath("GlTp"));
                }
                return this._GlTp;
            }
        }
        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle Acc
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
    }
}
