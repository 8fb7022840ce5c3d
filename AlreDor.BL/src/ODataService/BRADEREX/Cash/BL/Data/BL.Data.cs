/*
 * Narrows OData client entity-set queries to one entity by key, and narrows single-entity queries
 * to another entity type, without sending any request. Each key lookup first turns its key values
 * into a key string with Serializer.GetKeyString. It then has the source query append that string
 * to its own path through GetKeyPath, and wraps the result in the matching typed single-entity
 * class on the same DataServiceContext. Each entity type has two lookup overloads: one takes a
 * caller-built dictionary of key names and values, and the other takes a long and files it under
 * the name Id before following the same steps. The cast helpers call CastTo on a single-entity
 * query and wrap the resulting path in the target type's class. No network work happens here; it
 * happens later, when the returned object is executed through the shared context.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// There are no comments for ExtensionMethods in the schema.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.AccountBalanceBnk.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The caller's dictionary is passed through unchanged, so its entry names must match
            // the key property names the service expects. The long overload below shows that this
            // type's key is sent as Id. A null source fails on source.Context with a
            // NullReferenceException before any path is built.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.AccountBalanceBnk.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk> source, long id)
        {
            // A new dictionary is made on each call, so separate lookups never share key state,
            // and this one receives exactly one entry.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The key name is fixed as Id. For id 42 the dictionary holds the single pair Id
			// mapped to 42, and because Add runs once per fresh dictionary, a duplicate-key
			// exception cannot occur here.
			keyValues.Add("Id", id);
            // The steps match the dictionary overload: key string, then a key path on the set's
            // own path, then a new wrapper on the same context. Given the same Id, both overloads
            // therefore address the same entity.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.AccountBalanceCf.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCfSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // GetKeyString receives the source's context alongside the keys, and the same context
            // goes to the new wrapper. The path and its later execution therefore belong to one
            // context.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCfSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.AccountBalanceCf.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCfSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf> source, long id)
        {
            // Only the long value changes between calls; every lookup on this set uses the same
            // key name.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The long is boxed into the object-valued dictionary, which lets this overload reuse
			// the dictionary-based key serialization instead of formatting the key itself.
			keyValues.Add("Id", id);
            // The returned AccountBalanceCfSingle points at the set the source query addressed,
            // narrowed by the key. Nothing is fetched until the caller executes it.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCfSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BalanceWatermarkBnkC.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkCSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // A dictionary with several entries produces a key string built from all of them. This
            // method neither limits nor validates which names are used; the service decides
            // whether they form a valid key.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkCSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BalanceWatermarkBnkC.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkCSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC> source, long id)
        {
            // Building the dictionary here means callers of this overload never need to know that
            // the key is named Id.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// No range check is made, so an id of 0 or a negative id goes into the key unchanged,
			// and only the service can report that no such entity exists.
			keyValues.Add("Id", id);
            // The result is typed as BalanceWatermarkBnkCSingle rather than a bare
            // DataServiceQuerySingle, so the caller gets that class's members for further
            // composition.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkCSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For this set the caller supplies the key names. CastToCashBnkBalanceImpactI below
            // takes a single-entity query over CashBnkBalanceImpact and retargets it at the
            // CashBnkBalanceImpactI type.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> source, long id)
        {
            // This dictionary exists only to give the numeric id the name Id before serialization;
            // nothing else is stored in it.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// One entry means one key segment. An id such as 7 yields a path addressing the
			// CashBnkBalanceImpact with key 7 and nothing more.
			keyValues.Add("Id", id);
            // Passing source.Context keeps the lookup bound to the context that built the source
            // query, so any tracking or execution it later performs goes through that same
            // context.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpactI.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // This is a direct lookup on a set of CashBnkBalanceImpactI, in contrast with the cast
            // helper below, which reaches that type by starting from a single CashBnkBalanceImpact
            // query.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpactI.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI> source, long id)
        {
            // The local dictionary is discarded after the call; only the serialized key string
            // ends up in the returned path.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The key name here matches the other lookups in this class, so the
			// CashBnkBalanceImpactI set is also keyed by a property called Id.
			keyValues.Add("Id", id);
            // The key path is appended to whatever path the source query carries, so the source
            // should address the CashBnkBalanceImpactI set for the lookup to target that set.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpactSingle.CastToAlreDor.Cash.BL.Data.CashBnkBalanceImpactI in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle CastToCashBnkBalanceImpactI(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> source)
        {
            // CastTo produces a query typed for CashBnkBalanceImpactI, and the next line reads its
            // path. The cast applies to the single entity the source already addresses, not to a
            // whole set.
            global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI> query = source.CastTo<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI>();
            // GetPath(null) returns the cast query's path with no navigation segment appended. The
            // path is rewrapped on the source's context so the caller gets
            // CashBnkBalanceImpactISingle rather than a plain generic single query.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact2.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // This overload follows the same pattern for CashBnkBalanceImpact2. The dictionary
            // keys become the key string verbatim, so misspelled names reach the service unchanged
            // and are rejected there, not here.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact2.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2> source, long id)
        {
            // A single-entry dictionary lets one serializer call cover both the numeric and the
            // dictionary-based lookup on this set.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 1000 the only entry is Id mapped to 1000, and no conversion happens before
			// serialization.
			keyValues.Add("Id", id);
            // The lookup builds the CashBnkBalanceImpact2Single from the set query's key path.
            // That single can then feed CastToCashBnkBalanceImpact2I below, which extends
            // single-entity queries of this type.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact2I.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // This is the dictionary lookup on the CashBnkBalanceImpact2I set itself; the key
            // names supplied must suit that set, since no mapping is applied here.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact2I.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I> source, long id)
        {
            // As in the other numeric overloads, this builds the key dictionary locally so the
            // caller passes only a number.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The name Id is hardcoded, so the dictionary overload is the only route for
			// addressing this set by differently named key properties.
			keyValues.Add("Id", id);
            // No request is made. The returned CashBnkBalanceImpact2ISingle holds only the context
            // and the composed path until it is executed.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashBnkBalanceImpact2Single.CastToAlreDor.Cash.BL.Data.CashBnkBalanceImpact2I in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle CastToCashBnkBalanceImpact2I(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2> source)
        {
            // The cast retargets the source's single entity at CashBnkBalanceImpact2I, so members
            // reached afterwards belong to that type.
            global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I> query = source.CastTo<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I>();
            // The path is taken with no extra segment, so the new wrapper addresses exactly the
            // cast entity, not one of its navigation properties.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2ISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BalanceWatermarkCF.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCFSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCF> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The key string for BalanceWatermarkCF comes from the caller's dictionary. With an
            // empty or mismatched dictionary, any failure comes from the serializer or the
            // service, since nothing here checks the input first.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCFSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BalanceWatermarkCF.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCFSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCF> source, long id)
        {
            // Each call builds its own dictionary, so concurrent lookups on this set do not
            // interfere through shared key state.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The key property name Id is used unchanged; the numeric overloads for every other
			// type in this class use the same name.
			keyValues.Add("Id", id);
            // The result wraps the key path of the source set on the source's context, so
            // disposing of or replacing that context affects the returned query too.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCFSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For CashFlowBalanceImpact the caller controls the key names. A
            // CastToCashFlowBalanceImpactI helper further down can then retarget a single query of
            // this type.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact> source, long id)
        {
            // Building the dictionary locally keeps the Id key name out of calling code.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 3 the serialized key addresses the CashFlowBalanceImpact whose Id is 3; no
			// bounds or sign checks apply.
			keyValues.Add("Id", id);
            // This follows the same serializer, key path and wrapper steps as the dictionary
            // overload, so either call form yields an equal path for equal key values.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpactI.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // This is a direct dictionary lookup on the CashFlowBalanceImpactI set, as opposed to
            // casting a single CashFlowBalanceImpact to that type below.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpactI.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI> source, long id)
        {
            // The dictionary holds exactly one entry when serialized, so the key string has one
            // part.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The key name stays Id, so a set of this type keyed any other way must use the
			// dictionary overload above.
			keyValues.Add("Id", id);
            // The CashFlowBalanceImpactISingle produced here shares the source's context and holds
            // only a path until executed.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpactSingle.CastToAlreDor.Cash.BL.Data.CashFlowBalanceImpactI in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle CastToCashFlowBalanceImpactI(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact> source)
        {
            // CastTo applies the CashFlowBalanceImpactI type to the single CashFlowBalanceImpact
            // the source addresses, leaving the key part of the path as it was.
            global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI> query = source.CastTo<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI>();
            // Taking the path with a null next segment keeps the cast as the last segment, and the
            // wrapper gives the caller CashFlowBalanceImpactISingle members.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact2.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For CashFlowBalanceImpact2 the dictionary is passed through verbatim; the names and
            // values supplied decide the key segment's contents.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact2.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2> source, long id)
        {
            // Only one entry is ever added here, so a duplicate-key failure in Add cannot occur.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 12 the dictionary is Id mapped to 12, and the resulting path addresses that
			// one CashFlowBalanceImpact2.
			keyValues.Add("Id", id);
            // The wrapper receives the source's context, which the serializer also used, so key
            // formatting and execution stay consistent.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact2I.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The CashFlowBalanceImpact2I set is addressed directly here, without the cast helper
            // that starts from a CashFlowBalanceImpact2 single.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact2I.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I> source, long id)
        {
            // A local dictionary adapts the numeric id to the dictionary-based serializer call.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// The key name Id matches every other numeric lookup in this class.
			keyValues.Add("Id", id);
            // Nothing is fetched here. The returned CashFlowBalanceImpact2ISingle runs against the
            // service only when the caller executes it.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowBalanceImpact2Single.CastToAlreDor.Cash.BL.Data.CashFlowBalanceImpact2I in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle CastToCashFlowBalanceImpact2I(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2> source)
        {
            // The cast targets CashFlowBalanceImpact2I and starts from a single-entity query, so
            // the type segment follows the key already in the source's path.
            global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I> query = source.CastTo<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I>();
            // A null segment name means the wrapper addresses the cast entity itself, rebuilt on
            // the same context as the source.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2ISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileEntryLink2Cash.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2Cash> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // BnkFileEntryLink2Cash is addressed by whatever key names the caller supplies; no
            // default is filled in.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileEntryLink2Cash.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2Cash> source, long id)
        {
            // The dictionary is built per call and exists only to name the numeric key.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 99 the single entry is Id mapped to 99, so the lookup targets the
			// BnkFileEntryLink2Cash with that Id.
			keyValues.Add("Id", id);
            // The wrapper shares the source's context and holds only a path until executed.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileStatementLink2Cash.ByKeyId in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For BnkFileStatementLink2Cash the caller's dictionary becomes the key string
            // unchanged. The names it holds are what reach the service.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileStatementLink2Cash.ByKeyId in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash> source, long id)
        {
            // The numeric overload for this set builds the same one-entry dictionary as the
            // others.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// Despite the summary naming ByKeyId, the key name actually sent for this set is Id,
			// as for every other type here.
			keyValues.Add("Id", id);
            // This follows the same serializer, key path and wrapper steps on the source's
            // context, returning BnkFileStatementLink2CashSingle.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BankTransaction.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransactionSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransaction> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // BankTransaction lookups by dictionary pass the caller's names and values straight to
            // the key serializer.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransactionSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BankTransaction.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransactionSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransaction> source, long id)
        {
            // A fresh dictionary keeps each BankTransaction lookup independent of earlier calls.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 5 the key addresses the BankTransaction whose Id is 5.
			keyValues.Add("Id", id);
            // The returned BankTransactionSingle is bound to the source's context and executes
            // only on demand.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransactionSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlow.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For CashFlow the dictionary keys are used as given. A single CashFlow built here can
            // feed CastToRcnByCreationCashFlowExtended below.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlow.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow> source, long id)
        {
            // The numeric form creates the one-entry dictionary so callers pass only the
            // CashFlow's number.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 20 the only entry is Id mapped to 20, giving a one-part key segment.
			keyValues.Add("Id", id);
            // Both CashFlow overloads produce a CashFlowSingle through the same serializer and key
            // path steps, so they are interchangeable for Id-keyed lookups.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnByCreationCashFlowExtended.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtended> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // This is a direct lookup on the RcnByCreationCashFlowExtended set, in contrast with
            // casting a single CashFlow to that type further below.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnByCreationCashFlowExtended.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtended> source, long id)
        {
            // The dictionary gives the numeric id its key name before serialization.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// Id is the key name here too, the same name the CashFlow lookups use.
			keyValues.Add("Id", id);
            // The result wraps the key path on the source's context as
            // RcnByCreationCashFlowExtendedSingle.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle.CastToAlreDor.Cash.BL.Data.RcnByCreationCashFlowExtended in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle CastToRcnByCreationCashFlowExtended(this global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow> source)
        {
            // Unlike the other cast helpers, this one starts from a single CashFlow and targets
            // RcnByCreationCashFlowExtended, so the type segment follows a CashFlow key path.
            global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtended> query = source.CastTo<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtended>();
            // The path is taken with no added segment, and the wrapper lets the caller treat the
            // cast CashFlow as RcnByCreationCashFlowExtendedSingle on the original context.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnByCreationCashFlowExtendedSingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowWithSepa.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepaSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepa> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For CashFlowWithSepa there is no cast helper; the set is reached only through these
            // two lookups, with dictionary keys passed through unchanged.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepaSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowWithSepa.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepaSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepa> source, long id)
        {
            // A per-call dictionary adapts the numeric id to the serializer.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 8 the key addresses the CashFlowWithSepa whose Id is 8.
			keyValues.Add("Id", id);
            // The CashFlowWithSepaSingle returned holds the context and path, and nothing is
            // fetched until execution.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowWithSepaSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlowResult.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResultSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResult> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // RcnBnkFlowResult keys come from the caller's dictionary with no checks on names or
            // values.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResultSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlowResult.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResultSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResult> source, long id)
        {
            // Only one entry is added, so the key string has a single part.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 15 the entry is Id mapped to 15.
			keyValues.Add("Id", id);
            // The wrapper is built on the source's context with the key path appended to the set's
            // path.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlowResultSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlow2Bnk.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2BnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // RcnBnkFlow2Bnk lookups by dictionary let the caller name the key properties
            // directly.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2BnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlow2Bnk.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2BnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk> source, long id)
        {
            // The local dictionary is used once, for this call's key string.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// Id is the fixed key name, so other key names require the dictionary overload.
			keyValues.Add("Id", id);
            // The RcnBnkFlow2BnkSingle produced here is composed only; execution happens later
            // through the shared context.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2BnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlow2Flow.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2FlowSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Flow> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For RcnBnkFlow2Flow the caller's dictionary is serialized unchanged into the key
            // segment.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2FlowSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.RcnBnkFlow2Flow.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2FlowSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Flow> source, long id)
        {
            // A fresh dictionary keeps this lookup's key state separate from other calls.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 60 the single entry is Id mapped to 60.
			keyValues.Add("Id", id);
            // The steps are the same as the dictionary overload, returning RcnBnkFlow2FlowSingle
            // on the source's context.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2FlowSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowApprovalStep.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStepSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStep> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // CashFlowApprovalStep is addressed by the keys the caller supplies, and the service
            // rejects any that do not match.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStepSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.CashFlowApprovalStep.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStepSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStep> source, long id)
        {
            // The numeric overload wraps the id in a one-entry dictionary for the shared
            // serializer call.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// For id 2 the lookup targets the CashFlowApprovalStep whose Id is 2.
			keyValues.Add("Id", id);
            // The returned single is bound to the source's context and holds only a path.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowApprovalStepSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileEntryLink2CashImportError.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // BnkFileEntryLink2CashImportError keys pass from the caller's dictionary straight to
            // the serializer.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileEntryLink2CashImportError.ById in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportError> source, long id)
        {
            // A per-call dictionary names the numeric key before serialization.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// Id is the key name, as for BnkFileEntryLink2Cash above.
			keyValues.Add("Id", id);
            // The wrapper receives the key path of the source set and the source's context, and
            // nothing is sent yet.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileEntryLink2CashImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileStatementLink2CashImportError.ByKeyId in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // For BnkFileStatementLink2CashImportError the caller's dictionary decides the key
            // segment's contents.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for AlreDor.Cash.BL.Data.BnkFileStatementLink2CashImportError.ByKeyId in the schema.
        /// </summary>
        public static AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> source, long id)
        {
            // The last numeric overload builds the same one-entry dictionary as every other
            // numeric overload in this class.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>();
			// Although the summary says ByKeyId, the key name sent is Id; for id 11 the entry is
			// Id mapped to 11.
			keyValues.Add("Id", id);
            // This follows the same serializer, key path and wrapper steps, returning
            // BnkFileStatementLink2CashImportErrorSingle on the source's context for later
            // execution.
            return new AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
    }
}
