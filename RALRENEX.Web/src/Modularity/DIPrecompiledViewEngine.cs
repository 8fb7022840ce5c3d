namespace RALRENEX.Web.Modularity
{
    using MiroLin.Web.Modularity;

    /// <summary>
    /// Handle relative paths to Types.
    /// </summary>
    /// <remarks>
    /// Views from external assemblies are still the same like views of current
    /// assembly, which causes poor performance. This view engine resolves this issue -
    /// it handles paths to assemblies on its own way and delegates to corresponding view engine.
    /// </remarks>
    public class DIPrecompiledViewEngine : BasePrecompiledViewEngine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DIPrecompiledViewEngine"/> class.
        /// </summary>
        /// <param name="typess">The engines.</param>
        public DIPrecompiledViewEngine(params BasePrecompiledViewEngine[] typess)
            : base(typeof(DIPrecompiledViewEngine), typess)
        {
        }
    }
}
