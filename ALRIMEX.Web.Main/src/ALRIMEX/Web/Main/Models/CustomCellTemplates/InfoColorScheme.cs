/*
 * Color scheme for info cells in one of two modes: mode 1 holds a single text color, mode 2 a
 * mapping from values to class names. ToJson writes both fields whatever the mode, using an empty
 * color or a null mapping for the unused one.
 */
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Web.Helpers;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class InfoColorScheme : ICellColorScheme
    {
        private readonly int _mode;


        public string GetCode()
        {
            return "info";
        }


        public InfoColorScheme(string textColor)
        {
            TextColor = textColor;
            _mode = 1;
        }


        public InfoColorScheme(Dictionary<string, string> value2ClassMapping)
        {
            Value2ClassMapping = value2ClassMapping;
            _mode = 2;
        }


        public string TextColor { get; set; }


        public Dictionary<string, string> Value2ClassMapping { get; }


        public string ToJson()
        {
            var sb = PooledStringBuilder.Get();
            var mapping = Value2ClassMapping == null ? "null" : JSON.SerializeObject(Value2ClassMapping);

            sb.Append("{");
            sb.Append(" \"code\": \"").Append(GetCode()).Append("\",");
            sb.Append(" \"mode\": ").Append(_mode.ToStringInvariant()).Append(",");
            // Json.Encode quotes and escapes the color, with null sent as an empty string.
            sb.Append(" \"color\": ").Append(Json.Encode(TextColor ?? "")).Append(",");
            sb.Append(" \"value2ClassMapping\": ").Append(mapping).Append(",");
            // Drops the comma after the last property before closing the object.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("}");

            return sb.GetStringAndRelease();
        }
    }
}
