namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Possible types of parameters required by Dictionary Componnets
    /// </summary>
    public enum ParamType
    {
        /// <summary>
        /// Where a dictionary component gets a parameter value from.
        /// </summary>
        FilterParameter,
        ViewParameter,
        EntityParameter
    }
}
