namespace MiroLin.BL.Serialization
{
    public static partial class JSON
    {
        /// <summary>JSON literals for values written straight into markup or script.</summary>
        public const string True = "true", False = "false";

        /// <summary>The value as a JSON literal (a quoted, escaped string; true/false; a number).</summary>
        public static string ToString(object value) => Newtonsoft.Json.JsonConvert.SerializeObject(value);
    }
}
