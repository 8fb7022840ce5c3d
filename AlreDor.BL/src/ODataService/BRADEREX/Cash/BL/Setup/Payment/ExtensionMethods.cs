using AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment;
using Microsoft.OData.Client;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment
{
    /// <summary>
    /// There are no comments for Microsoft.OData.Client.ExtensionMethods in the schema.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns a new DataServiceQuerySingle&lt;TransactionEnumerator&gt; representing a single TransactionEnumerator to fetch from the server.
        /// </summary>
        /// <param name="source">Original DataServiceQuery&lt;TransactionEnumerator&gt; that is being queried.</param>
        /// <param name="keys">A dictionary of keys to use to fetch the entity.</param>
        /// <returns>A new DataServiceQuerySingle&lt;TransactionEnumerator&gt; representing a single entity to fetch from the server.</returns>
        /// <remarks>
        /// Use the Dictionary&lt;string, object&gt; constructor to ensure the keys are added in the proper order if there are multiple keys.
        /// </remarks>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static TransactionEnumeratorSingle ByKey(this DataServiceQuery<TransactionEnumerator> source, Dictionary<string, object> keys)
        {
            return new TransactionEnumeratorSingle(source.Context, source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Returns a new DataServiceQuerySingle&lt;TransactionEnumerator&gt; representing a single TransactionEnumerator to fetch from the server.
        /// </summary>
        /// <param name="source">Original DataServiceQuery&lt;TransactionEnumerator&gt; that is being queried.</param>
        /// <param name="id">The value of the Id key.</param>
        /// <returns>A new DataServiceQuerySingle&lt;TransactionEnumerator&gt; representing a single entity to fetch from the server.</returns>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static TransactionEnumeratorSingle ByKey(this DataServiceQuery<TransactionEnumerator> source, string id)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>(1);
            keyValues.Add("Id", id);
            return new TransactionEnumeratorSingle(source.Context, source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        
        /// <summary>
        /// Returns a new DataServiceQuerySingle&lt;TransactionLimits&gt; representing a single TransactionLimits to fetch from the server.
        /// </summary>
        /// <param name="source">Original DataServiceQuery&lt;TransactionLimits&gt; that is being queried.</param>
        /// <param name="keys">A dictionary of keys to use to fetch the entity.</param>
        /// <returns>A new DataServiceQuerySingle&lt;TransactionLimits&gt; representing a single entity to fetch from the server.</returns>
        /// <remarks>
        /// Use the Dictionary&lt;string, object&gt; constructor to ensure the keys are added in the proper order if there are multiple keys.
        /// </remarks>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static TransactionLimitsSingle ByKey(this DataServiceQuery<TransactionLimits> source, Dictionary<string, object> keys)
        {
            return new TransactionLimitsSingle(source.Context, source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// Returns a new DataServiceQuerySingle&lt;TransactionLimits&gt; representing a single TransactionLimits to fetch from the server.
        /// </summary>
        /// <param name="source">Original DataServiceQuery&lt;TransactionLimits&gt; that is being queried.</param>
        /// <param name="id">The value of the Id key.</param>
        /// <returns>A new DataServiceQuerySingle&lt;TransactionLimits&gt; representing a single entity to fetch from the server.</returns>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static TransactionLimitsSingle ByKey(this DataServiceQuery<TransactionLimits> source, short id)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>(1);
            keyValues.Add("Id", id);
            return new TransactionLimitsSingle(source.Context, source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
    }
}
