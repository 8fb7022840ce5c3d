/*
 * Lets a component add its own configuration to the convention model builder.
 */
using Microsoft.AspNet.OData.Builder;

namespace MiroLin.OData
{
    public interface INextODataBuilder
    {
        void ConfigureBuilder(ODataConventionModelBuilder builder);
    }
}
