/*
 * Describes, for an OData client, a CashRcnRule entity, a query wrapper for one CashRcnRule, and a
 * query wrapper for one CashRcnPrm. CashRcnRule carries scalar settings plus in-memory collections
 * and a CopyScheme reference that the client fills when the service returns those related
 * entities. CashRcnRuleSingle and CashRcnPrmSingle each hold a path to one entity and expose
 * navigation getters; each getter builds, on first use, a query whose path is the wrapper's own
 * path plus the navigation segment, then caches it. Every such getter first requires IsComposable
 * and throws NotSupportedException otherwise. The built queries reuse the wrapper's
 * DataServiceContext.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup {
    /// <summary>
    /// There are no comments for CashRcnRuleSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnRuleSingle")]
    public class CashRcnRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnRule> {
        /// <summary>
        /// Holds the CopyScheme wrapper; it stays null until the CopyScheme getter first runs and
        /// then keeps that one instance for the life of this object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig.CopySchemeSingle _CopyScheme;

        /// <summary>
        /// Cache for the Processes query; like the other query fields below, only its getter fills
        /// it, and it is never reset, so the path captured at first access is the one used
        /// afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<CashRcnProcess2Rule> _Processes;

        /// <summary>
        /// Cache for the Elements query, filled on first read of Elements.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<CashRcnRuleElement> _Elements;

        /// <summary>
        /// Cache for the Params query; its element type CashRcnPrm has its own wrapper,
        /// CashRcnPrmSingle, at the end of the namespace.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<CashRcnPrm> _Params;

        /// <summary>
        /// Cache for the Criterias query over the Criteria entity type from the RecEngine
        /// namespace.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria> _Criterias;

        /// <summary>
        /// Cache for the Filters query; null means the Filters getter has not been read yet on this
        /// wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter> _Filters;

        /// <summary>
        /// Cache for the Sortings query, whose element type is SortingCriteria rather than a type
        /// named after the segment.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria> _Sortings;

        /// <summary>
        /// Cache for the Comparison query; the field name follows the segment, while the element
        /// type is Compar.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar> _Comparison;

        /// <summary>
        /// Cache for the ComparCalculations query.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation> _ComparCalculations;

        /// <summary>
        /// Cache for the Grouping query; despite the singular name it holds a collection query, not
        /// a single-entity wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping> _Grouping;

        /// <summary>
        /// Cache for the GrpRecordCond query, whose element type is GroupRecordCond.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond> _GrpRecordCond;
        
        /// <summary>
        /// Initialize a new CashRcnRuleSingle object.
        /// </summary>
        public CashRcnRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new CashRcnRuleSingle object.
        /// </summary>
        public CashRcnRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new CashRcnRuleSingle object.
        /// </summary>
        public CashRcnRuleSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnRule> query) : 
                base(query) {
        }
        
        /// <summary>
        /// Single-valued navigation: unlike the other getters it returns a CopySchemeSingle wrapper
        /// instead of a collection query, so the caller can either execute it for one CopyScheme or
        /// keep navigating from it. With a wrapper path of CashRcnRules(5), the result addresses
        /// CashRcnRules(5)/CopyScheme.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CopyScheme")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig.CopySchemeSingle CopyScheme {
            get {
                // The composability test runs before the cache lookup, so a wrapper built with
                // isComposable false throws on every access and its cache field never gets filled.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CopyScheme == null)) {
                    // Passing this.Context means the new wrapper works against the same
                    // DataServiceContext, so entities it materializes are tracked alongside those
                    // of this wrapper.
                    this._CopyScheme = new AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig.CopySchemeSingle(this.Context, this.GetPath("CopyScheme"));
                }
                // Later reads return this same instance rather than building a new wrapper each
                // time.
                return this._CopyScheme;
            }
        }
        
        /// <summary>
        /// Collection navigation to CashRcnProcess2Rule entities; the result is a query, and no
        /// request is sent until it is enumerated or executed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Processes")]
        public global::Microsoft.OData.Client.DataServiceQuery<CashRcnProcess2Rule> Processes {
            get {
                // Same guard as CopyScheme: composing a navigation segment onto a non-composable
                // path is refused with NotSupportedException.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Processes == null)) {
                    // CreateQuery only builds the query object from the combined path; for a
                    // wrapper path CashRcnRules(5) the query addresses CashRcnRules(5)/Processes.
                    this._Processes = this.Context.CreateQuery<CashRcnProcess2Rule>(this.GetPath("Processes"));
                }
                return this._Processes;
            }
        }
        
        /// <summary>
        /// Navigation to the CashRcnRuleElement set that belongs to the addressed rule.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Elements")]
        public global::Microsoft.OData.Client.DataServiceQuery<CashRcnRuleElement> Elements {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Elements == null)) {
                    // The segment passed to GetPath is the service-side name given in
                    // OriginalNameAttribute, so the two strings have to stay equal for the URI to
                    // resolve.
                    this._Elements = this.Context.CreateQuery<CashRcnRuleElement>(this.GetPath("Elements"));
                }
                return this._Elements;
            }
        }
        
        /// <summary>
        /// Navigation from a rule to its CashRcnPrm entities; CashRcnPrmSingle.Rules below goes the
        /// other way, from a parameter to rules.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Params")]
        public global::Microsoft.OData.Client.DataServiceQuery<CashRcnPrm> Params {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Params == null)) {
                    // Built once; repeated reads of Params hand back this cached query.
                    this._Params = this.Context.CreateQuery<CashRcnPrm>(this.GetPath("Params"));
                }
                return this._Params;
            }
        }
        
        /// <summary>
        /// Navigation to Criteria entities; the element type lives in the RecEngine namespace, not
        /// beside CashRcnRule.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Criterias")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria> Criterias {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Criterias == null)) {
                    // The segment text Criterias, not the type name Criteria, decides the URI
                    // path.
                    this._Criterias = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria>(this.GetPath("Criterias"));
                }
                return this._Criterias;
            }
        }
        
        /// <summary>
        /// Navigation to Filter entities of the addressed rule.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Filters")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter> Filters {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filters == null)) {
                    // With a wrapper path CashRcnRules(5) this builds a query over
                    // CashRcnRules(5)/Filters.
                    this._Filters = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter>(this.GetPath("Filters"));
                }
                return this._Filters;
            }
        }
        
        /// <summary>
        /// Navigation to SortingCriteria entities, exposed under the segment Sortings.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Sortings")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria> Sortings {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Sortings == null)) {
                    // The cached query is returned as is; LINQ operators applied by callers
                    // produce their own query objects built from it.
                    this._Sortings = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria>(this.GetPath("Sortings"));
                }
                return this._Sortings;
            }
        }
        
        /// <summary>
        /// Navigation to Compar entities under the segment Comparison.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comparison")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar> Comparison {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Comparison == null)) {
                    // The segment string here and the name in OriginalNameAttribute both read
                    // Comparison, which is what the service sees.
                    this._Comparison = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar>(this.GetPath("Comparison"));
                }
                return this._Comparison;
            }
        }
        
        /// <summary>
        /// Navigation to ComparCalculation entities.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ComparCalculations")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation> ComparCalculations {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ComparCalculations == null)) {
                    // Created lazily like the others, so reading ComparCalculations on a
                    // composable wrapper never returns null.
                    this._ComparCalculations = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation>(this.GetPath("ComparCalculations"));
                }
                return this._ComparCalculations;
            }
        }
        
        /// <summary>
        /// Navigation to Grouping entities; the property name matches the element type name.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Grouping")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping> Grouping {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Grouping == null)) {
                    // The segment Grouping addresses a collection, so CreateQuery is used rather
                    // than a single-entity wrapper.
                    this._Grouping = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping>(this.GetPath("Grouping"));
                }
                return this._Grouping;
            }
        }
        
        /// <summary>
        /// Navigation to GroupRecordCond entities under the abbreviated segment GrpRecordCond, the
        /// last of the navigation getters on this wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GrpRecordCond")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond> GrpRecordCond {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._GrpRecordCond == null)) {
                    // For a wrapper path CashRcnRules(5) this builds a query over
                    // CashRcnRules(5)/GrpRecordCond.
                    this._GrpRecordCond = this.Context.CreateQuery<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond>(this.GetPath("GrpRecordCond"));
                }
                return this._GrpRecordCond;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for CashRcnRule in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnRule")]
    public class CashRcnRule : global::Microsoft.OData.Client.BaseEntityType {
        
        /// <summary>
        /// Nullable, so a rule can carry no floor amount; CreateCashRcnRule does not set it,
        /// leaving it null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _AmountFloor;

        /// <summary>
        /// Value-type flag; it is false on a new instance until set by the factory or the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ExceedAmount;

        /// <summary>
        /// Enum field; before assignment it holds the enum's zero value, which the factory always
        /// overwrites.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleType _RuleType;

        /// <summary>
        /// Reference type left out of CreateCashRcnRule, so it stays null until assigned or read
        /// from the service.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        /// <summary>
        /// Also outside the factory; null on a new instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        /// <summary>
        /// Flag set by the factory from its isMetaRule argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsMetaRule;

        /// <summary>
        /// Flag set by the factory from its isSimplifiedRule argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsSimplifiedRule;

        /// <summary>
        /// Ent1GroupingType and Ent2GroupingType share the RcnRuleGroupingType enum but are stored
        /// and set independently.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType _Ent1GroupingType;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType _Ent2GroupingType;

        /// <summary>
        /// Enum field set by the factory from its statementRelation argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.StatementRelation _StatementRelation;

        /// <summary>
        /// String content kept as given; nothing in this class parses or checks it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Script;

        /// <summary>
        /// Integer set by the factory; nothing here changes it on assignment of other properties.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// Key named by KeyAttribute("Id"); the OData client uses it to build this entity's URI and
        /// to match returned entities with tracked ones.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// Single related entity; stays null unless assigned or filled by the client when the
        /// service returns it, for example through an expand.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig.CopyScheme _CopyScheme;

        /// <summary>
        /// Initialized to an empty collection so a new rule exposes a usable, non-null Processes
        /// list; the same holds for each collection field below.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<CashRcnProcess2Rule> _Processes = new global::System.Collections.ObjectModel.Collection<CashRcnProcess2Rule>();

        /// <summary>
        /// Empty on creation; holds CashRcnRuleElement entities once assigned or loaded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<CashRcnRuleElement> _Elements = new global::System.Collections.ObjectModel.Collection<CashRcnRuleElement>();

        /// <summary>
        /// Empty on creation; holds CashRcnPrm entities once assigned or loaded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<CashRcnPrm> _Params = new global::System.Collections.ObjectModel.Collection<CashRcnPrm>();

        /// <summary>
        /// Empty Criteria list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria> _Criterias = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria>();

        /// <summary>
        /// Empty Filter list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter> _Filters = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter>();

        /// <summary>
        /// Empty SortingCriteria list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria> _Sortings = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria>();

        /// <summary>
        /// Empty Compar list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar> _Comparison = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar>();

        /// <summary>
        /// Empty ComparCalculation list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation> _ComparCalculations = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation>();

        /// <summary>
        /// Empty Grouping list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping> _Grouping = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping>();

        /// <summary>
        /// Empty GroupRecordCond list on creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond> _GrpRecordCond = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond>();
        
        /// <summary>
        /// Create a new CashRcnRule object.
        /// </summary>
        /// <param name="exceedAmount">Initial value of ExceedAmount.</param>
        /// <param name="ruleType">Initial value of RuleType.</param>
        /// <param name="isMetaRule">Initial value of IsMetaRule.</param>
        /// <param name="isSimplifiedRule">Initial value of IsSimplifiedRule.</param>
        /// <param name="ent1GroupingType">Initial value of Ent1GroupingType.</param>
        /// <param name="ent2GroupingType">Initial value of Ent2GroupingType.</param>
        /// <param name="statementRelation">Initial value of StatementRelation.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CashRcnRule CreateCashRcnRule(bool exceedAmount, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleType ruleType, bool isMetaRule, bool isSimplifiedRule, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType ent1GroupingType, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType ent2GroupingType, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.StatementRelation statementRelation, int ver, long ID) {
            // Builds through the parameterless constructor, so the collection fields already hold
            // empty lists before the properties are set.
            CashRcnRule cashRcnRule = new CashRcnRule();
            // The values go through the public setters, which only store them; the order of these
            // assignments has no effect on the result.
            cashRcnRule.ExceedAmount = exceedAmount;
            cashRcnRule.RuleType = ruleType;
            cashRcnRule.IsMetaRule = isMetaRule;
            cashRcnRule.IsSimplifiedRule = isSimplifiedRule;
            cashRcnRule.Ent1GroupingType = ent1GroupingType;
            cashRcnRule.Ent2GroupingType = ent2GroupingType;
            cashRcnRule.StatementRelation = statementRelation;
            // Ver and Id are value types, so the factory requires callers to give them explicitly.
            cashRcnRule.Ver = ver;
            // The ID argument becomes the key named by KeyAttribute.
            cashRcnRule.Id = ID;
            // For example, CreateCashRcnRule(false, rt, false, false, g1, g2, sr, 1, 42) gives Id
            // 42 and Ver 1, with AmountFloor, Code, Description, Script and CopyScheme null and
            // every collection empty.
            return cashRcnRule;
        }
        
        /// <summary>
        /// There are no comments for Property AmountFloor in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountFloor")]
        public global::System.Nullable<decimal> AmountFloor {
            // Returns null when no floor amount was set or received.
            get {
                return this._AmountFloor;
            }
            // Setters only store the value and raise no notification, so a tracked entity is not
            // marked modified by assignment alone; the context's UpdateObject does that.
            set {
                this._AmountFloor = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ExceedAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ExceedAmount")]
        public bool ExceedAmount {
            // Plain stored flag with no derived logic.
            get {
                return this._ExceedAmount;
            }
            set {
                this._ExceedAmount = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property RuleType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RuleType")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleType RuleType {
            get {
                return this._RuleType;
            }
            set {
                this._RuleType = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            // May return null, since neither the factory nor the constructor sets it.
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            // Like Code, null on a freshly created rule.
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property IsMetaRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsMetaRule")]
        public bool IsMetaRule {
            get {
                return this._IsMetaRule;
            }
            set {
                this._IsMetaRule = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property IsSimplifiedRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsSimplifiedRule")]
        public bool IsSimplifiedRule {
            get {
                return this._IsSimplifiedRule;
            }
            set {
                this._IsSimplifiedRule = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Ent1GroupingType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ent1GroupingType")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType Ent1GroupingType {
            get {
                return this._Ent1GroupingType;
            }
            set {
                this._Ent1GroupingType = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Ent2GroupingType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ent2GroupingType")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RcnRuleGroupingType Ent2GroupingType {
            get {
                return this._Ent2GroupingType;
            }
            set {
                this._Ent2GroupingType = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementRelation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementRelation")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.StatementRelation StatementRelation {
            get {
                return this._StatementRelation;
            }
            set {
                this._StatementRelation = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Script in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Script")]
        public string Script {
            // Returns the stored text unchanged.
            get {
                return this._Script;
            }
            set {
                this._Script = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Returns whatever was last assigned or materialized; nothing here increments it.
            get {
                return this._Ver;
            }
            set {
                this._Ver = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Returns the key value.
            get {
                return this._Id;
            }
            // The factory is the only shown caller that assigns the key.
            set {
                this._Id = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property CopyScheme in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CopyScheme")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig.CopyScheme CopyScheme {
            // Returns null until a CopyScheme has been assigned or loaded.
            get {
                return this._CopyScheme;
            }
            set {
                this._CopyScheme = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Processes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Processes")]
        public global::System.Collections.ObjectModel.Collection<CashRcnProcess2Rule> Processes {
            get {
                return this._Processes;
            }
            // Replaces the whole collection reference; assigning null leaves Processes null, and a
            // later Add on it throws NullReferenceException.
            set {
                this._Processes = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Elements in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Elements")]
        public global::System.Collections.ObjectModel.Collection<CashRcnRuleElement> Elements {
            // Returns the live collection, so adding to it changes this rule's Elements directly.
            get {
                return this._Elements;
            }
            set {
                this._Elements = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Params in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Params")]
        public global::System.Collections.ObjectModel.Collection<CashRcnPrm> Params {
            // Returns the live Params list held by this rule.
            get {
                return this._Params;
            }
            set {
                this._Params = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Criterias in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Criterias")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Criteria> Criterias {
            // Returns the live Criteria list.
            get {
                return this._Criterias;
            }
            set {
                this._Criterias = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Filters in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Filters")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Filter> Filters {
            get {
                return this._Filters;
            }
            set {
                this._Filters = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Sortings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Sortings")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.SortingCriteria> Sortings {
            // Returns the live SortingCriteria list.
            get {
                return this._Sortings;
            }
            set {
                this._Sortings = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Comparison in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comparison")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Compar> Comparison {
            get {
                return this._Comparison;
            }
            set {
                this._Comparison = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ComparCalculations in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ComparCalculations")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.ComparCalculation> ComparCalculations {
            get {
                return this._ComparCalculations;
            }
            set {
                this._ComparCalculations = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Grouping in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Grouping")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.Grouping> Grouping {
            get {
                return this._Grouping;
            }
            // Like the other collection setters, swaps in the caller's collection object as the
            // new Grouping list.
            set {
                this._Grouping = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property GrpRecordCond in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GrpRecordCond")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.GroupRecordCond> GrpRecordCond {
            get {
                return this._GrpRecordCond;
            }
            // Replaces the GrpRecordCond list with the given collection, null included.
            set {
                this._GrpRecordCond = value;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for CashRcnPrmSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnPrmSingle")]
    public class CashRcnPrmSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnPrm> {
        /// <summary>
        /// Cache for the Rules query; null until the Rules getter first runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<CashRcnRule> _Rules;

        /// <summary>
        /// Initialize a new CashRcnPrmSingle object.
        /// </summary>
        public CashRcnPrmSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new CashRcnPrmSingle object.
        /// </summary>
        public CashRcnPrmSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new CashRcnPrmSingle object.
        /// </summary>
        public CashRcnPrmSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnPrm> query) : 
                base(query) {
        }
        
        /// <summary>
        /// Navigation from one CashRcnPrm to its CashRcnRule entities, the reverse of
        /// CashRcnRuleSingle.Params.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Rules")]
        public global::Microsoft.OData.Client.DataServiceQuery<CashRcnRule> Rules {
            get {
                // Refuses to compose onto a non-composable path, matching the guard on every
                // getter of CashRcnRuleSingle.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rules == null)) {
                    // With a wrapper path CashRcnPrms(3) the query addresses CashRcnPrms(3)/Rules;
                    // it runs only when enumerated.
                    this._Rules = this.Context.CreateQuery<CashRcnRule>(this.GetPath("Rules"));
                }
                // Returns the cached query on every later read.
                return this._Rules;
            }
        }
    }
}
