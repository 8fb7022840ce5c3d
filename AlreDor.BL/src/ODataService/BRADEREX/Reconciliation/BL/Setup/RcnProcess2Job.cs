namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591

  /// <summary>
  /// There are no comments for RcnProcess2Job in the schema.
  /// </summary>
  /// <KeyProperties>
  /// Id
  /// </KeyProperties>
  [global::Microsoft.OData.Client.KeyAttribute("Id")]
  [global::Microsoft.OData.Client.OriginalNameAttribute("RcnProcess2Job")]
  public class RcnProcess2Job : global::Microsoft.OData.Client.BaseEntityType
  {
    #region Factory Method
    /// <summary>
    /// Create a new RcnProcess2Job object.
    /// </summary>
    /// <param name="ver">Initial value of Ver.</param>
    /// <param name="ID">Initial value of Id.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job CreateRcnProcess2Job(int ver, long ID)
    {
        // Only Ver and Id are set here; both navigation properties stay null until they are
        // assigned or loaded.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job
        {
            Ver = ver,
            Id = ID,
        };
    }
    #endregion
    #region Primitive Properties
    /// <summary>
    /// There are no comments for Ver in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
    public int Ver
    {
        get
        {
            // Ver is a plain int with no change tracking in the setter, so a new value reaches the
            // service only when the entity is updated through the context.
            return this._Ver;
        }
        set
        {
            this._Ver = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private int _Ver;

    /// <summary>
    /// There are no comments for Id in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
    public long Id
    {
        get
        {
            // Id is the entity key declared in the Key attribute; changing it on a tracked object
            // does not move the record it refers to.
            return this._Id;
        }
        set
        {
            this._Id = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private long _Id;

    #endregion
        #region Navigation Properties
    /// <summary>
    /// There are no comments for ProcessPms in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("ProcessPms")]
    public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams ProcessPms
    {
        get
        {
            // Null unless the process parameters were expanded or assigned; reading it does not
            // trigger a request.
            return this._ProcessPms;
        }
        set
        {
            this._ProcessPms = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams _ProcessPms;

    /// <summary>
    /// There are no comments for Job in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Job")]
    public AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks.HeavyJob Job
    {
        get
        {
            // Null unless the job was expanded or assigned; reading it does not trigger a request.
            return this._Job;
        }
        set
        {
            this._Job = value;
        }
    }
    /// <summary>
    /// Holds the job object from the batch tasks namespace; ProcessPms and Job are independent of
    /// each other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks.HeavyJob _Job;
    #endregion
  }

#pragma warning restore 1591
}
