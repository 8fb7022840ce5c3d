namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
  #pragma warning disable 1591

  /// <summary>
  /// ByKey helpers come in pairs: one takes a key dictionary for any key shape, the other takes a
  /// typed single Id. Each one only builds a path and sends no request until the result is run.
  /// </summary>
  public static class ExtensionMethods
  {
    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // The dictionary names and values are serialized as given, so a key name that does not
        // match the entity's key is not caught here.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2Rec> source, int id)
    {
        // Id is an int for Company2Rec, unlike the long used by most types here. Passing a long
        // needs an explicit cast, or it resolves to no overload.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        // GetKeyString turns the dictionary into the key segment and GetKeyPath adds it to the
        // entity set path, giving one entity by Id.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Company2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimit as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimit> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // The result stays in the same context as the source, so it is tracked by the same
        // DataServiceContext.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimit as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimit> source, short id)
    {
        // Id is a short for DiscrepancyLimit, so only values from -32768 to 32767 fit and larger
        // ids need another overload.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        // The boxed short is serialized by the context, so the key's type must match the service's
        // key type.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.DiscrepancyLimitSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form, for callers that build the key themselves.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2Rec> source, long id)
    {
        // A long key, matching GlAccount2Rec.Id.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        // Gives the same path as the dictionary overload would with the single entry "Id".
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.GlAccount2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // Returns a single rule wrapper; reading its properties adds more path segments and does
        // not fetch anything.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRule> source, long id)
    {
        // A long key, the same type RcnRuleElement.Owner points to.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrm as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrm> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnPrm.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrm as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrm> source, long id)
    {
        // A long key for RcnPrm.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnPrmSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnProcess.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess> source, long id)
    {
        // A long key for RcnProcess.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Rule as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Rule> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnProcess2Rule.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Rule as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Rule> source, long id)
    {
        // A long key for RcnProcess2Rule.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2RuleSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Params as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Params> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnProcess2Params.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Params as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Params> source, long id)
    {
        // A long key for RcnProcess2Params.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2ParamsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnProcessParams, the same type RcnProcess2JobSingle.ProcessPms wraps.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParams> source, long id)
    {
        // A long key for RcnProcessParams.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcessParamsSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStat as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStat> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnEngineStat.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStat as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStat> source, long id)
    {
        // A long key for RcnEngineStat.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnEngineStatSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnProcess2Job; the result exposes ProcessPms and Job as composable
        // navigations.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2Job> source, long id)
    {
        // A long key matching RcnProcess2Job.Id.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnProcess2JobSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for Account2Rec; the result exposes GlAccounts and Master.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> source, long id)
    {
        // A long key matching Account2Rec.Id.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="keys">dictionary with the names and values of keys</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement> source, global::System.Collections.Generic.Dictionary<string, object> keys)
    {
        // General form for RcnRuleElement; the result exposes Owner.
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }

    /// <summary>
    /// Get an entity of type AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement as AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle specified by key from an entity set
    /// </summary>
    /// <param name="source">source entity set</param>
    /// <param name="id">The value of Id</param>
    public static AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElement> source, long id)
    {
        // A long key matching RcnRuleElement.Id.
        global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object> { { "Id", id } };
        return new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.RcnRuleElementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
    }
  }

  #pragma warning restore 1591
}
