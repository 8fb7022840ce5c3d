namespace RALRENEX.Web.Modularity
{
    using MiroLin.Web.Modularity;
    /// <summary>
    /// Handle directory custom view engine.
    /// </summary>
    public class DIViewEngine : BaseViewEngine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DIViewEngine"/> class.
        /// </summary>
        /// <param name="engines">The engines.</param>
        public DIViewEngine(BaseViewEngine[] engines)
            : base(engines)
        {
        }
    }
}
