namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    /// <summary />
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2GlCorrespondenceSingle")]
    public class Btc2GlCorrespondenceSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence>
    {
        /// <summary>
        /// Initializes a new Btc2GlCorrespondenceSingle instance
        /// </summary>
        /// <param name="context">The <see cref = "global::Microsoft.OData.Client.DataServiceContext" /> in which the <see cref = "global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence" /> instance exists.</param>
        /// <param name="path">The path for the entity.</param>
        public Btc2GlCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new Btc2GlCorrespondenceSingle instance
        /// </summary>
        /// <param name="context">The <see cref = "global::Microsoft.OData.Client.DataServiceContext" /> in which the <see cref = "global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence" /> instance exists.</param>
        /// <param name="path">The path for the entity.</param>
        /// <param name="isComposable">Specifies if target is composable.</param>
        public Btc2GlCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new Btc2GlCorrespondenceSingle instance
        /// </summary>
        /// <param name="query">The query to be exposed as a Btc2GlCorrespondenceSingle object.</param>
        public Btc2GlCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence> query) : 
                base(query)
        {
        }
        /// <summary>
        /// Caches the Correspondences query so repeated reads of the property return the same query
        /// instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow> _Correspondences;

        /// <summary>
        /// There are no comments for Correspondences in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondences")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow> Correspondences
        {
            get
            {
                // If this single came from a non-composable function call, no further path segment
                // can be appended, so navigation must fail here instead of building an invalid
                // URI.
                if (this.IsComposable == false)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query is created on first access only. Later reads reuse it even if the
                // context's state changes.
                if ((this._Correspondences == null))
                {
                    // Appends "Correspondences" to this single's path. The navigation is still
                    // lazy and sends no request until the query is enumerated.
                    this._Correspondences = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow>(GetPath("Correspondences"));
                }
                return this._Correspondences;
            }
        }
    }

    /// <summary />
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2GlCorrespondence")]
    public class Btc2GlCorrespondence : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Btc2GlCorrespondence object.
        /// </summary>
        /// <param name="isForArAndMr">Initial value of IsForArAndMr.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence CreateBtc2GlCorrespondence(bool isForArAndMr, long ID)
        {
            // The factory sets only the non-nullable values. Code and Description stay null, and
            // Correspondences keeps its empty initial collection.
            global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence btc2GlCorrespondence = new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondence();
            btc2GlCorrespondence.IsForArAndMr = isForArAndMr;
            // Id is the entity key declared by KeyAttribute. The service identifies this entity by
            // it, so it must be unique within the set.
            btc2GlCorrespondence.Id = ID;
            return btc2GlCorrespondence;
        }

        /// <summary>
        /// There are no comments for Property IsForArAndMr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsForArAndMr")]
        public bool IsForArAndMr
        {
            get
            {
                return this._IsForArAndMr;
            }
            set
            {
                this._IsForArAndMr = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsForArAndMr;

        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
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
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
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
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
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
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// There are no comments for Property Correspondences in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondences")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow> Correspondences
        {
            get
            {
                return this._Correspondences;
            }
            set
            {
                this._Correspondences = value;
            }
        }
        /// <summary>
        /// Starts as an empty collection so rows can be added to a new entity without a null check.
        /// The setter can still replace it with null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow> _Correspondences = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable.Btc2GlCorrespondenceRow>();
    }
}
