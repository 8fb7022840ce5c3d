using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.BL.Filtering;
using Newtonsoft.Json;
using System;
using System.Web;
using MiroLin.BL.DB;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    public class ConfigurationFilterItemHelper : IConfigurationFilterItemHelper
    {
        public string GenerateFilterForAttribute(PropertyPathInfo propPath, string filterValue, FilterOperator oprtr = FilterOperator.Equal, bool isNot = false)
        {
            // The JSON array's quotes are turned into &quot; and the whole wrapped in quotes, so
            // it can sit as a quoted markup attribute value.
            return "\"" + JsonConvert.SerializeObject(new[] { new ConfigurationFilterItem(propPath, filterValue, oprtr, isNot) }).Replace("\"", "&quot;") + "\"";
        }
    }
}
