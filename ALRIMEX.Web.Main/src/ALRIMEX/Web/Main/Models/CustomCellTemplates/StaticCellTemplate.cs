/*
 * Emits the client object for a static cell under code "static", writing the fixed text,
 * JSON-encoded, as both the value and the display value.
 */
using System.Web.Helpers;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class StaticCellTemplate<T> : BaseCustomCellTemplate<T>
        where T : class
    {
        public override string GetCode()
        {
            return "static";
        }

        public override string GetLocalizedType()
        {
            return SR.InfoTemplate;
        }

        public override string GetClientSideTemplate(ICellData datai)
        {
            // Null data passes this cast as null and then fails in GetCondition with
            // ArgumentNullException; other data types throw InvalidCastException.
            var data = (StaticCellData<T>)datai;

            return @"{
                          ""type"": ""static"",
                          ""condition"": " + GetCondition(data, false) + @",
                          ""dblClick"": " + GetDblClick(data, false) + @",
                          ""colorScheme"": " + GetColorSchemeJson(data) + @",
                          ""value"": " + Json.Encode(data.Value) + @",
                          ""displayValue"": " + Json.Encode(data.Value) + @"
                      }";
        }
    }
}
