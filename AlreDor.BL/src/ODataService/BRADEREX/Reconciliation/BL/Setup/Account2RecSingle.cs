/*
 * Addresses one Account2Rec on a DataServiceContext by a request path, so callers can navigate
 * further before any request is sent. Its constructors hand the context and path, or an existing
 * single-entity query, straight to the base class. The two navigation properties each add one
 * segment to this path. GlAccounts becomes a collection query over GlAccount2Rec, and Master
 * becomes a single-entity query for an Account. Each is built on first read and kept in a private
 * field, so later reads return the same object. The ByKey extension methods in this namespace
 * create instances from an entity-set query and a key.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591


  /// <summary>
  /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec in the schema.
  /// </summary>
  [global::Microsoft.OData.Client.OriginalNameAttribute("Account2RecSingle")]
  public class Account2RecSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>
  {
    /// <summary>
    /// Initialize a new Account2RecSingle object.
    /// </summary>
    public Account2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new Account2RecSingle object.
    /// </summary>
    public Account2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new Account2RecSingle object.
    /// </summary>
    public Account2RecSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> query)
        : base(query) { }

    /// <summary>
    /// There are no comments for GlAccounts in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("GlAccounts")]
    public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> GlAccounts
    {
        get
        {
                    // Composability is checked before the cache, so a non-composable query throws
                    // on every read and never fills the field.
                    if (!this.IsComposable)
                    {
                        throw new global::System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._GlAccounts == null))
                    {
                        // GetPath appends the segment to this query's path, turning a path P into
                        // P/GlAccounts. CreateQuery binds the new collection query to the same
                        // context, so it shares that context's tracking and settings.
                        this._GlAccounts = this.Context.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec>(this.GetPath("GlAccounts"));
                    }
                    return this._GlAccounts;
        }
    }
    /// <summary>
    /// Null until the first successful read of GlAccounts, then reused for the life of this object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> _GlAccounts;

    /// <summary>
    /// There are no comments for Master in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Master")]
    public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountSingle Master
    {
        get
        {
                    if (!this.IsComposable)
                    {
                        throw new global::System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._Master == null))
                    {
                        // Master is single-valued, so it is wrapped in an AccountSingle rather
                        // than a collection query, built on P/Master with the same context.
                        this._Master = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountSingle(this.Context, this.GetPath("Master"));
                    }
                    return this._Master;
        }
    }
    /// <summary>
    /// Null until Master is first read, then reused for the life of this object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.AccountSingle _Master;

  }

#pragma warning restore 1591
}
