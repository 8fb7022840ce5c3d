/*
 * Holds the client-side data of one link record, which ties an imported bank file statement to
 * cash and is addressed by its Id key. The factory method sets the six required scalar and enum
 * values in one call. Run, Master and the ImportErrors contents are left for the caller or for
 * materialization from a response with those navigations expanded. Every property is a plain get
 * and set over its backing field. Nothing here reports changes, so a DataServiceContext learns of
 * edits only when UpdateObject is called for the entity.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// The client uses Id to form the entity's address and to recognise two responses as the same
    /// tracked entity, so Id must be set before the entity is attached or updated.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BnkFileStatementLink2Cash")]
    public class BnkFileStatementLink2Cash : global::Microsoft.OData.Client.BaseEntityType
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.FileStatementImportState _State;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _AccountRef;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OperationRegistry _Run;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> _ImportErrors = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError>();
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatement _Master;
        /// <summary>
        /// The ID parameter goes to the Id property, and each of the other five parameters goes to
        /// the property of the same name. Run and Master stay null and ImportErrors stays empty, so
        /// the returned object holds only the six required values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash CreateBnkFileStatementLink2Cash(global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.FileStatementImportState state, long accountRef, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // Uses the parameterless constructor, which also creates the empty ImportErrors
            // collection before any value is assigned.
            global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash bnkFileStatementLink2Cash = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash();
            bnkFileStatementLink2Cash.State = state;
            bnkFileStatementLink2Cash.AccountRef = accountRef;
            bnkFileStatementLink2Cash.CreationDateTime = creationDateTime;
            bnkFileStatementLink2Cash.ModificationDateTime = modificationDateTime;
            bnkFileStatementLink2Cash.Ver = ver;
            bnkFileStatementLink2Cash.Id = ID;
            return bnkFileStatementLink2Cash;
        }
        #pragma warning disable 1591
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("State")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.FileStatementImportState State
        {
            get
            {
                return this._State;
            }
            // Setters only store the value and raise no event; a tracked entity must be passed to
            // the context's UpdateObject for the change to be sent on SaveChanges.
            set
            {
                this._State = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccountRef")]
        public long AccountRef
        {
            get
            {
                return this._AccountRef;
            }
            set
            {
                this._AccountRef = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // DateTimeOffset keeps the UTC offset, so values read back compare by instant rather
            // than by local clock text.
            get
            {
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Stored and sent as given, with no increment or check on the client side.
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                // Defaults to zero when the object is built without the factory and Id is never
                // set.
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Run")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OperationRegistry Run
        {
            // Null unless assigned or filled by the client from a response that expanded Run.
            get
            {
                return this._Run;
            }
            set
            {
                this._Run = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportErrors")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> ImportErrors
        {
            get
            {
                return this._ImportErrors;
            }
            // Assigning replaces the whole collection instance, and the context does not track
            // membership changes in a plain Collection.
            set
            {
                this._ImportErrors = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Master")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatement Master
        {
            // Holds the parent statement object only when it is set or expanded; reading it never
            // triggers a request.
            get
            {
                return this._Master;
            }
            set
            {
                this._Master = value;
            }
        }
    }
}
