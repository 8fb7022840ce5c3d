/*
 * Client-side types for reading and writing Btc2FlowCorrespondence entities through
 * Microsoft.OData.Client, plus a query wrapper that addresses one such entity.
 * Btc2FlowCorrespondenceSingle holds a DataServiceContext and a resource path. Reading its
 * Correspondences appends a segment to that path and returns a collection query of
 * Btc2FlowCorrespondenceRow, which is built once and then reused. Btc2FlowCorrespondence is the
 * entity object itself: plain get/set properties mapped to the service's names by
 * OriginalNameAttribute, keyed on Id, with a row collection that starts empty rather than null.
 * Nothing is sent to the service until a returned query is executed.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable {
    
    /// <summary>
    /// There are no comments for Btc2FlowCorrespondenceSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2FlowCorrespondenceSingle")]
    public class Btc2FlowCorrespondenceSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence> {
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceSingle object.
        /// </summary>
        public Btc2FlowCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceSingle object.
        /// </summary>
        public Btc2FlowCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceSingle object from an existing single-entity query.
        /// </summary>
        public Btc2FlowCorrespondenceSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Correspondences in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondences")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow> Correspondences {
            // Builds a query for the Correspondences collection beneath this wrapper's path, so a
            // path ending in (7) yields a query whose path ends in (7)/Correspondences; no request
            // is issued here.
            get {
                // A non-composable single query cannot take further path segments, so the getter
                // throws NotSupportedException before anything is created or cached; the check
                // runs on every read, not only the first.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query is created on first access and kept in _Correspondences, so repeated
                // reads return the same DataServiceQuery instance instead of a new one per call.
                if ((this._Correspondences == null)) {
                    // CreateQuery binds the collection query to the same context as this wrapper,
                    // so rows materialized through it are handled by that context.
                    this._Correspondences = base.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow>(GetPath("Correspondences"));
                }
                return this._Correspondences;
            }
        }
        /// <summary>
        /// Cache for the Correspondences getter; it is null until the first successful read and is
        /// never reset afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow> _Correspondences;
    }
    
    /// <summary>
    /// There are no comments for BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2FlowCorrespondence")]
    public class Btc2FlowCorrespondence : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Btc2FlowCorrespondence CreateBtc2FlowCorrespondence(long ID) {
            // Factory that fills only the key; Code and Description stay null and Correspondences
            // stays the empty collection from its field initializer.
            Btc2FlowCorrespondence btc2FlowCorrespondence = new Btc2FlowCorrespondence();
            // Id is the property named in KeyAttribute, which the OData client uses to identify
            // this entity, for example in the key segment of its request path.
            btc2FlowCorrespondence.Id = ID;
            return btc2FlowCorrespondence;
        }
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        /// <summary>
        /// Backing field for Code, null by default; the setter stores any value, including null or
        /// an empty string, without checks, and Description below behaves the same way.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// There are no comments for Correspondences in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondences")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow> Correspondences {
            // Related Btc2FlowCorrespondenceRow items held on this object; the setter replaces the
            // whole collection reference and accepts null, which the getter then returns as is.
            get {
                return this._Correspondences;
            }
            set {
                this._Correspondences = value;
            }
        }
        /// <summary>
        /// Starts as an empty collection so a new entity, such as one from
        /// CreateBtc2FlowCorrespondence, can be enumerated or added to without a null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow> _Correspondences = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceRow>();
    }
}
