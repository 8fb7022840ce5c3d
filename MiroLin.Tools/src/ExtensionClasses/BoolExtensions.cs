/*
 * Formats booleans as JavaScript literals; a null nullable bool is written as false.
 */
namespace MiroLin.Tools.ExtensionClasses
{
    public static class BoolExtensions
    {
        public static string ToJsString(this bool boolVal)
        {
            return boolVal ? "true" : "false";
        }

        public static string ToJsString(this bool? boolVal)
        {
            return boolVal == true ? "true" : "false";
        }
    }
}
