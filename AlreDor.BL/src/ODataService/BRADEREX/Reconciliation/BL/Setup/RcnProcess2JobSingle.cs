/*
 * Addresses one RcnProcess2Job on a DataServiceContext by a request path, so callers can compose
 * navigation queries from it. The constructors hand the context and path, or an existing
 * single-entity query, to the base class unchanged. ProcessPms and Job each add one segment to
 * this path and wrap the result in a single-entity query of the target type. Each result is
 * created on first read, cached in a private field and returned again on later reads. A read of
 * either property throws NotSupportedException if this query is not composable.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591


  /// <summary>
  /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job in the schema.
  /// </summary>
  [global::Microsoft.OData.Client.OriginalNameAttribute("RcnProcess2JobSingle")]
  public class RcnProcess2JobSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcess2Job>
  {
    /// <summary>
    /// Initialize a new RcnProcess2JobSingle object.
    /// </summary>
    public RcnProcess2JobSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new RcnProcess2JobSingle object.
    /// </summary>
    public RcnProcess2JobSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new RcnProcess2JobSingle object.
    /// </summary>
    public RcnProcess2JobSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcess2Job> query)
        : base(query) { }

    /// <summary>
    /// There are no comments for ProcessPms in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("ProcessPms")]
    public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle ProcessPms
    {
        get
        {
                    // This check runs before the cache lookup, so a non-composable query never
                    // hands out a navigation query.
                    if (!this.IsComposable)
                    {
                        throw new global::System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._ProcessPms == null))
                    {
                        // A path P becomes P/ProcessPms. The new RcnProcessParamsSingle uses this
                        // query's context and its default composability.
                        this._ProcessPms = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle(this.Context, this.GetPath("ProcessPms"));
                    }
                    return this._ProcessPms;
        }
    }
    /// <summary>
    /// Null until ProcessPms is first read successfully, then reused.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle _ProcessPms;

    /// <summary>
    /// There are no comments for Job in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Job")]
    public AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks.HeavyJobSingle Job
    {
        get
        {
                    if (!this.IsComposable)
                    {
                        throw new global::System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._Job == null))
                    {
                        // Job points at a HeavyJob in another namespace, but it is still addressed
                        // relative to this path, as P/Job.
                        this._Job = new AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks.HeavyJobSingle(this.Context, this.GetPath("Job"));
                    }
                    return this._Job;
        }
    }
    /// <summary>
    /// Null until Job is first read successfully, then reused.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks.HeavyJobSingle _Job;

  }

#pragma warning restore 1591
}
