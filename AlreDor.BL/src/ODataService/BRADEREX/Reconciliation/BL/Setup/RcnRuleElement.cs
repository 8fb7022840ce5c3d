namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591

  /// <summary>
  /// There are no comments for RcnRuleElement in the schema.
  /// </summary>
  /// <KeyProperties>
  /// Id
  /// </KeyProperties>
  [global::Microsoft.OData.Client.KeyAttribute("Id")]
  [global::Microsoft.OData.Client.OriginalNameAttribute("RcnRuleElement")]
  public class RcnRuleElement : global::Microsoft.OData.Client.BaseEntityType
  {
    #region Factory Method
    /// <summary>
    /// Create a new RcnRuleElement object.
    /// </summary>
    /// <param name="elementTp">Initial value of ElementTp.</param>
    /// <param name="isEnt1">Initial value of IsEnt1.</param>
    /// <param name="num">Initial value of Num.</param>
    /// <param name="isAdvanced">Initial value of IsAdvanced.</param>
    /// <param name="isOptional">Initial value of IsOptional.</param>
    /// <param name="prio">Initial value of Prio.</param>
    /// <param name="orderBy">Initial value of OrderBy.</param>
    /// <param name="ID">Initial value of Id.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement CreateRcnRuleElement(AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType elementTp, bool isEnt1, byte num, bool isAdvanced, bool isOptional, byte prio, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy orderBy, long ID)
    {
        // Every value-typed property is set here, leaving only Script, Name and Owner unset
        // (null).
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement
        {
            ElementTp = elementTp,
            IsEnt1 = isEnt1,
            Num = num,
            IsAdvanced = isAdvanced,
            IsOptional = isOptional,
            Prio = prio,
            OrderBy = orderBy,
            Id = ID,
        };
    }
    #endregion
    #region Primitive Properties
    /// <summary>
    /// There are no comments for Script in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Script")]
    public string Script
    {
        get
        {
            // Script is stored as an opaque string; this class does not parse or check it.
            return this._Script;
        }
        set
        {
            this._Script = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private string _Script;

    /// <summary>
    /// There are no comments for ElementTp in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("ElementTp")]
    public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType ElementTp
    {
        get
        {
            // ElementTp comes from the rec engine namespace; which values it allows is defined
            // there.
            return this._ElementTp;
        }
        set
        {
            this._ElementTp = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType _ElementTp;

    /// <summary>
    /// There are no comments for IsEnt1 in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("IsEnt1")]
    public bool IsEnt1
    {
        get
        {
            // A flag stored as given; this class gives it no meaning.
            return this._IsEnt1;
        }
        set
        {
            this._IsEnt1 = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private bool _IsEnt1;

    /// <summary>
    /// There are no comments for Name in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Name")]
    public string Name
    {
        get
        {
            // Name may be null because the factory does not set it.
            return this._Name;
        }
        set
        {
            this._Name = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private string _Name;

    /// <summary>
    /// There are no comments for Num in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Num")]
    public byte Num
    {
        get
        {
            // Num is a byte, so it can only hold 0 to 255; a larger value will not convert to this
            // property.
            return this._Num;
        }
        set
        {
            this._Num = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private byte _Num;

    /// <summary>
    /// There are no comments for IsAdvanced in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("IsAdvanced")]
    public bool IsAdvanced
    {
        get
        {
            // Stored as given; nothing here ties IsAdvanced to Script or ElementTp.
            return this._IsAdvanced;
        }
        set
        {
            this._IsAdvanced = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private bool _IsAdvanced;

    /// <summary>
    /// There are no comments for IsOptional in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("IsOptional")]
    public bool IsOptional
    {
        get
        {
            // Stored as given; nothing here checks it against the other flags.
            return this._IsOptional;
        }
        set
        {
            this._IsOptional = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private bool _IsOptional;

    /// <summary>
    /// There are no comments for Prio in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Prio")]
    public byte Prio
    {
        get
        {
            // Prio is a byte and shares Num's 0 to 255 range; this class does not sort by it.
            return this._Prio;
        }
        set
        {
            this._Prio = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private byte _Prio;

    /// <summary>
    /// There are no comments for OrderBy in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("OrderBy")]
    public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy OrderBy
    {
        get
        {
            // OrderBy is an enum from the rec engine namespace and has the same name as its type,
            // so inside this class the bare name refers to the property.
            return this._OrderBy;
        }
        set
        {
            this._OrderBy = value;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy _OrderBy;

    /// <summary>
    /// There are no comments for Id in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
    public long Id
    {
        get
        {
            // Id is the key used by RcnRuleElementSingle and by the long ByKey helper.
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
    /// There are no comments for Owner in the schema.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
    public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule Owner
    {
        get
        {
            // Null unless the owning rule was expanded or assigned.
            return this._Owner;
        }
        set
        {
            this._Owner = value;
        }
    }
    /// <summary>
    /// Holds the owning rule; this class does not keep the rule's element list in sync with it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
    private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule _Owner;
    #endregion
  }

  #pragma warning restore 1591
}
