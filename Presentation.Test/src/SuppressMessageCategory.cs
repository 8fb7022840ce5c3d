namespace Presentation.Test
{
    /// <summary>The code-analysis rule categories named in SuppressMessage attributes.</summary>
    public static class SuppressMessageCategory
    {
        public const string Design = "Microsoft.Design";
        public const string Globalization = "Microsoft.Globalization";
        public const string Security = "Microsoft.Security";
    }
}
