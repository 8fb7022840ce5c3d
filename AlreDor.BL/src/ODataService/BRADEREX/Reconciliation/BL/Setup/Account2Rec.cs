namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591

  /// <summary>
  /// There are no comments for Account2Rec in the schema.
  /// </summary>
  /// <KeyProperties>
  /// Id
  /// </KeyProperties>
  [global::Microsoft.OData.Client.KeyAttribute("Id")]
  [global::Microsoft.OData.Client.OriginalNameAttribute("Account2Rec")]
  public class Account2Rec : global::Microsoft.OData.Client.BaseEntityType
  {
    #region Factory Method
    /// <summary>
    /// Create a new Account2Rec object.
    /// </summary>
    /// <param name="lockState">Initial value of LockState.</param>
    /// <param name="ver">Initial value of Ver.</param>
    /// <param name="ID">Initial value of Id.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec CreateAccount2Rec(AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.LockStateEnum lockState, int ver, long ID)
    {
        // Notes, GlAccounts and Master are not set here. GlAccounts still starts as an empty
        // collection because of its field initializer.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec
        {
            LockState = lockState,
            Ver = ver,
            Id = ID,
        };
    }
    #endregion
    #region Primitive Properties
    /// <summary>
    /// There are no comments for Notes in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
    public string Notes
    {
        get
        {
            // Notes is the only reference-typed primitive here and may be null.
            return this._Notes;
        }
        set
        {
            this._Notes = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private string _Notes;

    /// <summary>
    /// There are no comments for LockState in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("LockState")]
    public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.LockStateEnum LockState
    {
        get
        {
            // LockState is an enum from the general setup namespace; the default value of the enum
            // applies when it is not set.
            return this._LockState;
        }
        set
        {
            this._LockState = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.LockStateEnum _LockState;

    /// <summary>
    /// There are no comments for Ver in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
    public int Ver
    {
        get
        {
            // Ver is stored as given; nothing in this class increments or checks it.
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
            // Id is the single key property, and the ByKey helpers for this type take a long that
            // matches it.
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
    /// There are no comments for GlAccounts in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("GlAccounts")]
    public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> GlAccounts
    {
        get
        {
            // Never null on a new object, but the setter accepts null, so callers that assign it
            // must not assume a collection.
            return this._GlAccounts;
        }
        set
        {
            this._GlAccounts = value;
        }
    }
    /// <summary>
    /// Starts as an empty collection so items can be added without a null check; loading from the
    /// service may fill or replace it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> _GlAccounts = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec>();

    /// <summary>
    /// There are no comments for Master in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Master")]
    public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account Master
    {
        get
        {
            // Null unless the account was expanded or assigned.
            return this._Master;
        }
        set
        {
            this._Master = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Account _Master;
    #endregion
  }

#pragma warning restore 1591
}
