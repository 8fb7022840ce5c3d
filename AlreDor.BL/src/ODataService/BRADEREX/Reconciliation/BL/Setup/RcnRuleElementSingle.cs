namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591


  /// <summary>
  /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement in the schema.
  /// </summary>
  [global::Microsoft.OData.Client.OriginalNameAttribute("RcnRuleElementSingle")]
  public class RcnRuleElementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement>
  {
    /// <summary>
    /// Initialize a new RcnRuleElementSingle object.
    /// </summary>
    public RcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new RcnRuleElementSingle object.
    /// </summary>
    public RcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new RcnRuleElementSingle object.
    /// </summary>
    public RcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement> query)
        : base(query) { }

    /// <summary>
    /// There are no comments for Owner in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
    public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle Owner
    {
        get
        {
                    // Owner cannot be appended to a non-composable query, so this throws first.
                    if (!this.IsComposable)
                    {
                        throw new global::System.NotSupportedException("The previous function is not composable.");
                    }
                    // The rule wrapper is created once per instance and reused after that.
                    if ((this._Owner == null))
                    {
                        // The path points at the rule that owns this element, so the wrapper
                        // addresses one rule and not a collection.
                        this._Owner = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle(this.Context, this.GetPath("Owner"));
                    }
                    return this._Owner;
        }
    }
    /// <summary>
    /// Cache for Owner; filled lazily by the getter.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle _Owner;

  }

#pragma warning restore 1591
}
