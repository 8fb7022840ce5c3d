namespace RALRENEX.Web.Modularity
{
    using System.Web.Mvc;
    using MiroLin.Tech.BL.Licenses;
    using MiroLin.Web.Modularity;

    /// <summary>
    /// Mvc area declaration
    /// </summary>
    public class DIAreaRegistration : AreaRegistration
    {
        private readonly AreaRegistrationHelper _helper;

        /// <summary>
        /// Constructor
        /// </summary>
        public DIAreaRegistration()
        {
            // GetType() gives the runtime type, so a subclass gets a helper built for itself
            // rather than for this class.
            _helper = new AreaRegistrationHelper(GetType());
        }

        /// <summary>
        /// Area name
        /// </summary>
        public override string AreaName
        {
            get { return _helper.AreaName; }
        }

        /// <summary>
        /// Registers the area
        /// </summary>
        /// <param name="context">Area registration context</param>
        public override void RegisterArea(AreaRegistrationContext context)
        {
            var license = new SXALicense();
            // The licence result is passed to the helper rather than skipping registration, so the
            // helper decides what a disabled area does. "DI" must match the feature key in the
            // licence.
            _helper.RegisterArea(context, license.IsFeatureEnabled("DI"));
        }
    }
}
