/*
 * OData builder hook for this module; ConfigureBuilder leaves the convention model builder exactly
 * as it receives it.
 */
using Microsoft.AspNet.OData.Builder;
using MiroLin.OData;

namespace RALRENEX.BL.OData.Builder
{
    public class DiODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder)
        {
        }
    }
}
