/*
 * Implements an OData builder hook whose configuration step adds nothing to the model.
 */
using MiroLin.OData;
using Microsoft.AspNet.OData.Builder;

namespace BRADEREX.Cash.BL.OData.Builder {
    public class AccAuthorizationODataBuilder : INextODataBuilder {
        /// <summary>
        /// Leaves the builder untouched, so it registers no entity sets or types.
        /// </summary>
        public void ConfigureBuilder(ODataConventionModelBuilder builder) {
        } 
    }
}
