namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    /// <summary />
    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BalanceWatermarkBnkRSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkRSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkR> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The key dictionary is turned into a key segment and appended to this entity set's
            // path. Only the address is built here. No request goes to the service until the
            // returned single is executed or enumerated. Each dictionary entry name must match a
            // key property name the service declares, or the service rejects the address at run
            // time.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkRSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BalanceWatermarkBnkRSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkRSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkR> source, long id)
        {
            // The single-key overload wraps the long in a one-entry dictionary named "Id" so it
            // can reuse the same key formatting as the dictionary overload. If the service renames
            // its key property, this literal must change with it.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The long is written as an OData literal, so an id of 42 yields a path ending in
            // "(42)". The returned single shares source.Context, so anything it loads is tracked
            // by that same context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkBnkRSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpactSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Same pattern as the other dictionary overloads. Passing keys for a different entity
            // type still produces a path, and the mismatch only surfaces as a service error when
            // the query runs.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpactSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact> source, long id)
        {
            // The name "Id" must stay in step with the key name the service uses for this set.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The query is only built here. An id that does not exist fails when the single is
            // executed, not at this call.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpactISingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The path targets the derived set directly by key. Use the cast extension instead
            // when starting from a base-type single.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpactISingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI> source, long id)
        {
            // The single-key form again assumes the derived type is keyed by "Id", like its base.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The result shares source.Context with the query it came from.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Casts the current entry to the specified type.
        /// </summary>
        /// <param name="source">Parent query instance.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle CastToBnkBalanceImpactI(this global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact> source)
        {
            // CastTo adds a type segment to the base single's path, so the cast is expressed in
            // the address rather than checked on the client. Whether the entity really is of the
            // derived type is decided by the service when the query runs.
            global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI> query = source.CastTo<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactI>();
            // GetPath(null) returns the cast path without appending a further segment. Wrapping it
            // in a new typed single keeps the original context, so entities loaded through either
            // query are tracked together.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpactISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpact2Single instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds only the keyed address. Key names in the dictionary must match the service's
            // key properties for this set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpact2Single instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2> source, long id)
        {
            // A one-entry dictionary keyed "Id" reuses the shared key formatting.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // For id 7 the path ends in "(7)". Nothing is fetched until execution.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpact2ISingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Derived-set lookup by key values. Prefer the cast extension when a base-type single
            // is already in hand.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkBalanceImpact2ISingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I> source, long id)
        {
            // Assumes the same "Id" key name as the base type.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The returned single reuses source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Casts the current entry to the specified type.
        /// </summary>
        /// <param name="source">Parent query instance.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle CastToBnkBalanceImpact2I(this global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2> source)
        {
            // The type segment is added to the URI, and the service enforces the cast when the
            // request is sent.
            global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I> query = source.CastTo<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2I>();
            // GetPath(null) yields the cast address unchanged. The context is carried over from
            // the source single.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkBalanceImpact2ISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BalanceWatermarkGlSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGl> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for this set. A wrong key name is only reported by the service.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BalanceWatermarkGlSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGl> source, long id)
        {
            // Wraps the long id under the key name "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy. The single must be executed to load the entity, and it is tracked by
            // source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BalanceWatermarkGlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlBalanceImpactSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Same dictionary-key path building as the other sets.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlBalanceImpactSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact> source, long id)
        {
            // The "Id" literal must match the service's key property name.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The path ends in the formatted id, for example "(15)" for 15.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlBalanceImpactISingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Direct keyed lookup on the derived set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlBalanceImpactISingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI> source, long id)
        {
            // The derived type is keyed by "Id" as well.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // The result shares the source context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Casts the current entry to the specified type.
        /// </summary>
        /// <param name="source">Parent query instance.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle CastToGlBalanceImpactI(this global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact> source)
        {
            // Adds a derived-type segment to the path. The server validates it when the query
            // executes.
            global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI> query = source.CastTo<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactI>();
            // GetPath(null) keeps the cast path as is, and the new single is bound to the same
            // context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpactISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlBalanceImpact2Single instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds only the address. Dictionary entry names must match the declared key names.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlBalanceImpact2Single instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2Single ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2> source, long id)
        {
            // Single long key placed under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // No request is made here. A missing id fails on execution.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2Single(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlBalanceImpact2ISingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed lookup on the derived set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlBalanceImpact2ISingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I> source, long id)
        {
            // Same "Id" key name assumption as the base type.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Casts the current entry to the specified type.
        /// </summary>
        /// <param name="source">Parent query instance.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle CastToGlBalanceImpact2I(this global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2> source)
        {
            // The cast is part of the URI rather than a client-side type check.
            global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I> query = source.CastTo<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2I>();
            // GetPath(null) returns the cast address, which is wrapped in a typed single on the
            // same context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlBalanceImpact2ISingle(source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkFileEntryLink2RecSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for this link set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkFileEntryLink2RecSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2Rec> source, long id)
        {
            // The id is formatted as an OData long literal under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy single that shares the context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkFileStatementLink2RecSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address. Dictionary names must match the service's key names.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkFileStatementLink2RecSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2Rec> source, long id)
        {
            // Single-key form using "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Not executed here. It loads into source.Context when run.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlFileEntryLink2RecSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed path only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlFileEntryLink2RecSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2Rec> source, long id)
        {
            // Wraps the id under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares the source context and fetches nothing yet.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlFileStatementLink2RecSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2Rec> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed path for this link set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlFileStatementLink2RecSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2Rec> source, long id)
        {
            // Single id placed under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy. A missing id is reported only on execution.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current RcnStatsByDateFilterSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilter> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for this statistics set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current RcnStatsByDateFilterSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilter> source, long id)
        {
            // Assumes this set is also keyed by "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares source.Context. Nothing is fetched here.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnStatsByDateFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current RcnResultStatsFilterSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilter> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed address only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current RcnResultStatsFilterSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilter> source, long id)
        {
            // The id goes under the key name "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy single on the same context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnResultStatsFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkStatementSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatement> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for statements.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkStatementSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatement> source, long id)
        {
            // Single-key form using "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // For id 3 the path ends in "(3)". The entity loads only when the single runs.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkStatementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlStatementSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatement> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed path only. The key names must match the service's.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlStatementSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatementSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatement> source, long id)
        {
            // Id wrapped under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares the context and fetches nothing yet.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlStatementSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current RcnBnkGlResultSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResultSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for results.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResultSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current RcnBnkGlResultSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResultSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult> source, long id)
        {
            // Single long key under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy single that shares source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGlResultSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current RcnBnkGl2BnkSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2BnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed path only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2BnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current RcnBnkGl2BnkSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2BnkSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Bnk> source, long id)
        {
            // Uses the "Id" key name.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Nothing is fetched until execution.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2BnkSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current RcnBnkGl2GlSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2GlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed address for this set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2GlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current RcnBnkGl2GlSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2GlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2Gl> source, long id)
        {
            // Id placed under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.RcnBnkGl2GlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current AccountBalanceSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalance> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed path for balances.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current AccountBalanceSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalance> source, long id)
        {
            // Single-key form using "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy. A missing id fails when the single executes.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current AccountBalanceGlSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGl> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed address only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current AccountBalanceGlSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGlSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGl> source, long id)
        {
            // Id wrapped under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares the source context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.AccountBalanceGlSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkFileEntryLink2RecImportErrorSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed path for import errors.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkFileEntryLink2RecImportErrorSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportError> source, long id)
        {
            // The key name "Id" must match the service's key property.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy single on source.Context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current BnkFileStatementLink2RecImportErrorSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed address only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current BnkFileStatementLink2RecImportErrorSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportError> source, long id)
        {
            // Single long key under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Nothing is fetched here.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.BnkFileStatementLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlFileEntryLink2RecImportErrorSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Keyed path for this error set.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlFileEntryLink2RecImportErrorSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportError> source, long id)
        {
            // Id placed under "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Shares the source context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileEntryLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified key values.
        /// </summary>
        /// <param name="source">Current GlFileStatementLink2RecImportErrorSingle instance.</param>
        /// <param name="keys">Dictionary of @(KeyClass.Key.Name) keys and values.</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportError> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Builds the keyed address only.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }

        /// <summary>
        /// Returns an instance of object using the specified primary key.
        /// </summary>
        /// <param name="source">Current GlFileStatementLink2RecImportErrorSingle instance.</param>
        /// <param name="id">The key for this instance</param>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportErrorSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportError> source, long id)
        {
            // Single-key form using "Id".
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>
            {
                { "Id", id }
            };
            // Lazy. It loads into source.Context when executed.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.GlFileStatementLink2RecImportErrorSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
    }
}
