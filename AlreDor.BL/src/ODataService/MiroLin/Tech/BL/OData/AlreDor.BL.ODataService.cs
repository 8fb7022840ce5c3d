using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Client;
using Microsoft.OData.Edm;
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.OData
{
    /// <summary>
    /// Class containing all extension methods
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Get an entity from the collection of MiroLin.Tech.BL.OData.IncomingFileDto by using the key as a lookup
        /// </summary>
        /// <param name="source">Source query</param>
        /// <param name="keys">Dictionary with the names and values of keys</param>
        public static global::AlreDor.BL.ODataService.MiroLin.Tech.BL.OData.IncomingFileDtoSingle ByKey(this DataServiceQuery<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.OData.IncomingFileDto> source, Dictionary<string, object> keys) {
            // Builds a query for one entity instead of running one: the key values become an OData
            // key segment on the collection path, and nothing is sent until the returned single is
            // executed.
            return new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.OData.IncomingFileDtoSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Get an entity from the collection of MiroLin.Tech.BL.OData.IncomingFileDto by using the key as a lookup
        /// </summary>
        /// <param name="source">Source query</param>
        /// <param name="id">The value of Id</param>
        public static global::AlreDor.BL.ODataService.MiroLin.Tech.BL.OData.IncomingFileDtoSingle ByKey(this DataServiceQuery<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.OData.IncomingFileDto> source, long id)
        {
                // The key name must match the entity's key property exactly, since it is written
                // into the request path as given.
                var keys = new Dictionary<string, object>
                {
                    { "Id", id }
                };
        
            // Uses the same path building as the dictionary overload, so both overloads address
            // the same entity for the same Id.
            return new IncomingFileDtoSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
    }
}
